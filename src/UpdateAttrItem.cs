/*
 * One check row in the pre-mission list, filled in by EnterAttrUpdateManage. m_id gives the row's
 * kind: 0 is gun type, and 1 to 5 are damage, accuracy, zoom, clip and thermal. doClicked builds
 * the hint text for that kind. callBack opens gun selection or the upgrade view for an unmet row.
 * toMain and toOther equip the gun found by doClicked and then call m_flash, so the list is
 * rebuilt.
 */
using UnityEngine;

public class UpdateAttrItem : MonoBehaviour {
	public UITexture m_ico;
	public UITexture m_state;
	public int m_id;
	public int m_updateId;
	public int m_gunStateId;
	public int m_shouldGunType;
	public bool m_fullState;
	public ShowGunControl m_showGun;
	public float m_shouldValue;
	public UISwitchInputControl m_switch;
	public GoodsList m_goodsList;
	public delegate void flash();
	private string m_shoutex;
	private int gunId;

	public flash m_flash;

	public int m_mapState;

	public void setInfo(Texture ico, Texture state) {
		m_ico.mainTexture = ico;
		m_state.mainTexture = state;
	}


	/// <summary>
	/// An unmet attribute row uses the boss texts when m_mapState is 0 and the normal texts
	/// otherwise. A met attribute row uses m_enoughAttrList. On an unmet gun type row, gunId is
	/// looked up here, and that value is what toMain and toOther later equip.
	/// </summary>
	public string doClicked() {
		int flagState = -1;
		if (m_fullState) {
			flagState = 0;
		}

		//   点击选枪  
		switch (m_id) {
		case 0:
			if (flagState == -1) {
				gunId = JFPlayerData.Instance.getPlayerGunIdByType(m_shouldGunType);
				if (gunId < 0) {
					flagState = 1;
				} else {
					flagState = 2;
				}
			}
			m_shoutex = m_goodsList.m_gunInfo[m_shouldGunType];
			break;
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
			if (flagState == -1) {
				flagState = 1;
				if (m_mapState == 0) {
					m_shoutex = string.Format(m_goodsList.m_attrBossInfoList[m_id - 1], formatStr(m_shouldValue));
				} else {
					m_shoutex = string.Format(m_goodsList.m_attrInfoList[m_id - 1], formatStr(m_shouldValue));
				}
			} else {
				m_shoutex = string.Format(m_goodsList.m_enoughAttrList[m_id - 1], formatStr(m_shouldValue));
			}
			break;

		default:
			break;
		}

		return m_shoutex;

	}

	public void callBack() {
		// A met row does nothing. For an attribute row, m_gunStateId 2 opens the secondary gun's
		// upgrades, and any other value opens the main gun's.
		if (m_fullState) {

		} else {
			switch (m_id) {
			case 0:
				m_switch.UIS_Init();
				m_showGun.choseGun(m_shouldGunType, 0);     // 内部使用 不加1
				break;
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
				//跳转到对应枪的改装
				if (m_gunStateId == 2) {                        // 跳转到副枪
					m_switch.UIS_Init();
					m_showGun.choseGun(JFPlayerData.Instance.getOhterGun().GunType - 1, JFPlayerData.Instance.getOhterGun().GunId - 1);
					m_switch.UIS_GunUpdateItem();
					m_showGun.changeToUpdate();
				} else {
					m_switch.UIS_Init();
					m_showGun.choseGun(JFPlayerData.Instance.getMainGun().GunType - 1, JFPlayerData.Instance.getMainGun().GunId - 1);
					m_switch.UIS_GunUpdateItem();
					m_showGun.changeToUpdate();
				}
				break;

			default:
				break;
			}
		}
	}

	public void toMain() {
		// Adds 1 to both the stored type and gunId before equipping. toMain passes 1 as the last
		// argument, and toOther passes 2.
		JFPlayerData.Instance.equipGun((enGunInfoType)m_shouldGunType + 1, gunId + 1, 1);
		m_flash();
	}

	public void toOther() {
		JFPlayerData.Instance.equipGun((enGunInfoType)m_shouldGunType + 1, gunId + 1, 2);
		m_flash();
	}

	/// <summary>
	/// Formats the value by m_id and adds a leading space. For example, damage 12.345 gives "
	/// 12.3", accuracy 85 gives " 85.0 %", and zoom 4 gives " x 4". m_id 0 gives a single space.
	/// </summary>
	private string formatStr(float fStr) {
		string info = string.Empty;
		string damage = "{0:F1}";
		string acu = "{0:F1} %";
		string zoom = "x {0:#0}";
		string clip = "{0:#0}";
		string therm = "{0:#0} sec";

		switch (m_id) {
		case 0:
			break;
		case 1:
			info = string.Format(damage, fStr);
			break;
		case 2:
			info = string.Format(acu, fStr);
			break;
		case 3:
			info = string.Format(zoom, fStr);
			break;
		case 4:
			info = string.Format(clip, fStr);
			break;
		case 5:
			info = string.Format(therm, fStr);
			break;

		default:
			break;
		}

		return " " + info;
	}
}
