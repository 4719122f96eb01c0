/*
 * Shows a speech bubble with the talk lines for the level being started. The lines come from the
 * map talk data, looked up by 1-based region and level, for main and snip maps only. Lines advance
 * every four seconds of real time or on click. The bubble follows the screen x position of a world
 * object. When the lines run out the bubble hides, and a later click restarts from the first line.
 * Start also shows either the gift object or the go-next object, depending on the level number.
 */
using System;
using UnityEngine;

public class GameStartShowTalk : MonoBehaviour
{
	public UITexture m_talk;

	public UILabel m_talkLabel;

	private Camera m_UICamera;

	public Camera m_camera;

	public Transform m_obj;

	private TalkData m_talkData;

	private float backTime;

	private bool m_show;

	private int m_count;

	private float m_changeTime = 4f;

	public GameObject m_LiBaoObj;

	public GameObject m_GoNextObj;

	private Vector3 m_ChangeVec = Vector3.zero;

	private void Start()
	{
		m_UICamera = UIInputControl.getInstance.UICamera;
		// Any lookup failure, such as a region or level index out of range, hides the bubble and
		// leaves no talk data. With no talk data, Update never shows anything and click returns at
		// once.
		try
		{
			switch (JFPlayerData.Instance.getStartGameType())
			{
			case MapType.MainMap:
				m_talkData = TSingleton<MapTalkDataManage>.Instance.m_mapTalk[JFPlayerData.Instance.getStartGameReg() - 1].m_mainTalk[JFPlayerData.Instance.getStartGameLevel() - 1];
				break;
			case MapType.SnipMap:
				m_talkData = TSingleton<MapTalkDataManage>.Instance.m_mapTalk[JFPlayerData.Instance.getStartGameReg() - 1].m_snipTalk[JFPlayerData.Instance.getStartGameLevel() - 1];
				break;
			default:
				m_talk.gameObject.SetActive(false);
				m_talkData = null;
				break;
			}
		}
		catch (Exception ex)
		{
			Debug.Log("GameStartShowTalk " + ex.ToString());
			m_talk.gameObject.SetActive(false);
			m_talkData = null;
		}
		if (m_talkData != null && m_talkData.m_num > 0)
		{
			m_show = true;
			m_talkLabel.text = m_talkData.m_talk[m_count];
			m_count++;
		}
		// Real time is used, so the four-second timer keeps running even when Time.timeScale is
		// zero.
		backTime = Time.realtimeSinceStartup;
		if (m_LiBaoObj != null && m_GoNextObj != null)
		{
			// Even levels, such as level 4, show the gift object when the global flag is set. Odd
			// levels always show the go-next object.
			if (JFPlayerData.Instance.getStartGameLevel() % 2 == 0 && Global.bStartLiBaoControl)
			{
				m_GoNextObj.SetActive(false);
				m_LiBaoObj.SetActive(true);
			}
			else
			{
				m_GoNextObj.SetActive(true);
				m_LiBaoObj.SetActive(false);
			}
		}
	}

	private void Update()
	{
		if (m_show && m_obj != null)
		{
			// Only x is taken from the projected point, while y and z keep the bubble's own
			// position. The bubble is then moved left by 60% of its width in local units.
			m_ChangeVec = WorldToUI(m_obj.position);
			float num = m_ChangeVec.x;
			m_ChangeVec = m_talk.transform.position;
			m_ChangeVec.x = num;
			m_talk.transform.position = m_ChangeVec;
			m_ChangeVec = m_talk.transform.localPosition;
			m_ChangeVec.x -= (float)m_talk.width * 0.6f;
			m_talk.transform.localPosition = m_ChangeVec;
		}
		if (m_show && Time.realtimeSinceStartup - backTime >= m_changeTime)
		{
			// Once every line has been shown the bubble hides. If the next line is null, the
			// counter and timer stay unchanged, so the same check runs again on the next frame.
			if (m_count >= m_talkData.m_num)
			{
				m_talk.gameObject.SetActive(false);
				m_show = false;
			}
			else if (m_talkData.m_talk[m_count] != null)
			{
				m_talkLabel.text = m_talkData.m_talk[m_count];
				m_count++;
				backTime = Time.realtimeSinceStartup;
			}
		}
	}

	public void click()
	{
		if (m_talkData == null)
		{
			return;
		}
		if (m_count >= m_talkData.m_num)
		{
			if (m_show)
			{
				m_talk.gameObject.SetActive(false);
				m_show = false;
			}
			else
			{
				m_show = true;
				m_count = 0;
				if (m_talkData.m_talk[m_count] != null)
				{
					m_talk.gameObject.SetActive(true);
					m_talkLabel.text = m_talkData.m_talk[m_count];
					m_count++;
					backTime = Time.realtimeSinceStartup;
				}
			}
		}
		else if (m_talkData.m_talk[m_count] != null)
		{
			m_talkLabel.text = m_talkData.m_talk[m_count];
			m_count++;
			backTime = Time.realtimeSinceStartup;
		}
	}

	/// <summary>
	/// Projects through the scene camera into screen space, then back through the UI camera, and
	/// sets z to 0.
	/// </summary>
	private Vector3 WorldToUI(Vector3 point)
	{
		Vector3 vector = m_camera.WorldToScreenPoint(point);
		Vector3 result = m_UICamera.ScreenToWorldPoint(vector);
		result.z = 0f;
		return result;
	}
}
