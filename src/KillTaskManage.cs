/*
 * Drives the kill-task carousel. On the first frame it centers on the player's current challenge.
 * Whenever the centered child changes, it updates the counter, plays a sound and passes the task
 * index to the switch control. Every frame it also moves the background and scales each item by
 * its distance from the view center.
 */
using UnityEngine;

public class KillTaskManage : MonoBehaviour
{
	public UICenterOnChild m_centerOnChild;

	private UICamera m_uic;

	public UIScrollView m_scroll;

	public GameObject m_bgObj;

	public UIPanel m_panel;

	private float offset = 248f;

	public GameObject[] m_gameObjs;

	private float m_bgSize;

	private float m_tableSize;

	private GameObject m_obj;

	private bool _isfirst = true;

	public UISwitchInputControl m_switchControl;

	public UILabel m_switchLabel;

	private void Start()
	{
		m_bgSize = 1120f;
		m_tableSize = offset * (m_gameObjs.Length - 1);
	}

	private void Update()
	{
		if (_isfirst)
		{
			_isfirst = false;
			m_centerOnChild.CenterOn(m_gameObjs[JFPlayerData.Instance.MapZhongjiChallenge - 1].transform);
		}
		GameObject centerObj = m_centerOnChild.centeredObject;
		if (centerObj != null && centerObj != m_obj)
		{
			m_obj = centerObj;
			// Item names are read as a five-character prefix followed by a number. For example, a
			// suffix of 12 gives the text 12/20 and task index 11.
			int num = int.Parse(m_obj.name.Remove(0, 5));
			m_switchLabel.text = num.ToString() + "/20";
			if (PlayerPrefs.GetInt("audioMusic") == 0)
			{
				m_centerOnChild.gameObject.GetComponent<UIPlaySound>().Play();
			}
			m_switchControl.UIS_KillTaskSet(num - 1);
		}
		float pos = m_panel.clipOffset.x;
		if (m_bgObj != null)
		{
			// The clip offset is mapped from the item span (248 per gap) onto 1120 and clamped to
			// the range 0 to 1120.
			float bg = pos / m_tableSize * m_bgSize;
			if (bg < 0f)
			{
				bg = 0f;
			}
			else if (bg > m_bgSize)
			{
				bg = m_bgSize;
			}
			m_bgObj.transform.localPosition = new Vector3(0f - bg, 0f, 0f);
		}
		for (int i = 0; i < m_gameObjs.Length; i++)
		{
			float testpos = m_gameObjs[i].transform.localPosition.x;
			float dis = testpos - pos;
			float scl = 0.6f;
			// Items 248 or more away get 0.6, items within 30 get 1.2, and items in between scale
			// linearly. For example, 124 away gives 1.2 - 0.25 = 0.95.
			if (dis <= -248f || dis >= 248f)
			{
				scl = 0.6f;
			}
			else if (dis < -30f)
			{
				scl = 1.2f + dis / 248f * 0.5f;
			}
			else if (dis > 30f)
			{
				scl = 1.2f - dis / 248f * 0.5f;
			}
			else
			{
				scl = 1.2f;
			}
			m_gameObjs[i].transform.GetComponent<TaskKillItemShow>().setScl(scl);
		}
	}

	public void moveToChallange()
	{
		m_obj = null;
	}
}
