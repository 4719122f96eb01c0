/*
 * Keeps the object active only while lock 9 reads 0; once hidden its own Update stops, so it
 * cannot show itself again.
 */
using UnityEngine;

public class LibaoRongyu : MonoBehaviour {

	void Awake () {
		this.gameObject.SetActive(false);
		UpdateState();
	}

	void Start () {
		UpdateState();
	}

	void UpdateState()
	{
		this.gameObject.SetActive(JFPlayerData.Instance.getLockInfo(9) == 0);
	}
	
	// Update is called once per frame
	void Update () {
		UpdateState();
	}
}
