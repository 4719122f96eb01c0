/*
 * Shows the daily offer gun in a second camera view and, while the model turns, cycles through
 * eight stat readouts tied to its rotation. setInfo must run first. It loads the daily gun into
 * m_dailyGun, swaps the cameras and sets gunshow, which lets Update start reading the RotateGun
 * angle. btnCal undoes the camera swap, hides this object and then runs the end callback. buyGun
 * closes the panel the same way before it acts on the purchase result.
 */
using UnityEngine;

public class TuiJianGuan : MonoBehaviour
{
	
	public GameObject	m_mainCam; 										    //主相机
	public GameObject	m_Cam; 											    //副相机
	public GameObject	m_showGunObj; 									    //展示枪械的object
	public GameObject	m_centerGun; 									    //转动中的枪械
	public GoodsList	m_goodsList; 									    //所有枪械的类
	public UILabel		m_name; 										    //枪械的名字
	public GetGunManage	m_gunman; 										    //获得枪械的界面父窗体
	public UITexture	m_ico; 											    //属性图标
	public UILabel		m_attrName; 									    //属性名
	public UILabel		m_attrValue; 									    //属性值
	public UISwitchInputControl m_control; 							        //获得枪械显示的父物体窗体
	public ShowGunControl m_showGun;								        //显示枪械的统一父控制窗体
	public UIPlaySound m_sound; 									        //声音
	public delegate void endFunction (); 							        //回调函数
	public UILabel m_write_1; 										        //举例回购价格
	public UILabel m_write_2; 										        //抢购价格
	public GuideManage m_guide;		
	public endFunction m_endCallBack;
	
	private GunStruct m_dailyGun; 									        //每日礼包中的枪械
	private int oldId = -1; 										        //之前的属性ID
	/// <summary>
	/// F1 keeps one decimal, so 12.34 shows as "12.3". "#0" rounds to a whole number, so a zoom of
	/// 4 shows as "X 4".
	/// </summary>
	private string m_formt_damage = "{0:F1}";						        //伤害的显示格式
	private string m_formt_acc = "{0:F1} %";						        //精准的显示格式
	private string m_formt_zoom = "X {0:#0}";						        //放大的显示格式
	private string m_formt_clip = "{0:#0}";							        //弹夹的显示格式
	private string m_formt_ther = "{0:#0} sec";						        //冰冻时间的显示格式
	private string m_formt_reload = "{0:F1} sec";					        //装填的时间
	private string m_formt_fir = "{0:F1} /s";						        //射速的显示格式
	
	private bool gunshow; 											        //显不显示枪械 												
	private bool m_showCallBack = true; 							        //是否有回调函数
	private float alph; 											        //当前渐变值
	private float oldAlph; 											        //之前那个图标的渐变值
	private string m_showTex;										        //显示的文字
	
	public Texture[] m_buyBtn;
	public UITexture m_buyTexture;

	void Update ()
	{
		if (gunshow && m_centerGun != null) {
			float angles = m_centerGun.GetComponent<RotateGun> ().getAnglesY ();
			// Each 45-degree sector of the Y rotation selects one stat. An angle of 360 or more
			// gives 8, which the check below wraps back to sector 0.
			int nowId = (int)(angles / 45f); //8个属性
			if (nowId >= 8)
				nowId = 0;
			// Icon alpha ramps up over the first 5 degrees of a sector, holds at 1 until 40
			// degrees, then fades over the last 5. At 93 degrees the sector is 2 with offset 3,
			// giving 0.6. At 133 degrees the offset is 43, giving 0.4.
			float tmpAngle = angles - nowId * 45f;
			if (tmpAngle >= 0f && tmpAngle < 5f) {
				alph = tmpAngle / 5f;
			} else if (tmpAngle >= 5f && tmpAngle < 40f) {
				alph = 1f;
			} else {
				alph = (45f - tmpAngle) / 5f;
			}
			
			// Labels and icon are rewritten only when the sector changes. oldId starts at -1, so
			// the first frame always fills them, and the icon then restarts fully transparent.
			if (nowId != oldId) {
				oldId = nowId;
				switch (oldId) {
				case 0:
					m_showTex = string.Format (m_formt_damage, m_dailyGun.getMaxDamage ()); //伤害
					break;
				case 1:
					m_showTex = string.Format (m_formt_acc, JFPlayerData.Instance.getDailyGunMaxAcc ()); //精准
					break;
				case 2:
					m_showTex = string.Format (m_formt_zoom, JFPlayerData.Instance.getDailyGunMaxZoom ()); //倍率
					break;
				case 3:
					m_showTex = string.Format (m_formt_clip, JFPlayerData.Instance.getDailyGunMaxClip ()); //弹夹
					break;
				case 4:
					m_showTex = string.Format (m_formt_ther, JFPlayerData.Instance.getDailyGunMaxTheram ()); //冰冻
					break;
				case 5:
					m_showTex = string.Format (m_formt_damage, m_dailyGun.getMaxDamage ()); //伤害
					break;
				case 6:
					m_showTex = string.Format (m_formt_reload, m_dailyGun.getReload ()); //装弹时间
					break;
				case 7:
					m_showTex = string.Format (m_formt_fir, m_dailyGun.getFireRate ()); //射速
					break;
				}
				
				m_attrValue.text = m_showTex;
				// m_AllAttrName and m_AllAttrList are indexed by sector, so each needs at least
				// eight entries.
				m_attrName.text = m_goodsList.m_AllAttrName [oldId];
				m_ico.mainTexture = m_goodsList.m_AllAttrList [oldId];
				
				oldAlph = 0;
				m_ico.alpha = oldAlph;
			}

			// The sound plays only when the stored "audioMusic" value is 0 and alpha has just
			// become exactly 1. That happens once per sector, as the angle enters the 5 to 40
			// degree band.
			if (oldAlph != alph) {
				oldAlph = alph;
				m_ico.alpha = oldAlph;
				if (PlayerPrefs.GetInt ("audioMusic") == 0)
				if (oldAlph == 1)
					m_sound.Play ();
			}
		}
	}
	
