using UnityEngine;

/// <summary>
/// Scene objects that belong to one map time: 1 (day) shows the day objects, 2 (night) the night
/// ones; any other value leaves the scene as it is.
/// </summary>
public class SceneInit : MonoBehaviour {
	public GameObject[] m_DayObjs;
	public GameObject[] m_NightObjs;

	public void Init(int nTime){
		if (nTime != 1 && nTime != 2){
			return;
		}
		foreach (GameObject obj in m_DayObjs){
			if (obj != null){
				obj.SetActive(nTime == 1);
			}
		}
		foreach (GameObject obj in m_NightObjs){
			if (obj != null){
				obj.SetActive(nTime == 2);
			}
		}
	}
}
