/*
 * Sets up one shop cell for a money pack (m_nType 1) or a coin pack (m_nType 2) and starts its
 * purchase. Start reads the pack index from the GameObject name, looks up the Iap entry and coin
 * multiplier in IapManage, and fills the amount and price labels and the x2 or x3 badges. buy
 * reuses that index to request payment and registers callBack, which closes jf_pop when one is
 * set, as the player data's RMB callback. _Id stays 0 until Start runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISShopCellInit : MonoBehaviour 
{
	public UILabel m_ShowLabel;
	public UILabel m_ShowAddLabel;
	public UILabel m_BuyLabel;
	public UILabel m_LastBuyLabel;
	public UITexture m_ShowTex;

    public Transform m_jf2;
    public Transform m_jf3;
    public UILabel m_jfLabel;

    /// <summary>
    /// True when a child named num2 exists. The cell then shows the base amount plus a separate
    /// multiplier label, instead of an amount already multiplied.
    /// </summary>
    private bool isFanBei = false;
    public JFPopPay jf_pop = null;

    public int m_nType = 0;
    private int _Id = 0;
    /// <summary>
    /// Multiplier from get_multi_coin, 1 by default; only 2 and 3 have badge objects.
    /// </summary>
    private int _multiCoin = 1;
	// Use this for initialization
	void Start () 
	{
        // FindChild searches direct children only. jf3 is used whenever jf2 is found, so the two
        // children come as a pair.
        m_jf2 = transform.FindChild("jf2");
        m_jf3 = transform.FindChild("jf3");
        if (m_jf2 != null)
        {
            m_jf2.gameObject.SetActive(false);
            m_jf3.gameObject.SetActive(false);
        }
      
        Transform num2 = transform.FindChild("num2");
        isFanBei = (num2 != null);
        if (isFanBei)
        {
            m_jfLabel = num2.GetComponent<UILabel>();
            m_jfLabel.fontSize = 80;
            m_jfLabel.gameObject.SetActive(false);

            if (m_nType == 1)
            {
                m_jfLabel.color = Color.white;
            }
            else if (m_nType == 2)
            {
                m_jfLabel.color = Color.yellow;
            }
            
        }


        // The first two characters of the name are dropped, the rest is parsed, and the result is
        // taken from 5, so higher numbers map to lower pack indexes. A cell whose name ends in 2
        // gets _Id 3, and one ending in 0 gets 5. The cap of 5 applies only to numbers below 0.
        _Id = int.Parse(gameObject.name.Remove(0, 2));
        _Id = 5 - _Id;
        if (_Id > 5)
        {
            _Id = 5;
        }

        _multiCoin = TSingleton<IapManage>.Instance.get_multi_coin(m_nType, _Id); //现在服务器大回馈开关临时使用

        // Badges appear only for a multiplier above 1: jf2 for 2, jf3 for 3 and neither for any
        // other value. The num2 label shows "x" and the value, for example "x4".
        if (m_jf2 != null && _multiCoin > 1)
        {
            m_jf2.gameObject.SetActive(_multiCoin == 2);
            m_jf3.gameObject.SetActive(_multiCoin == 3);

            if (isFanBei)
            {
                m_jfLabel.gameObject.SetActive(true);
                m_jfLabel.text = "x" + _multiCoin.ToString();
            }
        }


        Iap mIap = null;
		if(m_nType == 1) {
			mIap = TSingleton<IapManage>.Instance.m_iapMoney[_Id];
		}else if(m_nType == 2) {
			mIap = TSingleton<IapManage>.Instance.m_iapCoin[_Id];
		}else {
			Debug.Log("UISShopCellInit m_nType error!");		
		}
		// Without num2, the shown amount is multiplied, so base 300 with multiplier 2 reads "600".
		// With num2, the label reads "300" beside "x2". Prices get ".00" appended, so 30 reads
		// "30.00". An m_nType other than 1 or 2 leaves every label unchanged.
		if(mIap != null) {
            if (m_ShowLabel != null)
            {
                if (isFanBei)
                {
                    m_ShowLabel.text = mIap.gatValueData().ToString();
                }
                else
                {
                    m_ShowLabel.text = (mIap.gatValueData() * _multiCoin).ToString();
                }
            }			
			if(m_BuyLabel != null) {
				m_BuyLabel.text = mIap.getRMB().ToString() + ".00";
			}
			if(m_LastBuyLabel != null) {
				m_LastBuyLabel.text = mIap.getLastRMB() + ".00";
			}
		}
	}

	public void buy() {
		// The callback and a new order id are set before any purchase call below.
		JFPlayerData.Instance.m_rmbCallBack = callBack;
		JFPlayerData.Instance.m_orderId = JFPlayerData.Instance.getOrderId();
		if(m_nType == 1) {
			Debug.Log(_Id+"==--------------Moneygoodid");
			Iap mMoneyIap = TSingleton<IapManage>.Instance.m_iapMoney[_Id];
			int m_Money = mMoneyIap.getRMB();
            // The charge request uses get_total_coin for the amount, not the value shown on the
            // cell. Money packs are sent as number 6 plus _Id and coin packs as _Id itself, so for
            // _Id 0 to 5 coin packs use 0 to 5 and money packs use 6 to 11.
            int m_Coin = TSingleton<IapManage>.Instance.get_total_coin(m_nType, _Id);
            
			if("SANWANG".Equals("ZIYING")) {   
				if(m_Money == 10 || m_Money == 20 || m_Money == 30 || m_Money == 50 || m_Money == 100) {
					UISwitchInputControl.getInstance.UIS_PayItem(6+_Id,m_Money);
				}else {
					JFPlayerData.Instance.RMBBuyGoods(6+_Id, "0",null,null,m_Money, m_Coin + "银币");
				}
			}else {
				JFPlayerData.Instance.RMBBuyGoods(6+_Id, "0",null,null,m_Money, m_Coin + "银币");
			}
			
			 TDGAVirtualCurrency.OnChargeRequest (JFPlayerData.Instance.m_orderId, "银币" + m_Coin, m_Money, "CNY",m_Coin , "sdk");
		}else if(m_nType == 2) {
			Debug.Log(_Id+"==--------------Coingoodid");
			Iap mCoinIap = TSingleton<IapManage>.Instance.m_iapCoin[_Id];
			for(int m = 0; m < TSingleton<IapManage>.Instance.m_iapCoin.Length; ++m) {
				Debug.Log("tttttttt--- Test = " + TSingleton<IapManage>.Instance.m_iapCoin[m] + "\n");
			}
			int m_Money = mCoinIap.getRMB();
            int m_Coin = TSingleton<IapManage>.Instance.get_total_coin(m_nType, _Id);
			if("SANWANG".Equals("ZIYING")) {   
				if(m_Money == 10 || m_Money == 20 || m_Money == 30 || m_Money == 50 || m_Money == 100) {
					UISwitchInputControl.getInstance.UIS_PayItem(_Id,m_Money);
				}else {
					JFPlayerData.Instance.RMBBuyGoods(_Id, "0",null,null,m_Money,m_Coin + "金币");
				}
			}else {
				JFPlayerData.Instance.RMBBuyGoods(_Id, "0",null,null,m_Money,m_Coin + "金币");
			}
			TDGAVirtualCurrency.OnChargeRequest (JFPlayerData.Instance.m_orderId, "金币" + m_Coin, m_Money, "CNY",m_Coin , "sdk");
		}else {
			Debug.Log("UISShopCellInit m_nType error!");		
		}
	}

	/// <summary>
	/// Closes jf_pop when one is assigned; without one, the callback does nothing.
	/// </summary>
	public void callBack() {
		if(null != jf_pop) {
			jf_pop.closePopPay();
		}
	}

    private void mark_umeng(int type, int id)
    {
        Debug.Log("UISShopCellInit --- mark_umeng");
        UmengManager.Event("erzhan_15");
    }
}
