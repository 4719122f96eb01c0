using UnityEngine;

/// <summary>
/// Tip shown before a restart after a lost level: one message object per map alert type
/// (0-based). Closing it runs m_endCallBack, which restarts the level.
/// </summary>
public class CyvobexTishi : MonoBehaviour
{
	public delegate void endFunction();
	public endFunction m_endCallBack;

	public GameObject[] m_messages;

	public void setMessage(int id)
	{
		gameObject.SetActive(true);
		for (int i = 0; m_messages != null && i < m_messages.Length; i++)
		{
			if (m_messages[i] != null)
				m_messages[i].SetActive(i == id);
		}
	}

	public void close()
	{
		gameObject.SetActive(false);
		if (m_endCallBack != null)
		{
			m_endCallBack();
		}
	}
}
