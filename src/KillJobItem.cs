/*
 * Fills one kill-task card for a 0-based level index: cost, task icon, title, name texture,
 * description lines, coin reward and two unlock conditions. Levels at or beyond the player's kill
 * challenge progress show a locked message instead of the description. The coin reward is hidden
 * for levels already passed, and for the current level once getLevelFinish reports at least 1. The
 * not-enough flag is only stored here and read back through the interface methods.
 */
using UnityEngine;

public class KillJobItem : MonoBehaviour, JobItemInterface
{
	public GameObject m_parents;

	public Texture[] killTask;

	public UILabel m_castNum;

	public UITexture m_killTask;

	public UILabel m_TittleLabel;

	public UILabel[] m_DesLabel;

	private bool m_hasNotEnough;

	public GoodsList m_goodsList;

	public UITexture m_name;

	public GameObject m_coinObj;

	public UILabel m_coinLabel;

	public GameObject m_jiesuoObj;

	public GameObject m_jiesuo2Obj;

	public GameObject m_firstStateObj;

	public UILabel m_firstLabel;

	public GameObject m_secondStateObj;

	public UILabel m_secondLabel;

	private Color _OK_Top = new Color(29f / 51f, 188f / 255f, 163f / 255f);

	private Color _OK_Bottom = new Color(22f / 51f, 218f / 255f, 31f / 51f);

	private Color _NO_Top = new Color(1f, 12f / 85f, 12f / 85f);

	private Color _NO_Bottom = new Color(229f / 255f, 18f / 85f, 18f / 85f);

	public void setInfo(int level)
	{
		SmallMapStruct sms = TSingleton<MapManage>.Instance.m_killJob[level];
		m_castNum.text = "-" + TSingleton<MapManage>.Instance.getKillCast();
		m_killTask.mainTexture = killTask[sms.getTaskType()];
		for (int i = 1; i < m_DesLabel.Length; i++)
		{
			m_DesLabel[i].text = string.Empty;
		}
		if (level >= JFPlayerData.Instance.MapZhongjiChallenge)
		{
			m_DesLabel[0].text = "[85E6FF]未开启[-]";
		}
		else
		{
			// The info string is split on underscores. The last piece always goes into the last
			// label, and earlier pieces fill labels from 0 upward. For example, "a_b_c" with four
			// labels gives a, b, an empty label, c.
			string[] sTemp = sms.getInfo().Split('_');
			for (int j = 0; j < sTemp.Length; j++)
			{
				if (j >= sTemp.Length - 1)
				{
					m_DesLabel[m_DesLabel.Length - 1].text = sTemp[sTemp.Length - 1];
					break;
				}
				if (j > m_DesLabel.Length - 1)
				{
					break;
				}
				m_DesLabel[j].text = sTemp[j];
			}
		}
		m_TittleLabel.text = sms.getTittle();
		m_name.mainTexture = m_goodsList.m_killTaskName[level];
		// needTaskNum is the 0-based index of the current challenge. For example, with progress 3,
		// levels 0 and 1 hide the coin, level 2 depends on its finish state, and higher levels
		// show it.
		int needTaskNum = JFPlayerData.Instance.MapZhongjiChallenge - 1;
		if (level < needTaskNum)
		{
			m_coinObj.SetActive(false);
		}
		else if (level == needTaskNum)
		{
			if (JFPlayerData.Instance.getLevelFinish() >= 1)
			{
				m_coinObj.SetActive(false);
			}
			else
			{
				m_coinObj.SetActive(true);
				m_coinLabel.text = "X" + sms.getCoin();
			}
		}
		else
		{
			m_coinObj.SetActive(true);
			m_coinLabel.text = "X" + sms.getCoin();
		}
		// Level 0 has no previous task, so its first unlock panel is hidden. The other panel shows
		// only while progress is at the first level and the stored preference string equals
		// "true".
		if (level == 0)
		{
			m_jiesuoObj.SetActive(false);
			if (needTaskNum == 0 && PlayerPrefs.GetString("KillMapGunUseNum").Equals("true"))
			{
				m_jiesuo2Obj.SetActive(true);
			}
			else
			{
				m_jiesuo2Obj.SetActive(false);
			}
		}
		else
		{
			m_jiesuo2Obj.SetActive(false);
			m_jiesuoObj.SetActive(true);
			// The OK gradient marks a met condition and the NO gradient an unmet one. The two
			// conditions are that the previous level's task is finished and that this level's kill
			// total is reached.
			if (JFPlayerData.Instance.checkKillTaskFinish(level - 1))
			{
				m_firstStateObj.SetActive(true);
				m_firstLabel.gradientTop = _OK_Top;
				m_firstLabel.gradientBottom = _OK_Bottom;
			}
			else
			{
				m_firstStateObj.SetActive(false);
				m_firstLabel.gradientTop = _NO_Top;
				m_firstLabel.gradientBottom = _NO_Bottom;
			}
			m_secondLabel.text = "积攒 " + sms.getKillTaskShowNum();
			if (JFPlayerData.Instance.checkKillTaskTotal(level))
			{
				m_secondStateObj.SetActive(true);
				m_secondLabel.gradientTop = _OK_Top;
				m_secondLabel.gradientBottom = _OK_Bottom;
			}
			else
			{
				m_secondStateObj.SetActive(false);
				m_secondLabel.gradientTop = _NO_Top;
				m_secondLabel.gradientBottom = _NO_Bottom;
			}
		}
	}

	public bool getNotEnough()
	{
		return m_hasNotEnough;
	}

	public void setNotEnough(bool notEnough)
	{
		m_hasNotEnough = notEnough;
	}
}
