/*
 * Hides this object at start in map region 1 when MapPrimary is below 6.
 */
using UnityEngine;

public class GuideTargetFindActive : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		if(JFPlayerData.Instance.MapRegion == 1){
			if(JFPlayerData.Instance.MapPrimary < 6){
				gameObject.SetActive(false);
			}
		}
	}
}
