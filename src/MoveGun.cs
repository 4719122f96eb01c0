using UnityEngine;

/// <summary>
/// Moves one gun of the carousel. doLeft brings it in from the right (or sends it off to the
/// left), doRight the other way; a gun sent off is hidden once it arrives. pos is the caller's
/// slot number (0,3 centre, 1 left, 4 right); the target transform decides the move.
/// </summary>
public class MoveGun : MonoBehaviour
{
	public float m_speed = 8f;			// 移动速度
	public float m_offset = 3f;			// 进入时距目标的距离
	private Transform m_target;
	private bool m_isCenter;

	void Update()
	{
		if (m_target == null)
			return;
		transform.position = Vector3.MoveTowards(transform.position, m_target.position, m_speed * Time.deltaTime);
		if (transform.position == m_target.position)
		{
			m_target = null;
			if (!m_isCenter)
				gameObject.SetActive(false);
		}
	}

	public void doLeft(int pos, Transform target, bool isCenter)
	{
		move(target, isCenter, m_offset);
	}

	public void doRight(int pos, Transform target, bool isCenter)
	{
		move(target, isCenter, -m_offset);
	}

	// 直接放到目标位置
	public void doLeftDirect(int pos, Transform target, bool isCenter)
	{
		m_target = null;
		m_isCenter = isCenter;
		transform.position = target.position;
		gameObject.SetActive(isCenter);
	}

	private void move(Transform target, bool isCenter, float offset)
	{
		m_isCenter = isCenter;
		m_target = target;
		if (isCenter)
		{
			// An incoming gun starts on the side opposite its direction of travel.
			transform.position = target.position + Vector3.right * offset;
			gameObject.SetActive(true);
		}
	}
}
