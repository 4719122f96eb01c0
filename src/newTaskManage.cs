using UnityEngine;

/// <summary>
/// "New mission opened" pop-up. Closing it clears m_showNewTask and runs m_endCallBack.
/// </summary>
public class newTaskManage : MonoBehaviour
{
	public delegate void endFunction();
	public endFunction m_endCallBack;

	public UILabel m_info;
	public UITexture m_taskTex;
	public Texture[] m_taskList;		// 任务图标, id从1开始

	public void showInfo(int id, string info)
	{
		gameObject.SetActive(true);
		m_info.text = info;
		if (m_taskList != null && id >= 1 && id <= m_taskList.Length)
		{
			m_taskTex.mainTexture = m_taskList[id - 1];
		}
	}

	public void close()
	{
		JFPlayerData.Instance.m_showNewTask = false;
		gameObject.SetActive(false);
		if (m_endCallBack != null)
		{
			m_endCallBack();
		}
	}
}
