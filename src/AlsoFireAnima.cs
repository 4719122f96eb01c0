using UnityEngine;

/// <summary>
/// HUD icon of a gun that fires along: each shot flashes it to full alpha at m_fireScale, then it
/// shrinks and fades back over m_animaTime.
/// </summary>
public class AlsoFireAnima : MonoBehaviour {
	public float m_fireScale = 1.3f;
	public float m_animaTime = 0.3f;
	public float m_idleAlpha = 0.5f;

	private Transform m_selfTransform;
	private UIWidget m_widget;
	private Vector3 m_startScale;
	private float m_time = -1f;

	void Awake(){
		m_selfTransform = transform;
		m_startScale = m_selfTransform.localScale;
		m_widget = GetComponent<UIWidget>();
	}

	void Update(){
		if (m_time < 0f){
			return;
		}
		m_time += Time.deltaTime;
		float t = Mathf.Clamp01(m_time / m_animaTime);
		m_selfTransform.localScale = Vector3.Lerp(m_startScale * m_fireScale, m_startScale, t);
		if (m_widget != null){
			m_widget.alpha = Mathf.Lerp(1f, m_idleAlpha, t);
		}
		if (t >= 1f){
			m_time = -1f;
		}
	}

	public void fireAnima(){
		m_time = 0f;
		m_selfTransform.localScale = m_startScale * m_fireScale;
		if (m_widget != null){
			m_widget.alpha = 1f;
		}
	}
}
