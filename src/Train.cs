using UnityEngine;

/// <summary>
/// Train that carries enemies and barrels as children: once shown it runs along its forward
/// direction at m_speed for m_runDistance, then stops.
/// </summary>
public class Train : MonoBehaviour {
	public float m_speed = 10f;
	public float m_runDistance = 200f;

	private Transform m_selfTransform;
	private Vector3 m_startPos;
	private float m_runTime;
	private float m_startTime;
	private bool m_isRun;

	void Awake(){
		m_selfTransform = transform;
		m_startPos = m_selfTransform.position;
		m_runTime = m_runDistance / m_speed;
	}

	/// <summary>
	/// Sets the speed and the time the run takes at it, and puts the train back at its start.
	/// </summary>
	public void reSetRunTime(int speed){
		if (speed > 0){
			m_speed = speed;
		}
		m_runTime = m_runDistance / m_speed;
		m_selfTransform.position = m_startPos;
		m_startTime = Time.time;
	}

	public void TrainShow(bool isShow){
		gameObject.SetActive(isShow);
		m_isRun = isShow;
		m_startTime = Time.time;
	}

	void Update(){
		if (!m_isRun){
			return;
		}
		if (Time.time - m_startTime >= m_runTime){
			m_isRun = false;
			return;
		}
		m_selfTransform.position += m_selfTransform.forward * m_speed * Time.deltaTime;
	}
}
