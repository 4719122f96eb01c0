/*
 * Hides its object on start when MapRegion is 1 and MapPrimary is below 6.
 */
using UnityEngine;

public class SettingSet : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		if (JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary < 6) {
			this.gameObject.SetActive(false);
		}
	}
}
