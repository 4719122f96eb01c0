/*
 * In map region 1 with MapPrimary below 2, hides this object at start and hides it again from
 * Update if it is still active.
 */
using UnityEngine;

public class GuideSnooperActive : MonoBehaviour {

	void Start () {
		if(JFPlayerData.Instance.MapRegion == 1){
			if(JFPlayerData.Instance.MapPrimary < 2){
				gameObject.SetActive(false);
			}
		}
	}
	
	void Update () {
		if(JFPlayerData.Instance.MapRegion == 1){
			if(JFPlayerData.Instance.MapPrimary < 2){
				if(gameObject.activeSelf == true){
					gameObject.SetActive(false);
				}
			}
		}
	}
}
