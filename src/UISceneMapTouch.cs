/*
 * Keeps m_CenterObj following the object that UICenterOnChild centers, holding the last one while
 * nothing is centered.
 */
using UnityEngine;

public class UISceneMapTouch : MonoBehaviour
{

	public UICenterOnChild m_CenterOnChild;
	private GameObject m_CenterObj;
	
	void Start ()
	{
		m_CenterObj = m_CenterOnChild.centeredObject;
	}
	
	void Update ()
	{
		
		GameObject tmpObj = m_CenterOnChild.centeredObject;
		if (tmpObj != null && m_CenterObj != tmpObj) {
			m_CenterObj = tmpObj;
		}
	}
}
