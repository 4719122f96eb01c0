/*
 * Enlarges this item while its parent is the centered child and the switch control is on its map
 * type, and shrinks it otherwise. scl marks the current state, so the tweens start only when that
 * state changes. While the item is enlarged, two background objects loop a grow-and-fade cycle,
 * the second starting after a 0.4 second delay. Both loops stop once m_isEnd is set.
 */
using UnityEngine;

public class TaskItemShow : MonoBehaviour
{
	public UICenterOnChild m_center;

	public GameObject m_parent;

	public MapType m_type;

	public UISwitchInputControl m_switch;

	private Vector3 m_vector;

	public GameObject m_baidi1;

	public GameObject m_baidi2;

	private float scl = 1f;

	private bool m_isEnd = true;

	private void Start()
	{
		m_baidi1.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		m_baidi2.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		m_baidi1.SetActive(false);
		m_baidi2.SetActive(false);
		m_vector = new Vector3(0.9f, 0.9f, 0.9f);
		if (m_center.centeredObject == m_parent && m_type == m_switch._type)
		{
			m_vector.Set(1.2f, 1.2f, 1f);
			m_isEnd = false;
			TweenScale.Begin(base.gameObject, 0.1f, m_vector);
			scl = 1.5f;
			runAnimation();
		}
	}

	private void Update()
	{
		if (m_center.centeredObject == m_parent && m_type == m_switch._type)
		{
			if (scl != 1.5f)
			{
				m_vector.Set(1.2f, 1.2f, 1f);
				TweenScale.Begin(base.gameObject, 0.1f, m_vector);
				scl = 1.5f;
				m_isEnd = false;
				runAnimation();
			}
		}
		else if (scl != 1f)
		{
			m_vector.Set(0.9f, 0.9f, 0.9f);
			TweenScale.Begin(base.gameObject, 0.1f, m_vector);
			scl = 1f;
			m_isEnd = true;
			m_baidi1.SetActive(false);
			m_baidi2.SetActive(false);
		}
	}

	public void runAnimation()
	{
		m_baidi1.SetActive(true);
		m_baidi2.SetActive(true);
		runAnimation1();
		// A position tween to the current position moves nothing. It only acts as a 0.4 second
		// timer before the second loop starts.
		TweenPosition tweenPosition = TweenPosition.Begin(m_baidi2, 0.4f, m_baidi2.transform.localPosition);
		tweenPosition.AddOnFinished(runAnimation2);
	}

	private void runAnimation1()
	{
		if (!m_isEnd)
		{
			TweenScale tweenScale = TweenScale.Begin(m_baidi1, 1f, new Vector3(1.3f, 1.3f, 0f));
			TweenAlpha.Begin(m_baidi1, 1f, 0f);
			tweenScale.AddOnFinished(onFinish1);
		}
	}

	/// <summary>
	/// Resets the scale and alpha, then starts the next cycle. The m_isEnd check in runAnimation1
	/// ends the loop.
	/// </summary>
	private void onFinish1()
	{
		m_baidi1.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		TweenAlpha.Begin(m_baidi1, 0f, 1f);
		runAnimation1();
	}

	private void runAnimation2()
	{
		if (!m_isEnd)
		{
			TweenScale tweenScale = TweenScale.Begin(m_baidi2, 1f, new Vector3(1.3f, 1.3f, 0f));
			TweenAlpha.Begin(m_baidi2, 1f, 0f);
			tweenScale.AddOnFinished(onFinish2);
		}
	}

	private void onFinish2()
	{
		m_baidi2.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		TweenAlpha.Begin(m_baidi2, 0f, 1f);
		runAnimation2();
	}
}
