/*
 * Drives a seven-day reward screen. clickDay holds the viewed day, 1 to 7, and setTexture redraws
 * the reward icons, day markers and claim button for it. showDay picks one of two claim buttons
 * from Global.bSevenDayControl, starts on the day from getSevenDay and draws it; the clickDayN
 * handlers redraw only when the day changes. getGoods claims through JFPlayerData, shows the
 * viewed day's goods and hides the screen, while close runs m_endCallBack before hiding. showDay
 * overwrites m_button, so setTexture and getGoods act on the button it chose.
 */
using UnityEngine;

public class SevenDayUI : MonoBehaviour {
	public UITexture[] m_tex;
	public GameObject[] m_Secrettex;
	public GameObject m_button;
	public GameObject m_parents;
	public Texture[] m_buttonState;
	public SevenDayNumItem[] m_day;

	public delegate void endFunction();
	public endFunction m_endCallBack;
	
	/// <summary>
	/// One-based day being viewed. It is 0 until showDay or a click handler sets it, and setTexture
	/// hides the screen for any value outside 1 to 7.
	/// </summary>
	private int clickDay;
	
	public void setTexture() {
		// This check also guards the m_sevenDay[clickDay - 1] index below, which would be -1 for
		// day 0.
		if(clickDay > 7 || clickDay <= 0) {
			m_parents.SetActive(false);
			return;
		}
		// getSevenDay gives the current day. Days 2, 4 and 7 after it show the secret placeholders
		// instead of rewards. With current day 3, viewing day 4 hides the rewards, while viewing
		// day 5 shows them because 5 is not one of those days.
		int chongzhilimit = JFPlayerData.Instance.getSevenDay();
		bool ispassChongzhi = false;
		if(clickDay == 2 || clickDay == 4 ||clickDay == 7) {
			if(clickDay > chongzhilimit ) {
				ispassChongzhi = true;
			}
		}
		
		// The reward count picks the layout. Any count other than 1, 2 or 3 changes nothing.
		switch(TSingleton<SevenDayManage>.Instance.m_sevenDay[clickDay - 1].m_count) {
		case 1:
			if(ispassChongzhi) {
				m_Secrettex[0].SetActive(true);
				m_Secrettex[1].SetActive(true);
				m_Secrettex[2].SetActive(true);
				
				m_tex[0].gameObject.SetActive(false);
				m_tex[1].gameObject.SetActive(false);
				m_tex[2].gameObject.SetActive(false);
			}else {
				m_Secrettex[0].SetActive(false);
				m_Secrettex[1].SetActive(false);
				m_Secrettex[2].SetActive(false);
				
				m_tex[0].gameObject.SetActive(true);
				// Goods ids are one-based, so id 1 picks m_goodList[0]. The child label reads "X"
				// followed by the count, for example "X5".
				m_tex[0].mainTexture = GoodsList.getInstance.m_goodList[TSingleton<SevenDayManage>.Instance.m_sevenDay[clickDay - 1].m_goods[0].getGoodsId() - 1];
				m_tex[0].gameObject.GetComponentInChildren<UILabel>().text = "X" + TSingleton<SevenDayManage>.Instance.m_sevenDay[clickDay - 1].m_goods[0].getGoodsNum();
				m_tex[1].gameObject.SetActive(false);
				m_tex[2].gameObject.SetActive(false);
			}
			break;
		case 2:
			if(ispassChongzhi) {
				m_Secrettex[0].SetActive(true);
				m_Secrettex[1].SetActive(true);
				m_Secrettex[2].SetActive(true);
				
				m_tex[0].gameObject.SetActive(false);
				m_tex[1].gameObject.SetActive(false);
				m_tex[2].gameObject.SetActive(false);
			}else {
				m_Secrettex[0].SetActive(false);
				m_Secrettex[1].SetActive(false);
				m_Secrettex[2].SetActive(false);
				
				m_tex[0].gameObject.SetActive(true);
				m_tex[0].mainTexture = GoodsList.getInstance.m_goodList[TSingleton<SevenDayManage>.Instance.m_sevenDay[clickDay - 1].m_goods[0].getGoodsId() - 1];
				m_tex[0].gameObject.GetComponentInChildren<UILabel>().text = "X" + TSingleton<SevenDayManage>.Instance.m_sevenDay[clickDay - 1].m_goods[0].getGoodsNum();
				m_tex[1].gameObject.SetActive(true);
				m_tex[1].mainTexture = GoodsList.getInstance.m_goodList[TSingleton<SevenDayManage>.Instance.m_sevenDay[clickDay - 1].m_goods[1].getGoodsId() - 1];
				m_tex[1].gameObject.GetComponentInChildren<UILabel>().text = "X" + TSingleton<SevenDayManage>.Instance.m_sevenDay[clickDay - 1].m_goods[1].getGoodsNum();
				m_tex[2].gameObject.SetActive(false);
			}	
			
			break;
		case 3:
			if(ispassChongzhi) {
				m_Secrettex[0].SetActive(true);
				m_Secrettex[1].SetActive(true);
				m_Secrettex[2].SetActive(true);
				
				m_tex[0].gameObject.SetActive(false);
				m_tex[1].gameObject.SetActive(false);
				m_tex[2].gameObject.SetActive(false);
			}else {
				m_Secrettex[0].SetActive(false);
				m_Secrettex[1].SetActive(false);
				m_Secrettex[2].SetActive(false);
				
				
				m_tex[0].gameObject.SetActive(true);
				m_tex[0].mainTexture = GoodsList.getInstance.m_goodList[TSingleton<SevenDayManage>.Instance.m_sevenDay[clickDay - 1].m_goods[0].getGoodsId() - 1];
				m_tex[0].gameObject.GetComponentInChildren<UILabel>().text = "X" + TSingleton<SevenDayManage>.Instance.m_sevenDay[clickDay - 1].m_goods[0].getGoodsNum();
				m_tex[1].gameObject.SetActive(true);
				m_tex[1].mainTexture = GoodsList.getInstance.m_goodList[TSingleton<SevenDayManage>.Instance.m_sevenDay[clickDay - 1].m_goods[1].getGoodsId() - 1];
				m_tex[1].gameObject.GetComponentInChildren<UILabel>().text = "X" + TSingleton<SevenDayManage>.Instance.m_sevenDay[clickDay - 1].m_goods[1].getGoodsNum();
				m_tex[2].gameObject.SetActive(true);
				m_tex[2].mainTexture = GoodsList.getInstance.m_goodList[TSingleton<SevenDayManage>.Instance.m_sevenDay[clickDay - 1].m_goods[2].getGoodsId() - 1];
				m_tex[2].gameObject.GetComponentInChildren<UILabel>().text = "X" + TSingleton<SevenDayManage>.Instance.m_sevenDay[clickDay - 1].m_goods[2].getGoodsNum();
			}	
			break;	
		}
		// Markers before the viewed day get toLeft, the viewed one gets showClick, and later ones
		// get toRight. With clickDay 3, indexes 0 and 1 go left, 2 is clicked, and 3 to 6 go
		// right. Null entries are skipped, but the array needs seven slots.
		for(int i = 0; i < 7 ; i++) {
			if(m_day[i] != null) {
				int curDay = clickDay-1;
				if(i > curDay) {
					m_day[i].toRight();
				}else if(i == curDay) {
					m_day[i].showClick();
				}else {
					m_day[i].toLeft();
				}
			}
		}
		// On the current day, the button is enabled with texture 0 when getSevenDayStateById is 0,
		// and otherwise disabled with texture 2. Earlier days are always disabled, with texture 1
		// for state 0 and texture 2 otherwise. Later days are disabled with texture 3.
		if(clickDay == chongzhilimit) {
			if(JFPlayerData.Instance.getSevenDayStateById(clickDay) == 0) {
				m_button.GetComponent<UIButton>().enabled = true;
				m_button.GetComponent<UITexture>().mainTexture = m_buttonState[0];
			}else {
				m_button.GetComponent<UIButton>().enabled = false;
				m_button.GetComponent<UITexture>().mainTexture = m_buttonState[2];
			}
		}else if(clickDay < chongzhilimit) {
			if(JFPlayerData.Instance.getSevenDayStateById(clickDay) == 0) {
				m_button.GetComponent<UIButton>().enabled = false;
				m_button.GetComponent<UITexture>().mainTexture = m_buttonState[1];
			}else {
				m_button.GetComponent<UIButton>().enabled = false;
				m_button.GetComponent<UITexture>().mainTexture = m_buttonState[2];
			}
		}else {
			m_button.GetComponent<UIButton>().enabled = false;
			m_button.GetComponent<UITexture>().mainTexture = m_buttonState[3];
		}
		
	}	
	
