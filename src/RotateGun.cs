using UnityEngine;

/// <summary>
/// Turns the showcased gun slowly about its Y axis; round() adds one quick full turn on top.
/// </summary>
public class RotateGun : MonoBehaviour
{
	public float m_speed = 30f;			// 每秒转动角度
	public float m_roundSpeed = 720f;	// 转一圈时的速度
	private float m_roundLeft;

	void Update()
	{
		float angle = m_speed * Time.deltaTime;
		if (m_roundLeft > 0)
		{
			float step = Mathf.Min(m_roundLeft, m_roundSpeed * Time.deltaTime);
			m_roundLeft -= step;
			angle += step;
		}
		transform.Rotate(0f, angle, 0f);
	}

	//转一圈
	public void round()
	{
		m_roundLeft = 360f;
	}

	// 0 to 360
	public float getAnglesY()
	{
		return transform.localEulerAngles.y;
	}
}
