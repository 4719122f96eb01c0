/*
 * For a region not yet unlocked, shows its map texture and a locked notice, and hides the start
 * button. Regions below the player's current region leave the card untouched.
 */
using UnityEngine;

public class LockJobItem : MonoBehaviour
{
	public GoodsList m_goodsList;

	public UITexture m_map;

	public UILabel m_des;

	public UILabel[] m_DesLabel;

	public void setInfo(int mapId)
	{
		if (mapId >= JFPlayerData.Instance.MapRegion)
		{
			m_map.mainTexture = m_goodsList.m_mapsList[mapId - 1];
			if (mapId >= 4 && JFPlayerData.Instance.MapRegion >= 4)
			{
				m_des.text = "[85E6FF]即将开启。[-]";
				m_DesLabel[0].text = string.Empty;
				m_DesLabel[1].text = string.Empty;
			}
			else
			{
				m_des.text = string.Empty;
				m_DesLabel[0].text = "[85E6FF]本关未开启。开启条件：通关[-]";
				string managerName = string.Empty;
				// Regions 2 to 5 get the numeral of the chapter before them. Any other value falls
				// through to the last choice.
				managerName = ((mapId == 2) ? "一" : ((mapId == 3) ? "二" : ((mapId != 4) ? ((mapId != 5) ? "五" : "四") : "三")));
				m_DesLabel[1].text = "[85E6FF]第" + managerName + "章主线任务和暗杀行动。[-]";
			}
			UISwitchInputControl.getInstance.m_StartBtnObj.SetActive(false);
		}
	}
}
