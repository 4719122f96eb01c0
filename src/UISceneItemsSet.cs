/*
 * Hides this object when the number after its name's first six characters exceeds MapRegion or is
 * at least 5.
 */
using UnityEngine;

public class UISceneItemsSet : MonoBehaviour
{
	void Start()
	{
		int unit = int.Parse(gameObject.name.Remove (0, 6));
		if(unit > JFPlayerData.Instance.MapRegion || unit >= 5)
		{
			gameObject.SetActive(false);
		}
	}
}
