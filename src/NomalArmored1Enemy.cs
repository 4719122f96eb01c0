using UnityEngine;

/// <summary>
/// Empty behaviour: both Unity callbacks have no body, so attaching it to an object changes
/// nothing.
/// </summary>
public class NomalArmored1Enemy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
