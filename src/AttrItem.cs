/*
 * Drives one requirement row: it shows an icon and a status texture, and clicking it fills the
 * shared tip panel m_attrShow (an AttrTishiManage) with text from GoodsList and callbacks. m_id 0
 * means the required gun type, and 1 to 5 mean attribute thresholds. callBack opens the gun or
 * upgrade screen through UISwitchInputControl and ShowGunControl. toMain and toOther equip the
 * owned gun into slot 1 or 2 and then call m_flash so the owner can rebuild its rows.
 */
using UnityEngine;

public class AttrItem : MonoBehaviour {
	public UITexture m_ico;
	public UITexture m_state;
	public int m_id = 0;
	public int m_gunStateId = 0;
	public int m_shouldGunType = 0;
	public bool m_fullState = false;
	public ShowGunControl m_showGun;
	public float m_shouldValue;
	public UISwitchInputControl m_switch;
	public GoodsList m_goodsList;
	public GameObject m_attrShow;
	
	private string m_shoutex;
	

	public delegate void flash();
	public flash m_flash;
	
	public int m_mapState;
	
	
	private int gunId = 0;
	
	public void setInfo(Texture ico,Texture state) {
		m_ico.mainTexture = ico;
		m_state.mainTexture = state;
	}
	
	public void doClicked() {
		m_attrShow.SetActive(true);
		// The one tip panel is moved under whichever row was clicked last.
		m_attrShow.transform.parent = this.gameObject.transform;
		
		// Tip kinds passed to setInfo: 0 means the requirement is met, 1 means it is unmet with
		// nothing to equip, and 2 means the right gun type is owned but not equipped.
		int m_judType = -1;
		if (m_fullState) {
			m_judType = 0;
		}
		
		int m_jobType = 0;
		switch (m_id) {
			case 0:
				if (m_judType == -1) {
					
					// gunId is stored in the field so that toMain and toOther can equip this gun
					// later.
					gunId = JFPlayerData.Instance.getPlayerGunIdByType(m_shouldGunType);
					
					if (gunId < 0) {
						m_judType = 1;
					}else {
						m_judType = 2;
					}
				}
				
				m_shoutex = m_goodsList.m_gunInfo[m_shouldGunType];
				m_jobType = 0;
			break;
			
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
				// Unmet attributes use the boss text list when m_mapState is 0 and the normal list
				// otherwise; met ones use the enough-text list.
				if (m_judType == -1) {
					if (m_mapState == 0) {
                        m_shoutex = string.Format(m_goodsList.m_attrBossInfoList[m_id - 1], formatStr(m_shouldValue));
                    }
                    else {
                        m_shoutex = string.Format(m_goodsList.m_attrInfoList[m_id - 1], formatStr(m_shouldValue));
                    }
                    m_judType = 1;
                }
                else {
                    m_shoutex = string.Format(m_goodsList.m_enoughAttrList[m_id - 1], formatStr(m_shouldValue));
                }
				
				m_jobType = 1;
			break;
		}
		
		// The equip buttons are wired only for kind 2, which is the only case where gunId holds an
		// owned gun.
		if (m_judType == 2) {
			m_attrShow.GetComponent<AttrTishiManage>().m_btn_tomain = toMain;
			m_attrShow.GetComponent<AttrTishiManage>().m_btn_toOther = toOther;
		}
		
		m_attrShow.GetComponent<AttrTishiManage>().clickId = m_id;
		m_attrShow.GetComponent<AttrTishiManage>().setInfo(m_jobType, m_shoutex, callBack,m_judType);
	}
	
	public void callBack() {
		if (m_fullState) {
			//do nothing
		}else {
			switch (m_id) {
				case 0:
					m_switch.UIS_Init();
					m_showGun.choseGun(m_shouldGunType,0);
				break;
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
					// m_gunStateId 2 opens the upgrade screen for the second equipped gun; any
					// other value opens it for the main gun.
					if (m_gunStateId == 2) {
						m_switch.UIS_Init();
						m_showGun.choseGun(JFPlayerData.Instance.getOhterGun().GunType - 1,JFPlayerData.Instance.getOhterGun().GunId - 1);
						m_switch.UIS_GunUpdateItem();
						m_showGun.changeToUpdate();
					}else {
						m_switch.UIS_Init();
						m_showGun.choseGun(JFPlayerData.Instance.getMainGun().GunType - 1,JFPlayerData.Instance.getMainGun().GunId - 1);
						m_switch.UIS_GunUpdateItem();
						m_showGun.changeToUpdate();
					}	
				break;
			}
		}
	}
	
	public void toMain() {
		// Type and gun indexes are zero-based here, so they are shifted by one for equipGun. The
		// last argument picks slot 1.
		JFPlayerData.Instance.equipGun((enGunInfoType)(m_shouldGunType + 1), gunId + 1, 1);
		m_flash();
	}
	
	public void toOther() {
		JFPlayerData.Instance.equipGun((enGunInfoType)(m_shouldGunType + 1), gunId + 1, 2);
		m_flash();
	}
	
	/// <summary>
	/// Formats the threshold by attribute. For example, id 2 with 12.34 gives " 12.3 %", id 3 with
	/// 30 gives " x 30", and id 0 gives just " ".
	/// </summary>
	private string formatStr(float fStr) {
		string m_str = string.Empty;
		string m_f = "{0:F1}";
		string m_fPer = "{0:F1} %";
		string m_flNumber = "x {0:#0}";
		string m_fNumber = "{0:#0}";
		string m_fTime = "{0:#0} sec";
		
		switch (m_id) {
			case 0:
			break;
			case 1:
				m_str = string.Format(m_f,fStr);
			break;
			case 2:
				m_str = string.Format(m_fPer,fStr);
			break;
			case 3:
				m_str = string.Format(m_flNumber,fStr);
			break;
			case 4:
				m_str = string.Format(m_fNumber,fStr);
			break;
			case 5:
				m_str = string.Format(m_fTime,fStr);
			break;
		}
		
		return  " " + m_str;
	}
	
	
}
