using UnityEngine;

/// <summary>
/// Tutorial arrow. Window i opens m_ShowTime[i] seconds after Start and lasts m_ShowTimeLast[i];
/// the children are shown only inside a window and the arrow removes itself after the last one.
/// </summary>
public class ArrowPoint : MonoBehaviour
{
	public float[] m_ShowTime;
	public float[] m_ShowTimeLast;
	private float m_startTime;

	void Start()
	{
		m_startTime = Time.time;
	}

	void Update()
	{
		if (m_ShowTime == null || m_ShowTimeLast == null)
			return;
		float t = Time.time - m_startTime;
		bool show = false;
		bool over = true;
		for (int i = 0; i < m_ShowTime.Length && i < m_ShowTimeLast.Length; i++)
		{
			if (t >= m_ShowTime[i] && t < m_ShowTime[i] + m_ShowTimeLast[i])
				show = true;
			if (t < m_ShowTime[i] + m_ShowTimeLast[i])
				over = false;
		}
		if (over)
		{
			Destroy(gameObject);
			return;
		}
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf != show)
				child.gameObject.SetActive(show);
		}
	}
}
