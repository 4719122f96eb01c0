/*
 * On start, deactivates the object tagged Scene and the assigned camera object.
 */
using UnityEngine;

public class TestEnable : MonoBehaviour {
	
	private GameObject m_obj;
	
	public GameObject m_camera;
	
	
	void Start () {
		m_obj = GameObject.FindGameObjectWithTag("Scene");
		m_obj.SetActive(false);
		
		m_camera.SetActive(false);
	}
}
