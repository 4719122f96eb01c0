/*
 * Builds a boss job panel. On Start it shows the boss portrait for the player's current region and
 * boss index. setInfo shows the cost, the base money and the entry checks for one region. The
 * result of the check from EnterAttrItemManage is kept in m_hasNotEnough and copied into
 * JFPlayerData.HasNotEnough_Gun_SnipMap, both by setInfo and by setNotEnough.
 */
using UnityEngine;

public class BossJobItem : MonoBehaviour, JobItemInterface {
	public UITexture m_head;
	public UILabel[] m_moneyNum;
    public UILabel m_castNum;
	public EnterAttrItemManage m_enterManage;
	private bool m_hasNotEnough;

	void Start() {
		loadBoss();
	}

	public void setInfo(int mapRegion) {
		// Player data stores the region and boss indices from 1, so subtracting 1 gives array
		// indices: MapRegion 2 gives regionID 1.
		int snippreID = JFPlayerData.Instance.MapBlackOps - 1;
		int regionID = JFPlayerData.Instance.MapRegion - 1;
		// A region before the current one hides the start button. A region after it changes
		// nothing, so the panel keeps whatever it showed before.
		if (mapRegion < regionID) {
			UISwitchInputControl.getInstance.m_StartBtnObj.SetActive(false);

		} else if (mapRegion == regionID) {
			// 设置金钱 耐力 & 属性
			SmallMapStruct map = TSingleton<MapManage>.Instance.m_map[regionID].m_snipJob[snippreID];
            m_castNum.text = "-" + TSingleton<MapManage>.Instance.m_map[regionID].getSnipCast();
			int num = map.getBaseMoney();
			// Only one of the four money labels stays visible, picked by the number of digits: 7
			// uses label 0, 45 label 1, 320 label 2, and 1500 or more label 3.
			for (int i = 0; i < m_moneyNum.Length; i++) {
				m_moneyNum[i].gameObject.SetActive(false);
			}
			if (num < 10) {
				m_moneyNum[0].gameObject.SetActive(true);
				m_moneyNum[0].text = string.Empty + num;
			} else if (num < 100) {
				m_moneyNum[1].gameObject.SetActive(true);
				m_moneyNum[1].text = string.Empty + num;
			} else if (num < 1000) {
				m_moneyNum[2].gameObject.SetActive(true);
				m_moneyNum[2].text = string.Empty + num;
			} else {
				m_moneyNum[3].gameObject.SetActive(true);
				m_moneyNum[3].text = string.Empty + num;
			}

			m_hasNotEnough = m_enterManage.setInfo(mapRegion, MapType.SnipMap, snippreID);
			UISwitchInputControl.getInstance.m_StartBtnObj.SetActive(true);
			JFPlayerData.Instance.HasNotEnough_Gun_SnipMap = m_hasNotEnough;
		}
	}

	private void loadBoss() {
		int id = JFPlayerData.Instance.MapBlackOps;
		int regionID = JFPlayerData.Instance.MapRegion;
		// A region outside 1 to 4 leaves the portrait as it was. MapBlackOps counts from 1, so id
		// 1 picks the first image in that region's list.
		switch (regionID) {
		case 1:
			m_head.mainTexture = GoodsList.getInstance.m_region1BossImage[id - 1];
			break;
		case 2:
			m_head.mainTexture = GoodsList.getInstance.m_region2BossImage[id - 1];
			break;
		case 3:
			m_head.mainTexture = GoodsList.getInstance.m_region3BossImage[id - 1];
			break;
		case 4:
			m_head.mainTexture = GoodsList.getInstance.m_region4BossImage[id - 1];
			break;
		default:
			break;
		}
	}

	public bool getNotEnough() {
		return m_hasNotEnough;
	}

	public void setNotEnough(bool notEnough) {
		m_hasNotEnough = notEnough;
		JFPlayerData.Instance.HasNotEnough_Gun_SnipMap = m_hasNotEnough;
	}
}
