/*
 * Spins this object about its local Z axis by m_RotSpeed degrees each frame.
 */
using UnityEngine;

public class UISceneRos : MonoBehaviour {
	
	private Transform m_selfTransfrom;
	public float m_RotSpeed = 0.1f;
	
	void Start () {
		m_selfTransfrom = transform;
	}
	
	void Update () {
		m_selfTransfrom.Rotate(Vector3.forward * m_RotSpeed);
	}
}
