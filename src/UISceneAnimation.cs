/*
 * Runs every UISceneAnima on the same GameObject together. It can also run them once automatically
 * after 0.1 × m_StartAnimaTime seconds, so a value of 5 waits half a second.
 */
using UnityEngine;

public class UISceneAnimation : MonoBehaviour
{
	private UISceneAnima[] m_Targets;
	public bool m_IsRunStart;
	public float m_StartAnimaTime;
	private float m_StartSec = 0;

	void Start ()
	{
		m_Targets = GetComponents<UISceneAnima> ();
	}

	void Update ()
	{
		if (m_IsRunStart) {
			m_StartSec += Time.deltaTime;
			if (m_StartSec >= 0.1f * m_StartAnimaTime) {
				m_IsRunStart = false;
				runAnimation ();
			}
		}
	}

	public void runAnimation ()
	{
		if (m_Targets == null) {
			m_Targets = GetComponents<UISceneAnima> ();
		}
		foreach (UISceneAnima sa in m_Targets) {
			sa.runAnima ();
		}
	}
}
