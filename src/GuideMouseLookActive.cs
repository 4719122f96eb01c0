/*
 * Shows this object with its bouncing hand animation only in map region 1 up to MapPrimary 4, and
 * hides it otherwise.
 */
using UnityEngine;

public class GuideMouseLookActive : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		if(JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary <= 4){
			gameObject.SetActive(true);
			gameObject.GetComponent<GuideShouAnim>().runAnim();
		}
		else{
			gameObject.SetActive(false);
		}
	}
}