	public GameObject m_wjcbuttonObj;
	public GameObject m_buttonObj;
	/// <summary>
	/// Global.bSevenDayControl decides which of the two button objects is shown; that object
	/// becomes m_button.
	/// </summary>
	public void showDay() {
		if(Global.bSevenDayControl){
			m_buttonObj.SetActive(false);
			m_wjcbuttonObj.SetActive(true);
			m_button = m_wjcbuttonObj;
		}else {
			m_buttonObj.SetActive(true);
			m_wjcbuttonObj.SetActive(false);
			m_button = m_buttonObj;
		}
		// Opening on the current day lets the claim button come up enabled at once when that day's
		// state is 0.
		clickDay = JFPlayerData.Instance.getSevenDay();
		setTexture();
	}
	
	/// <summary>
	/// Each click handler skips the redraw when its day is already shown.
	/// </summary>
	public void clickDay1() {
			if(clickDay != 1) {
				clickDay = 1;
				setTexture();
			}
	}	
	public void clickDay2() {
			if(clickDay != 2) {
				clickDay = 2;
				setTexture();
			}
	}		
	public void clickDay3() {
			if(clickDay != 3) {
				clickDay = 3;
				setTexture();
			}
	}	
	public void clickDay4() {
			if(clickDay != 4) {
				clickDay = 4;
				setTexture();
			}
	}	
	public void clickDay5() {
			if(clickDay != 5) {
				clickDay = 5;
				setTexture();
			}
	}	
	public void clickDay6() {
			if(clickDay != 6) {
				clickDay = 6;
				setTexture();
			}
	}	
	public void clickDay7() {
			if(clickDay != 7) {
				clickDay = 7;
				setTexture();
			}
	}	
	
