/*
 * Fills the daily challenge panel from the current region's daily job. It shows the base money in
 * one of four labels sized by digit count and the description split on underscores. It then fills
 * three gun slots and shows the start button. m_hasNotEnough is only read and written through the
 * accessors at the end of the class.
 */
using UnityEngine;

public class DailyJobItem : MonoBehaviour, JobItemInterface {
	public GameObject m_parent;
    public UILabel m_castNum;
	public UILabel[] m_moneyNum;
	public UITexture[] m_gun;
	public UILabel[] m_gunName;
	public GameObject[] m_gunUsed;
	public UILabel[] m_DesLabel;
	private bool m_hasNotEnough;

	public void setInfo() {
		SmallMapStruct pArg = TSingleton<MapManage>.Instance.m_map[JFPlayerData.Instance.MapRegion - 1].m_dailyJob[JFPlayerData.Instance.MapDailyChallenge - 1];

		//设置金钱 耐力 & 属性
		int num = pArg.getBaseMoney();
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

        string[] _tempx = pArg.getInfo().Split('_');
        // Parts beyond the number of labels are dropped. If there are fewer parts than labels, the
        // remaining labels keep their old text.
        for (int i = 0; i < _tempx.Length; i++) {
            if (i > m_DesLabel.Length - 1) break;
            m_DesLabel[i].text = _tempx[i];
        }

		//随机三把枪
		int num1 = JFPlayerData.Instance.getEnterDailyNum();
		// Slot i takes a gun from m_guns[i] by its stored random ID, which counts from 1. The name
		// is cut at the first full-width parenthesis.
		for (int i = 0; i < 3; i++) {
			int id = JFPlayerData.Instance.getRandGunID(i);
			GunStruct gun = TSingleton<GunDataManage>.Instance.m_guns[i][id - 1];
			m_gunName[i].text = gun.m_gunName.Split('（')[0];
			switch (i + 1) {
			case 1:
				m_gun[i].mainTexture = GoodsList.getInstance.m_gunSnipImage[id - 2];
				break;
			case 2:
				m_gun[i].mainTexture = GoodsList.getInstance.m_gunChongFengImage[id - 1];
				break;
			case 3:
				m_gun[i].mainTexture = GoodsList.getInstance.m_gunZhongjiImage[id - 1];
				break;
			default:
				break;
			}
			// Slots with an index below 3 minus the daily entry count show the used marker. With a
			// count of 1, slots 0 and 1 are marked and slot 2 is not.
			if (i < 3 - num1)
				m_gunUsed[i].SetActive(true);
			else
				m_gunUsed[i].SetActive(false);
		}

		UISwitchInputControl.getInstance.m_StartBtnObj.SetActive(true);
	}

	public bool getNotEnough() {
		return m_hasNotEnough;
	}

	public void setNotEnough(bool notEnough) {
		m_hasNotEnough = notEnough;
	}
}
