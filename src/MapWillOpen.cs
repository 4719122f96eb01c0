/*
 * At start, shows this object only if the player's map region is 5 or higher.
 */
using UnityEngine;

public class MapWillOpen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (JFPlayerData.Instance.MapRegion >= 5)
			gameObject.SetActive(true);
		else
			gameObject.SetActive(false);
	}
}