	public void setInfo ()
	{	
		// The stored daily gun type and id are 1-based, while choseGun takes them 0-based.
		int lastSetGunType = JFPlayerData.Instance.m_lastDailyGunTypeForShow - 1;
		int lastSetGunId = JFPlayerData.Instance.m_lastDailyGunIdForShow - 1;
		m_showGunObj.SetActive (true);
		m_showGun.choseGun (lastSetGunType, lastSetGunId);
		
		m_mainCam.SetActive (false);
		m_Cam.SetActive (true);
		
		m_dailyGun = JFPlayerData.Instance.getLastDailyGun ();
		m_name.text = m_dailyGun.m_gunName;
		m_write_1.text = m_dailyGun.getOldCoin ().ToString ();
		m_write_2.text = m_dailyGun.getNeedCoin ().ToString ();
		gunshow = true;
		m_guide.m_hasShow = true;
		
		// Index 1 of m_buyBtn is shown when Global.bDayTaskBuyControl is set, and index 0
		// otherwise. buyGun branches on the same flag.
		if(Global.bDayTaskBuyControl)
		{
			m_buyTexture.mainTexture = m_buyBtn[1];
		}
		else
		{
			m_buyTexture.mainTexture = m_buyBtn[0];
		}
	}
	
	/// <summary>
	/// Restores the main camera and hides this panel. The end callback runs only while
	/// m_showCallBack is true.
	/// </summary>
	public void btnCal ()
	{
		m_mainCam.SetActive (true);
		m_Cam.SetActive (false);
		gameObject.SetActive (false);
		
		JFPlayerData.Instance.m_showDailyBuy = false;
		if (m_showCallBack) {
			callback ();
		}
	}
	
	/// <summary>
	/// Clears the guide flag that setInfo raised, then invokes m_endCallBack if one is set.
	/// </summary>
	public void callback ()
	{
		m_guide.m_hasShow = false;
		if (m_endCallBack != null)
			m_endCallBack ();
	}
	
	public void buyGun ()
	{
		// The panel is closed and its callback run before the purchase is tried, so clearing
		// m_showCallBack on success affects only later closes.
		btnCal ();
		
		if(Global.bDayTaskBuyControl)
		{
			// Status handling: 1 opens the received-goods screen for this gun, and -1 or -3 show
			// the data error alert. -2 reinitialises m_control and shows the gun through
			// m_showGun, and any other value shows the not-enough-money alert.
			int status = JFPlayerData.Instance.buyGunByCoin ((enGunInfoType)m_dailyGun.m_gunType, m_dailyGun.m_gunId);
			switch (status) {
			case 1:
				m_showCallBack = false;
				if (UISwitchInputControl.getInstance != null) {
					// The type and id go to showGetGoods unshifted, unlike choseGun, which
					// receives them minus one.
					int[] showGunIndex = new int[2] { m_dailyGun.m_gunType, m_dailyGun.m_gunId };
					UISwitchInputControl.getInstance.showGetGoods (null, showGunIndex, 2);
				}
				
				break;
			case -1:
				m_control.ShowMessage (1, StringManage.str_alert_errData, 0);
				break;
			case -2:
				m_control.UIS_Init ();
				m_showGun.choseGun (m_dailyGun.m_gunType - 1, m_dailyGun.m_gunId - 1);
				break;
			case -3:
				m_control.ShowMessage (1, StringManage.str_alert_errData, 0);
				break;
			default:
				m_control.ShowMessage (2, StringManage.str_alert_moneyNotEnoughToBuy, 1);
				break;
			}
		}
		else
		{
			
			// Without the flag no purchase is tried, and the gun display opens directly with the
			// 0-based indices.
			m_control.UIS_Init ();
			m_showGun.choseGun (m_dailyGun.m_gunType - 1, m_dailyGun.m_gunId - 1);
		
		}
	}
}
