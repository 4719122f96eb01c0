/*
 * Pay popup that shows one of three offers and sells a monthly card. Card_Item can refuse when a
 * saved expiry for a carrier card is still in the future. Otherwise it starts a purchase for item
 * id 25 priced at 29, registers paySuccess to close the popup, and reports a charge request with
 * the new order id.
 */
using UnityEngine;

public class JFPopPay : MonoBehaviour {


    private int Mtype=-1;
    public GameObject cardObj;
	public GameObject jinObj;
	public GameObject yinObj;
	public int m_CardID;
	private int m_Money;
    private bool IsShow;
	void Start()
	{
	}

    public void ShowByType(int _type)
	{
        cardObj.SetActive(false);
		jinObj.SetActive(false);
        yinObj.SetActive(false);
		if (_type == 0)
		{
            cardObj.SetActive(true);
			Mtype = 0;
		}
		else if (_type == 1)
		{
            jinObj.SetActive(true);
        }
        else if (_type == 2)
        {
            yinObj.SetActive(true);
        }
	}

	public void Card_Item()
	{
		Debug.Log("VIP:" + JFPlayerData.Instance.VIPDay + "," + JFPlayerData.Instance.VIPCard);
		// Only this platform and sub-channel pair checks a stored date; once that date has passed,
		// it is replaced with do so later checks skip parsing.
		if (Global.app_platform.Equals(PlatFormConst.platform_DX) && Global.SubAppChannel.Equals(PlatFormConst.platform_DX))
		{
			if (PlayerPrefs.HasKey("DianXinCard"))
			{
				if (!PlayerPrefs.GetString("DianXinCard").Equals("do"))
				{
					System.DateTime time;
					System.DateTime.TryParse(PlayerPrefs.GetString("DianXinCard"), out time);
					System.TimeSpan span= time - System.DateTime.Now;
					// An unparsable date leaves time at DateTime.MinValue, which gives a negative
					// span and counts as expired.
					if (span.Days <= 0 && span.Hours<=0 && span.Minutes<=0 && span.Seconds<=0)
					{
						PlayerPrefs.SetString("DianXinCard", "do");
					}
					else
					{
						UISwitchInputControl.getInstance.ShowMessage(1, "您已拥有月卡！", 0);
						return;
					}
				}
			}
		}
		int nMoney = 0;
		string strMessage=null;
		string strGoodName=null;
		m_CardID = 0;
		nMoney = 29;
		strGoodName = "月卡";
		
        strMessage = "月卡" + (25+m_CardID);
        
        JFPlayerData.Instance.m_rmbCallBack = paySuccess;
		bool bPayItem = false;
		if (Global.app_platform.Equals(PlatFormConst.platform_ziy))
		{
			// A price of 29 is not in this list, so the card always goes through RMBBuyGoods.
			if (nMoney == 10 || nMoney == 20 || nMoney == 30 || nMoney == 50 || nMoney == 100)
			{
				UISwitchInputControl.getInstance.UIS_PayItem(25 + m_CardID, nMoney);
				bPayItem = true;
			}
		}
		
		if (!bPayItem)
		{
			JFPlayerData.Instance.RMBBuyGoods(25 + m_CardID, "0", null, null, nMoney,strGoodName);
		}
        // The order id is read after the purchase call, then reported with price 29 in CNY and
        // item id 25.
        JFPlayerData.Instance.m_orderId = JFPlayerData.Instance.getOrderId();
        TDGAVirtualCurrency.OnChargeRequest(JFPlayerData.Instance.m_orderId,strMessage, nMoney,"CNY",25+m_CardID, "sdk");

	}
    public void closePopPay()
    {
         AdsManager.RemoveBannerAds();
        gameObject.SetActive(false);
		// Closing also calls ShowLibaoSecond on the input controller.
		UISwitchInputControl.getInstance.ShowLibaoSecond();
    }

    /// <summary>
    /// Registered as the payment callback in Card_Item; it closes through closePopPay, so banner
    /// ads are removed as well.
    /// </summary>
    private void paySuccess(){
        Debug.Log("-----购买月卡成功!--------");
        closePopPay();
    }
}
