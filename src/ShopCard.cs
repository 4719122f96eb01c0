/*
 * Starts a purchase of a card item at a fixed price of 29 CNY under product number 25 plus
 * m_CardID. It first refuses, with a message, when the player data already reports a card with
 * days left.
 */
using UnityEngine;
using System;

public class ShopCard : MonoBehaviour 
{
	
	public int m_CardID = 0;
	private int m_Money = 0;
	
	public void Card_Item()
	{
		// A VIPCard of "1" or "2" with a positive VIPDay blocks the purchase. VIPDay is parsed
		// only in that case, and int.Parse throws if it is not an integer.
		if(JFPlayerData.Instance.VIPCard.Equals("1") || JFPlayerData.Instance.VIPCard.Equals("2"))
		{
			if(int.Parse(JFPlayerData.Instance.VIPDay) > 0)
			{
				UISwitchInputControl.getInstance.ShowMessage(1,"您已拥有月卡！");
				return;
			}
		}
		//电信月卡处理
		if("SANWANG".Equals("DIANXIN"))
		{
			if(PlayerPrefs.HasKey("DianXinCard") && !PlayerPrefs.GetString("DianXinCard").Equals("do"))
			{
                DateTime ds;                
                DateTime.TryParse(PlayerPrefs.GetString("DianXinCard"),out ds);
				TimeSpan timesp = ds - DateTime.Now;
				if(timesp.Days <= 0 && timesp.Hours <= 0 && timesp.Minutes <= 0 && timesp.Seconds <= 0)
				{
					PlayerPrefs.SetString("DianXinCard","do");
				}else
				{
					UISwitchInputControl.getInstance.ShowMessage(1,"您已拥有月卡！");
					return;
				}
			}
		}
		
		
		int money = 0;
		string productID = null;
		string productname = null;
		// m_CardID is reset to 0 on every call, so the product number sent is always 25 whatever
		// the inspector set.
		m_CardID = 0;
			
		money = 29;
		productname = "月卡";
		productID = "月卡" + (25 + m_CardID).ToString();
		
		if("SANWANG".Equals("ZIYING")) {
			if(money == 10 || money == 20 || money == 30 || money == 50 || money == 100) {
				UISwitchInputControl.getInstance.UIS_PayItem(25+m_CardID,money);
			}else {
				JFPlayerData.Instance.RMBBuyGoods(25+m_CardID, "0",null,null,money,productname);
				UmengManager.Event("erzhan_8");
			}
		}else{
			JFPlayerData.Instance.RMBBuyGoods(25+m_CardID, "0",null,null,money,productname);
			UmengManager.Event("erzhan_8");
		}
		
		// A new order id is fetched after RMBBuyGoods, then passed to the charge request with the
		// product string, price, "CNY" and number 25.
		JFPlayerData.Instance.m_orderId = JFPlayerData.Instance.getOrderId();
		TDGAVirtualCurrency.OnChargeRequest(JFPlayerData.Instance.m_orderId, productID, money, "CNY", (25+m_CardID), "sdk");
	}
}
