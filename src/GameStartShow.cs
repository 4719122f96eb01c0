using UnityEngine;

/// <summary>
/// Intro camera: while game time is frozen it flies in real time from m_startOffset to m_endOffset
/// beside the first enemy, looking at it, until StopShow turns it off.
/// </summary>
public class GameStartShow : MonoBehaviour {
	public Camera m_camera;
	public Vector3 m_startOffset = new Vector3(0f, 6f, -12f);
	public Vector3 m_endOffset = new Vector3(0f, 2f, -4f);
	public float m_moveTime = 3f;

	private Transform m_target;
	private float m_startTime;

	public void Show(Transform enemy){
		m_target = enemy;
		m_startTime = Time.realtimeSinceStartup;
		m_camera.gameObject.SetActive(true);
		m_camera.enabled = true;
		doMove();
	}

	public void StopShow(){
		m_target = null;
		m_camera.gameObject.SetActive(false);
	}

	void Update(){
		if (m_target != null){
			doMove();
		}
	}

	void doMove(){
		float t = Mathf.Clamp01((Time.realtimeSinceStartup - m_startTime) / m_moveTime);
		Transform cam = m_camera.transform;
		cam.position = m_target.position + m_target.rotation * Vector3.Lerp(m_startOffset, m_endOffset, t);
		cam.LookAt(m_target.position + Vector3.up);
	}
}
