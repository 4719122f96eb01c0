/*
 * While m_isShoot is set, casts a ray each frame from 1.5 units above this object toward 1 unit
 * above the player. The direction is stored in m_point and the hit in hitInfo, which GetHitInfo
 * returns. Sniper instances add an offset lerped from a random point picked in Start.
 */
using UnityEngine;

public class PreFrameRaycast : MonoBehaviour
{
	RaycastHit hitInfo;
	Transform tr;
	Transform m_playerTransform;
	public bool m_isSnipe;
	Vector3 m_vector;
	Vector3 m_randPoint;
	public bool m_isShoot;
	public Vector3 m_point;
	// Use this for initialization
	void Start()
	{
		m_randPoint = new Vector3(0, Random.Range(-10f, 50f), Random.Range(-10f, 50f));
	}
	void Awake()
	{
		tr = transform;
		m_playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		m_vector = new Vector3(0, 0, 0);
	}


	void Update()
	{
		if (m_isShoot)
		{
			hitInfo = new RaycastHit();
			if (m_isSnipe)
			{
				// t is the frame time, so y and z stay close to the random values, about 0.984 of
				// them at 60 fps.
				m_vector.Set(Mathf.Lerp(0, m_randPoint.x, Time.deltaTime), Mathf.Lerp(m_randPoint.y, 0, Time.deltaTime), Mathf.Lerp(m_randPoint.z, 0, Time.deltaTime));
			}

			m_point = m_playerTransform.position + Vector3.up * 1 - tr.position - Vector3.up * 1.5f + m_vector;

			Physics.Raycast(tr.position + Vector3.up * 1.5f, m_playerTransform.position + Vector3.up * 1 - tr.position - Vector3.up * 1.5f + m_vector, out hitInfo);

		}
	}
	public RaycastHit GetHitInfo()
	{

		if (hitInfo.Equals(null))
		{
			Debug.LogWarning("hitInfo is null");
		}

		return hitInfo;
	}
}