	public void getGoods() {
		if (JFPlayerData.Instance.getSevenDayGoods() == true) {
			// Both arrays have m_count entries, and ids are shifted to zero-based as in
			// setTexture's m_goodList lookup. With m_count 2 and goods ids 3 and 8, ids becomes
			// {2, 7}.
			int[] ids = new int[TSingleton<SevenDayManage>.Instance.m_sevenDay[clickDay-1].m_count];
			int[] nums = new int[TSingleton<SevenDayManage>.Instance.m_sevenDay[clickDay-1].m_count];
			for (int i = 0; i < ids.Length; i++) {
				ids[i] = TSingleton<SevenDayManage>.Instance.m_sevenDay[clickDay-1].m_goods[i].getGoodsId() - 1;
				nums[i] = TSingleton<SevenDayManage>.Instance.m_sevenDay[clickDay-1].m_goods[i].getGoodsNum();
			}
			UISwitchInputControl.getInstance.showGetGoods(ids, nums, 0);
			// Only a true result from getSevenDayGoods shows the goods and disables the button.
			// The screen is hidden in either case, without running m_endCallBack.
			m_button.GetComponent<UIButton>().isEnabled = false;
			
		}
		m_parents.SetActive(false);
	}
	
	public void TELVATOBuy_Item() {
		// Closing first means m_endCallBack runs before the purchase screen opens.
		close();
		if(UISwitchInputControl.getInstance != null)
		{
			UISwitchInputControl.getInstance.VIPBuy_MainUI_Item();
		}
	}
	
	public void close() {
		// The callback runs only when one is set, and always before the screen is hidden.
		if(null != m_endCallBack) {
			m_endCallBack();
		}
		m_parents.SetActive(false);
	}
}
