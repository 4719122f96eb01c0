/*
 * Shows a kill-task item with the normal logo once the player's challenge progress reaches m_id,
 * and the grey logo before that. KillTaskManage sets its scale and alpha together to the same
 * value.
 */
using UnityEngine;

public class TaskKillItemShow : MonoBehaviour
{
	public Texture logo;

	public Texture logo_hui;

	public UITexture m_tex;

	public int m_id;

	public UILabel m_label;

	private UIWidget m_Widget;

	private float m_last = 0.5f;

	private void Start()
	{
		base.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		m_Widget = base.GetComponent<UIWidget>();
		m_Widget.alpha = 0.5f;
		if (JFPlayerData.Instance.MapZhongjiChallenge >= m_id)
		{
			if (logo != null)
			{
				m_tex.mainTexture = logo;
			}
		}
		else if (logo_hui != null)
		{
			m_tex.mainTexture = logo_hui;
		}
		if (m_id - 1 >= 0)
		{
			m_label.text = m_id.ToString();
		}
	}

	public void setScl(float scl)
	{
		// The last value is cached, so frames with no change skip the scale and alpha writes.
		if (scl != m_last)
		{
			m_last = scl;
			base.transform.localScale = new Vector3(scl, scl, 1f);
			m_Widget.alpha = scl;
		}
	}
}
