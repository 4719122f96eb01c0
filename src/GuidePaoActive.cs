/*
 * Hides this object at start in map region 1 when MapPrimary is below 10.
 */
using UnityEngine;

public class GuidePaoActive : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		if(JFPlayerData.Instance.MapRegion == 1){
			if(JFPlayerData.Instance.MapPrimary < 10){
				gameObject.SetActive(false);
			}
		}
	}
}
