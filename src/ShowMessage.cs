/*
 * Runs a message popup: it sets the label text, chooses which of several buttons is visible, and
 * carries out the button actions. Most actions end in exitPanel, which notifies
 * UISwitchInputControl, calls the optional m_endCallBack and hides m_parent. Awake caches the
 * UISwitchInputControl singleton and the ShowGunControl on the same object. m_nType selects the
 * purchase screen that toBuyCoin opens. setString with type 1 or 2 opens that screen at once and
 * closes the popup.
 */
using UnityEngine;
public class ShowMessage : MonoBehaviour {
	public UILabel m_label;
	public GameObject m_parent;
	/// <summary>
	/// Can stay null if the singleton is missing in Awake. Every use in toBuyCoin and exitPanel is
	/// guarded, but toUpdateGun uses it directly.
	/// </summary>
	private UISwitchInputControl m_switch;
	
	private ShowGunControl m_showGun;
	
	public GameObject m_button1;
	public GameObject m_button2;
	public GameObject m_button3;
	public GameObject m_button4;
	public GameObject m_button5;
    public GameObject m_button7;
    public delegate void endFunction();
    public endFunction m_endCallBack;
	private int m_nType = 1;
	
	void Awake() {
		m_switch = UISwitchInputControl.getInstance;
		if(m_switch != null)
			m_showGun = m_switch.GetComponent<ShowGunControl>();
	}
	
	/// <summary>
	/// The type is stored before the check, so toBuyCoin sees the new value. Types 1 and 2 never
	/// leave the message on screen.
	/// </summary>
	public void setString(string text,int nType) {
		if(m_label != null)
			m_label.text = text;
		m_nType = nType;
		if (!Global.bBuyOrUpdateControl) {
		}
		
		if(m_nType == 1 || m_nType == 2) {	
			toBuyCoin();
			exitPanel();
		}
	}
	
	/// <summary>
	/// Order matters here: the switch control is notified first, then the caller's callback runs,
	/// and only then is the panel hidden.
	/// </summary>
	public void exitPanel() {
		if(m_switch != null) {
			m_switch.UICallBack();
		}
		if(m_endCallBack != null) {
			m_endCallBack();
		}
		m_parent.SetActive(false);
	}
	
	public  void toBuyCoin() {
		if(m_switch != null) {
			if (m_nType == 1) {
				m_switch.JF_UIS_PopBuy_Jin();
			}
			else if(m_nType == 2) {
                // For type 2, the LiBaoRongYu item is offered only while Global.RongyuShow is set
                // and the "BuyRongyu" pref key is absent, and not when MapRegion is 1 and
                // MapPrimary is 5 (then nothing opens). In every other case the Yin purchase popup
                // opens.
                if(Global.RongyuShow&& !PlayerPrefs.HasKey("BuyRongyu"))
                {
                    if(JFPlayerData.Instance.MapRegion!=1 || JFPlayerData.Instance.MapPrimary !=5)
                    {
                        m_switch.JF_UIS_LiBaoRongYuItem();
                    }
                    
                }
                else
                {
                    m_switch.JF_UIS_PopBuy_Yin();
                }
			}else
				m_switch.UIS_ShopItem();
		}
	}
	
	public void toBuyCoinInGame() {
		exitPanel();
		UIInputControl.getInstance.quit_2_Item();
	}
		
	/// <summary>
	/// m_type acts as flags: 1 means the main gun has GunType 1, 2 means the second gun does, and 3
	/// means both. With none, the gun chooser opens at type 0, gun 0. Otherwise the upgrade screen
	/// opens for the matching gun, and when both match the higher damage wins, with ties going to
	/// the main gun.
	/// </summary>
	public void toUpdateGun() {
		int m_type = 0;
		if (JFPlayerData.Instance.getMainGun().GunType == 1) {
			m_type = 1;
		}
		
		if (JFPlayerData.Instance.getOhterGun() != null && JFPlayerData.Instance.getOhterGun().GunType == 1) {
			if (m_type == 1) {
				m_type = 3;
			}else {
				m_type = 2;
			}
		}
		
		if (m_type == 0) {
			m_switch.UIS_Init();
			m_showGun.choseGun(0,0);
		}else if (m_type == 1) {
			m_switch.UIS_Init();
			m_showGun.choseGun(JFPlayerData.Instance.getMainGun().GunType - 1,JFPlayerData.Instance.getMainGun().GunId - 1);
			m_switch.UIS_GunUpdateItem();
			m_showGun.changeToUpdate();
		}else if (m_type == 2) {
			m_switch.UIS_Init();
			m_showGun.choseGun(JFPlayerData.Instance.getOhterGun().GunType - 1,JFPlayerData.Instance.getOhterGun().GunId - 1);
			m_switch.UIS_GunUpdateItem();
			m_showGun.changeToUpdate();
		}else {
			if (JFPlayerData.Instance.getMainGun().Damage >= JFPlayerData.Instance.getOhterGun().Damage) {
				m_switch.UIS_Init();
				m_showGun.choseGun(JFPlayerData.Instance.getMainGun().GunType - 1,JFPlayerData.Instance.getMainGun().GunId - 1);
				m_switch.UIS_GunUpdateItem();
				m_showGun.changeToUpdate();
			}else {
				m_switch.UIS_Init();
				m_showGun.choseGun(JFPlayerData.Instance.getOhterGun().GunType - 1,JFPlayerData.Instance.getOhterGun().GunId - 1);
				m_switch.UIS_GunUpdateItem();
				m_showGun.changeToUpdate();
			}
		}
		
		 exitPanel();
	}
	
