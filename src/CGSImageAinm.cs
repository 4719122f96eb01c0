/*
 * Component whose empty Start gives it no behaviour.
 */
using UnityEngine;

public class CGSImageAinm : MonoBehaviour {

	void Start () {
	
	}
}
