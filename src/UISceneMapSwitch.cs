/*
 * Highlights the indicator sprite for whichever map a UICenterOnChild has centered. The centered
 * object's name, after six characters, gives a 1-based index. SwtichMove takes a 1-based map
 * number, and the next Update centers that map.
 */
using UnityEngine;

public class UISceneMapSwitch : MonoBehaviour
{
	public UISprite[] childs;
	
	public UICenterOnChild m_CenterOnChild;
	private GameObject m_CenterObj;
	private int m_CenterId = -1; //从1开始编号
	public int unit {
		get {
			return m_CenterId;
		}
	}

	public Transform[] CenterChilds;
	int _nBigMapNum = -1;
	public void SwtichMove(int nBigMap){
	 _nBigMapNum = nBigMap-1 ;
	}

	void Update ()
	{
		GameObject tmpObj = m_CenterOnChild.centeredObject;
		if (tmpObj != null && m_CenterObj != tmpObj) {
			m_CenterObj = tmpObj;
			m_CenterId = int.Parse (m_CenterObj.name.Remove (0, 6));
			if (PlayerPrefs.GetInt ("audioMusic") == 0)
				m_CenterOnChild.GetComponentInChildren<UIPlaySound> ().Play ();
			setSwitchStatus ();
		}

		if (_nBigMapNum != -1) {
			m_CenterOnChild.CenterOn (CenterChilds[_nBigMapNum] );
			_nBigMapNum = -1;
		}
	}
	
	private void setSwitchStatus ()
	{
		foreach (UISprite child in childs) {
			// Every sprite dims to 0.3, then the centered one returns to full alpha; index 3
			// lights childs[2].
			child.alpha = 0.3f;
		}
		childs [m_CenterId - 1].alpha = 1.0f;
	}
}