	public void quitGame() {
		Application.Quit();
	}

	/// <summary>
	/// If buyDailyEnterNum returns false, button 2 is shown and setString type 1 opens the purchase
	/// popup. switchButton runs first because setString closes the panel.
	/// </summary>
	public void toBuyDaily() {
		if(JFPlayerData.Instance.buyDailyEnterNum())
		{
			exitPanel();
			UISwitchInputControl switchControl = UISwitchInputControl.getInstance;
			if(switchControl!=null)
			{
				switchControl.UIS_DailyTaskItem();						
			}
		}
		else
		{
			switchButton(2);
			setString(StringManage.str_alert_moneyNotEnoughToBuy,1);		
		}
	}

	public void ShowVideoAds(){
		Debug.Log ("ShowMessage---- ShowVideoAds");
		// The popup closes right after the ad request, without waiting for the ad to end.
		AdsManager.ShowVideoAds_Sdk ();
		exitPanel ();
	}
		
	/// <summary>
	/// Cases 1 to 5 and 7 show only their matching button, case 6 hides them all, and any other
	/// number acts like case 5. m_button1 is not null-checked in cases 1 to 4, case 6 or the
	/// default, so it must be assigned for those.
	/// </summary>
	public void switchButton(int btNum) {
		switch (btNum) {
			case 1: 
				m_button1.SetActive(true);
				if (m_button2 != null) {
					m_button2.SetActive(false);
				}
				if (m_button3 != null) {
					m_button3.SetActive(false);
				}
				if (m_button4 != null) {
					m_button4.SetActive(false);
				}
				if (m_button5 != null) {
					m_button5.SetActive(false);
				}
                if (m_button7 != null)
                {
                    m_button7.SetActive(false);
                }
			break;
			
			case 2:
				m_button1.SetActive(false);
				if (m_button2 != null) {
					m_button2.SetActive(true);
				}
				if (m_button3 != null) {
					m_button3.SetActive(false);
				}
				if (m_button4 != null) {
					m_button4.SetActive(false);
				}
				if (m_button5 != null) {
					m_button5.SetActive(false);
				}
                if (m_button7 != null)
                {
                    m_button7.SetActive(false);
                }
			break;
			
			case 3:
				m_button1.SetActive(false);
				if (m_button2 != null) {
					m_button2.SetActive(false);
				}
				if (m_button3 != null) {
					m_button3.SetActive(true);
				}
				if (m_button4 != null) {
					m_button4.SetActive(false);
				}
				if (m_button5 != null) {
					m_button5.SetActive(false);
				}
                if (m_button7 != null)
                {
                    m_button7.SetActive(false);
                }
			break;
			
			case 4:
				m_button1.SetActive(false);
				if (m_button2 != null) {
					m_button2.SetActive(false);
				}
				if (m_button3 != null) {
					m_button3.SetActive(false);
				}
				if (m_button4 != null) {
					m_button4.SetActive(true);
				}
				if (m_button5 != null) {
					m_button5.SetActive(false);
				}
                if (m_button7 != null)
                {
                    m_button7.SetActive(false);
                }
			break;
			
			case 5:
				if (m_button1 != null) {
					m_button1.SetActive(false);
				}
				if (m_button2 != null) {
					m_button2.SetActive(false);
				}
				if (m_button3 != null) {
					m_button3.SetActive(false);
				}
				if (m_button4 != null) {
					m_button4.SetActive(false);
				}
				if (m_button5 != null) {
					m_button5.SetActive(true);
				}
                if (m_button7 != null)
                {
                    m_button7.SetActive(false);
                }
			break;
			
			case 6:
				m_button1.SetActive(false);
				if (m_button2 != null) {
					m_button2.SetActive(false);
				}
				if (m_button3 != null) {
					m_button3.SetActive(false);
				}
				if (m_button4 != null) {
					m_button4.SetActive(false);
				}
				if (m_button5 != null) {
					m_button5.SetActive(false);
				}
                if (m_button7 != null)
                {
                    m_button7.SetActive(false);
                }
			break;
            case 7:
                if (m_button1 != null)
                {
                    m_button1.SetActive(false);
                }
                if (m_button2 != null)
                {
                    m_button2.SetActive(false);
                }
                if (m_button3 != null)
                {
                    m_button3.SetActive(false);
                }
                if (m_button4 != null)
                {
                    m_button4.SetActive(false);
                }
                if (m_button5 != null)
                {
                    m_button5.SetActive(false);
                }
                if (m_button7 != null)
                {
                    m_button7.SetActive(true);
                }
                break;
			default:
				m_button1.SetActive(false);
				if (m_button2 != null) {
					m_button2.SetActive(false);
				}
				if (m_button3 != null) {
					m_button3.SetActive(false);
				}
				if (m_button4 != null) {
					m_button4.SetActive(false);
				}
				if (m_button5 != null) {
					m_button5.SetActive(true);
				}
                if (m_button7 != null)
                {
                    m_button7.SetActive(false);
                }
			break;
		}
		// Every case ends by telling the switch control that a popup is showing.
		if (m_switch != null) {
			m_switch.isShow();
		}
	}	

}
