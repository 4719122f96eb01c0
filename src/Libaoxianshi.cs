/*
 * Keeps this object active only while lock entry 8 in player data reads 0, and rechecks it in
 * Awake, Start and every Update.
 */
using UnityEngine;

public class Libaoxianshi : MonoBehaviour {

	void Awake()
	{
		gameObject.SetActive (false);
		UpdateState ();
	}
	void Start () {


		UpdateState ();
	}

	void UpdateState ()
	{
		gameObject.SetActive (JFPlayerData.Instance.getLockInfo (8) == 0 ? true : false);
	}

	// Update is called once per frame
	void Update () {
		UpdateState ();
	}
}
