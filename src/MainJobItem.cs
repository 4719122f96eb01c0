/*
 * Fills the main-mission card for the region being played, using the player's 1-based primary
 * progress as the mission index. It shows the cost, a progress bar and count, the description, the
 * title, and the base money in one of four labels chosen by digit count. It then stores the entry
 * manager's not-enough answer both here and in the player data. Earlier regions, or progress past
 * the mission list, hide the start button; later regions change nothing.
 */
using UnityEngine;

public class MainJobItem : MonoBehaviour, JobItemInterface
{
	public GameObject m_obj;

	public UILabel m_castNum;

	public UITexture m_jinduTiao;

	public UILabel m_jindu;

	public UILabel m_TittleLabel;

	public UILabel[] m_DesLabel;

	public UILabel[] m_moneyNum;

	public EnterAttrItemManage m_enterManage;

	private bool m_hasNotEnough;

	private string m_form = "{0}/{1}";

	public void setInfo(int mapRegion)
	{
		int okRegion = JFPlayerData.Instance.MapRegion - 1;
		int level = 0;
		if (mapRegion >= okRegion && JFPlayerData.Instance.MapPrimary <= TSingleton<MapManage>.Instance.m_map[okRegion].m_mainJob.Length)
		{
			if (mapRegion == okRegion)
			{
				level = JFPlayerData.Instance.MapPrimary - 1;
				SmallMapStruct sms = TSingleton<MapManage>.Instance.m_map[okRegion].m_mainJob[level];
				m_castNum.text = "-" + TSingleton<MapManage>.Instance.m_map[okRegion].getMainCast();
				// The bar is finished missions over the total. For example, progress 4 of 10
				// missions gives level 3, a bar scale of 0.3 and the text 3/10.
				float i = (float)level / (float)TSingleton<MapManage>.Instance.m_map[okRegion].m_mainJob.Length;
				m_jinduTiao.transform.localScale = new Vector3(i, 1f, 1f);
				m_jindu.text = string.Format(m_form, level, TSingleton<MapManage>.Instance.m_map[okRegion].m_mainJob.Length);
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
				m_TittleLabel.text = sms.getTittle();
				int m_money = sms.getBaseMoney();
				for (int k = 0; k < m_moneyNum.Length; k++)
				{
					m_moneyNum[k].gameObject.SetActive(false);
				}
				// The four labels hold 1-digit, 2-digit, 3-digit and 4-or-more-digit amounts. For
				// example, 250 shows only in label 2, since every label was hidden above.
				if (m_money < 10)
				{
					m_moneyNum[0].gameObject.SetActive(true);
					m_moneyNum[0].text = string.Empty + m_money;
				}
				else if (m_money < 100)
				{
					m_moneyNum[1].gameObject.SetActive(true);
					m_moneyNum[1].text = string.Empty + m_money;
				}
				else if (m_money < 1000)
				{
					m_moneyNum[2].gameObject.SetActive(true);
					m_moneyNum[2].text = string.Empty + m_money;
				}
				else
				{
					m_moneyNum[3].gameObject.SetActive(true);
					m_moneyNum[3].text = string.Empty + m_money;
				}
				m_hasNotEnough = m_enterManage.setInfo(mapRegion, MapType.MainMap, level);
				UISwitchInputControl.getInstance.m_StartBtnObj.SetActive(true);
				JFPlayerData.Instance.HasNotEnough_Gun = m_hasNotEnough;
			}
		}
		else
		{
			UISwitchInputControl.getInstance.m_StartBtnObj.SetActive(false);
		}
	}

	public bool getNotEnough()
	{
		return m_hasNotEnough;
	}

	public void setNotEnough(bool notEnough)
	{
		m_hasNotEnough = notEnough;
		// Keeps the player data's copy of the flag in step with this card.
		JFPlayerData.Instance.HasNotEnough_Gun = m_hasNotEnough;
	}
}
