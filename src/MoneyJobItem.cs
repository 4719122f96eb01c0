/*
 * Fills the money-mission card for a given region and level index: the cost, the description
 * lines, and the base money in a label chosen by digit count. The entry manager's answer is kept
 * as the not-enough flag but not copied to the player data. The start button is always shown.
 */
using UnityEngine;

public class MoneyJobItem : MonoBehaviour, JobItemInterface
{
	public GameObject m_obj;

	public UILabel m_castNum;

	public UILabel[] m_DesLabel;

	public UILabel[] m_moneyNum;

	public EnterAttrItemManage m_enterManage;

	private bool m_hasNotEnough;

	public void setInfo(int mapRegion, int level)
	{
		int okRegion = mapRegion;
		int level2 = level;
		SmallMapStruct sms = TSingleton<MapManage>.Instance.m_map[okRegion].m_moneyJob[level2];
		m_castNum.text = "-" + TSingleton<MapManage>.Instance.m_map[okRegion].getMoneyCast();
		string[] sTemp = sms.getInfo().Split('_');
		// Pieces beyond the label count are dropped, and no piece is forced into the last label.
		for (int i = 0; i < sTemp.Length; i++)
		{
			if (i > m_DesLabel.Length - 1)
			{
				break;
			}
			m_DesLabel[i].text = sTemp[i];
		}
		int m_money = sms.getBaseMoney();
		for (int j = 0; j < m_moneyNum.Length; j++)
		{
			m_moneyNum[j].gameObject.SetActive(false);
		}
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
		m_hasNotEnough = m_enterManage.setInfo(mapRegion, MapType.MoneyMap, level2);
		UISwitchInputControl.getInstance.m_StartBtnObj.SetActive(true);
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
