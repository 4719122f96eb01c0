/*
 * Hides this object at start in map region 1 when MapPrimary is below 8.
 */
using UnityEngine;

public class GuideTimeActive : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		if(JFPlayerData.Instance.MapRegion == 1){
			if(JFPlayerData.Instance.MapPrimary < 8){
				gameObject.SetActive(false);
			}
		}
	}
}
