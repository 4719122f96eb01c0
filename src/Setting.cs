/*
 * Flips both stored music flags between 0 and 1.
 */
using UnityEngine;

public class Setting : MonoBehaviour {

	public void setMusic()
	{
		PlayerPrefs.SetInt("bgMusic",1 - PlayerPrefs.GetInt("bgMusic"));
		PlayerPrefs.SetInt("audioMusic",1 - PlayerPrefs.GetInt("audioMusic"));
	}
}
