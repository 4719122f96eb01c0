/*
 * Drives the gift pack panel around the current pack id m_id. showLiBao or AlertLiBao set m_id and
 * lay out image, background and buy or bought state; buyGoods then prices that id, logs a charge
 * request and starts payment, and getLibaoSucCallBack closes the panel on success. hideButton and
 * Update move m_info to the origin one frame later, and showLiBao or exitShow put it back.
 * exitShow also re-shows items an alert hid.
 */
using StageTableFields;
using System;
using UnityEngine;

public class LibaoManage : MonoBehaviour {

	//外层背景
	public GameObject m_parents;

	//左侧的信息
	public UITexture m_info;

	public UITexture m_btnshaluda;
	public UITexture m_btnsheshada;
	public UITexture m_btnshangyinda;

	public Texture[] m_btnImage;

  public UIButton m_button;
	public GameObject m_btnIco;
	public GameObject m_btnIco2;
	public GameObject m_hasBuy;

  public LibaoTime m_LiBaoTime;

	/// <summary>
	/// Read by buyGoods and setLibaoBuyStatus, so it must be set by showLiBao or AlertLiBao before
	/// a purchase.
	/// </summary>
	private int m_id = 4;

	public LibaoItem[] m_item;

	/// <summary>
	/// One slot per purchasable pack; 1 enables the buy button, 0 disables it.
	/// </summary>
	private int[] libaoBuyStatus = new int[]{1,1,1,1,1,1};

	/// <summary>
	/// Set by AlertLiBao so exitShow knows to restore the items hideButton hid.
	/// </summary>
	private bool m_isAlert;
  public GameObject m_ZPTextureObj;

  public Texture[] m_bgImage;
  public UITexture m_bgTex;

  /// <summary>
  /// m_isOldImageVec asks Update to recentre m_info; m_isOldImageBackVec means m_oldImageVec holds
  /// the position that must be restored.
  /// </summary>
  private bool m_isOldImageVec;
  private bool m_isOldImageBackVec;
  private Vector3 m_oldImageVec;

  public GameObject m_RYMoneyObj;

  public GameObject[] m_CloseObj;
  public GameObject[] m_BtnObjs;
  public UILabel m_CoinLabel;

	void Update()
	{
		// Runs the frame after hideButton: saves the position, moves to the origin and re-enables
		// the texture hideButton disabled.
		if(m_isOldImageVec)
		{
			m_isOldImageVec = false;
			m_isOldImageBackVec = true;
			m_oldImageVec = m_info.transform.localPosition;
			m_info.transform.localPosition = Vector3.zero;
			m_info.enabled = true;
		}
	}

	public void showLiBao(int nId)
	{
		m_id = nId;
		
		UISwitchInputControl.getInstance.isShow ();
		// Puts m_info back if an earlier alert moved it.
		if(m_isOldImageBackVec)
		{
			m_isOldImageBackVec = false;
			m_info.transform.localPosition = m_oldImageVec;
		}
    m_BtnObjs[0].SetActive(true);
    m_BtnObjs[1].SetActive(false);


    m_ZPTextureObj.SetActive(false);

    // With the close control flag on, both close buttons are hidden; otherwise only the first
    // shows.
    if ( Global.bCloseBtnCntrol )
    {
      m_CloseObj[0].SetActive(false);
      m_CloseObj[1].SetActive(false);
    }
    else
    {
      m_CloseObj[0].SetActive(true);
      m_CloseObj[1].SetActive(false);
    }

    m_CoinLabel.gameObject.SetActive(false);

		// Each id uses image id-1 and a lock slot (1, 2, 4 and 5 for ids 1 to 4); a lock value of
		// 1 shows the bought marker instead of the buy button. Other ids keep the previous layout.
		switch (m_id)
		{
		case 1:
			m_info.mainTexture = GoodsList.getInstance.m_libaoImage[0];
			if (JFPlayerData.Instance.getLockInfo(1) == 1)
			{
				m_button.gameObject.SetActive(false);
				m_hasBuy.SetActive(true);
        m_bgTex.gameObject.SetActive(false);
			}
			else
			{
				m_hasBuy.SetActive(false);
				m_button.gameObject.SetActive(true);
        m_bgTex.gameObject.SetActive(false);
        // "false" means no running offer timer and shows the plain icon; any other value shows the
        // timed icon and starts LibaoTime as type 1.
        if ( PlayerPrefs.GetString("LiBaoTime").Equals("false") )
        {
          m_btnIco.SetActive(true);
          m_btnIco2.SetActive(false);
        }
        else
        {
          m_btnIco.SetActive(false);
          m_btnIco2.SetActive(true);
          m_LiBaoTime.setShowType(1);
        }
			}
      m_ZPTextureObj.SetActive(false);
			break;
		case 2:
			m_info.mainTexture = GoodsList.getInstance.m_libaoImage[1];
			if (JFPlayerData.Instance.getLockInfo(2) == 1)
			{
				m_button.gameObject.SetActive(false);
				m_hasBuy.SetActive(true);
        m_bgTex.gameObject.SetActive(true);
        m_bgTex.mainTexture = m_bgImage[0];
			}
			else
			{
				m_hasBuy.SetActive(false);
				m_button.gameObject.SetActive(true);
        m_bgTex.gameObject.SetActive(true);
			  m_btnIco.SetActive(true);
			  m_btnIco2.SetActive(false);
        m_bgTex.mainTexture = m_bgImage[0];
			}
      m_ZPTextureObj.SetActive(false);
			break;
		case 3:
			m_info.mainTexture = GoodsList.getInstance.m_libaoImage[2];
			if (JFPlayerData.Instance.getLockInfo(4) == 1)
			{
				m_button.gameObject.SetActive(false);

				m_hasBuy.SetActive(true);
        m_bgTex.gameObject.SetActive(true);
        m_bgTex.mainTexture = m_bgImage[0];
			}
			else
			{
				m_hasBuy.SetActive(false);
				m_button.gameObject.SetActive(true);
        m_bgTex.gameObject.SetActive(true);
        if (PlayerPrefs.GetString("LiBaoTime").Equals("false"))
        {
          m_btnIco.SetActive(true);
          m_btnIco2.SetActive(false);
          m_bgTex.mainTexture = m_bgImage[0];
        }
        else
        {
          m_btnIco.SetActive(false);
          m_btnIco2.SetActive(true);
          m_LiBaoTime.setShowType(1);
          m_bgTex.mainTexture = m_bgImage[1];
        }
			}

      m_ZPTextureObj.SetActive(false);
			break;
    case 4:
      if (JFPlayerData.Instance.getLockInfo(5) == 1)
      {
        m_button.gameObject.SetActive(false);
        m_hasBuy.SetActive(true);
        m_info.mainTexture = GoodsList.getInstance.m_libaoImage[3];
        m_ZPTextureObj.SetActive(false);
        m_bgTex.gameObject.SetActive(true);
        m_bgTex.mainTexture = m_bgImage[0];

      }
      else
      {
        m_hasBuy.SetActive(false);
        m_info.mainTexture = GoodsList.getInstance.m_libaoImage[3];
        m_button.gameObject.SetActive(true);
        m_ZPTextureObj.SetActive(false);
        m_bgTex.gameObject.SetActive(true);
         m_btnIco.SetActive(true);
         m_btnIco2.SetActive(false);
         m_bgTex.mainTexture = m_bgImage[0];
      }
      break;
		}
		
    Debug.Log("LibaoManager --- m_id = " + m_id);
		// Analytics events are sent only for ids 4, 7 and 8.
		switch (m_id) 
		{
		case 4:
			UmengManager.Event ("erzhan_6");
			break;
		case 7:
			UmengManager.Event ("erzhan_9");
			break;
		case 8:
			UmengManager.Event ("erzhan_7");
			break;
		default:
			break;
		}
	}

	//隐藏框体内所有物件
	public void hideButton()
	{
		// m_info stays disabled until Update re-enables it next frame.
		for (int i =0; i<m_item.Length; i++)
		{
			m_item[i].gameObject.SetActive(false);
		}

		m_isOldImageVec = true;
		m_info.enabled = false;

    m_RYMoneyObj.SetActive(false);
	}

	public void clickInit()
	{
		if ( JFPlayerData.Instance.getLockInfo(5) == 0 )
		{
			showLiBao(4);
		}
		else
		{
			showLiBao(4);
		}
	}
	
	public void newUser()
	{
	}
	
	public void shalu()
	{
		showLiBao(2);
	}
	
	public void jusha()
	{
		showLiBao(3);
	}
	
	public void shaluda()
	{
    showLiBao(4);
	}
	
	public void jushada()
	{
	}
	
	public void shangyin()
	{
	}

	/// <summary>
	/// Pop-up variant of showLiBao; id must be at least 1 and within the image arrays because id-1
	/// indexes them.
	/// </summary>
	public void AlertLiBao(int id)
	{
    m_id = id;

    m_isAlert = true;
    hideButton();

    m_info.mainTexture = GoodsList.getInstance.m_libaoImage[id - 1];

    m_hasBuy.SetActive(false);
    m_button.gameObject.SetActive(true);
    m_bgTex.gameObject.SetActive(false);
    m_btnIco.SetActive(true);
    m_btnIco2.SetActive(false);

    m_ZPTextureObj.SetActive(false);

    m_BtnObjs[0].SetActive(true);
    m_BtnObjs[1].SetActive(false);
    m_CloseObj[0].SetActive(true);
    m_CloseObj[1].SetActive(false);

    m_CoinLabel.gameObject.SetActive(false);

    // With the alert flag on, ids A6 to A11 switch to the alternate image set and the second
    // button and close pair.
    if (Global.AlertControl)
    { 
      if (id == (int)eBuyLibao.A6 || id == (int)eBuyLibao.A7 || id == (int)eBuyLibao.A8 || id == (int)eBuyLibao.A9 || id == (int)eBuyLibao.A10 || id == (int)eBuyLibao.A11)
      {
         m_info.mainTexture = GoodsList.getInstance.m_libaoTELVATOImage[id - 1];

        m_BtnObjs[0].SetActive(false);
        m_BtnObjs[1].SetActive(true);
        m_CloseObj[0].SetActive(false);
        m_CloseObj[1].SetActive(true);
        m_ZPTextureObj.SetActive(false);

        // The coin amount shown is value plus bonus of the same entry buyGoods charges for A10,
        // e.g. 100 + 20 shows "120".
        if (id == (int)eBuyLibao.A10)
        {
          m_CoinLabel.gameObject.SetActive(true);

          int nId = 0;
          if (Global.bJIDIpayControl)
          {
            nId = 1;
          }
          else
          {
            nId = 2;
          }
          Iap data = TSingleton<IapManage>.Instance.m_iapCoin[nId];
          m_CoinLabel.text = (data.gatValueData() + data.getAddData()).ToString();
        }
        else
        {
          m_CoinLabel.gameObject.SetActive(false);
        }
      }
    }

    // Applied last so it overrides every close button choice above.
    if (Global.bCloseBtnCntrol)
    {
      m_CloseObj[0].SetActive(false);
      m_CloseObj[1].SetActive(false);
    }
    JFPlayerData.Instance.m_showLibao = false;
	}

	public void buyGoods()
	{
    Debug.Log("Buy goods===" + m_id);
    float rmb;

    // Ids A5, A7 to A11 have their own price source; all others read pack data at m_id-1.
    if (m_id == (int)eBuyLibao.A8)
    {
      rmb = TSingleton<GoodsManage>.Instance.m_goods[0].getItem2Money();
      rmb = 30f;
    }
    else if (m_id == (int)eBuyLibao.A7)
    {
      rmb = TSingleton<LiBaoDataManage>.Instance.m_liBaoData[4].getRMB();
    }
    else if (m_id == (int)eBuyLibao.A9)
    {
      rmb = 0.1f;
    }
    else if (m_id == (int)eBuyLibao.A10)
    {
      int id = 0;

      if (Global.bJIDIpayControl)
      {
        id = 1;
      }
      else
      {
        id = 2;
      }

      Iap data = TSingleton<IapManage>.Instance.m_iapCoin[id];

      rmb = data.getRMB();
    }
    else if (m_id == (int)eBuyLibao.A11)
    {
      rmb = 29f;
    }
    else if (m_id == (int)eBuyLibao.A5)
    {
      rmb = 29f;
    }
    else
    {
      rmb = TSingleton<LiBaoDataManage>.Instance.m_liBaoData[m_id - 1].getRMB();
    }

		string desName = null;

    int nShopPointIndex = 0;
		
		// An unlisted id leaves the shop point at 0 and desName null.
		switch (m_id)
		{
		case 1:
      nShopPointIndex = (int)eShopPoint.A13;
			desName = "初级礼包";
			break;
		case 2:
      nShopPointIndex = (int)eShopPoint.A14;
			desName = "杀戮礼包";
			break;
		case 3:
			nShopPointIndex = (int)eShopPoint.A21;
			desName = "狙神礼包";
			break;
		case 4:
			nShopPointIndex = (int)eShopPoint.A22;
			desName = "至尊礼包";
      break;
    case 5:
      nShopPointIndex = (int)eShopPoint.A23;
      desName = "狙神大礼包";
      break;
		case 6:
			nShopPointIndex = (int)eShopPoint.A25;
			desName = "赏银大礼包";
      break;
    case 7:
      nShopPointIndex = (int)eShopPoint.A28;
      desName = "限时大礼包";
      break;
    case 8:
      nShopPointIndex = (int)eShopPoint.A15;
      desName = "荣誉大礼包";
      break;
    case 9:
      nShopPointIndex = (int)eShopPoint.A29;
      desName = "0.1元超值货币礼包";
      break;
    case 10:
      if (Global.bJIDIpayControl)
      {
        nShopPointIndex = (int)eShopPoint.A02;
      }
      else
      {
        nShopPointIndex = (int)eShopPoint.A03;
      }
      desName = "金条大礼包";
      break;
    case 11:
      nShopPointIndex = (int)eShopPoint.A26;
      desName = "月卡";
      break;
		default:
			break;
		}

    // The order id is stored first so getLibaoSucCallBack reports the same id, and the callback is
    // set before any payment starts.
    JFPlayerData.Instance.m_orderId = JFPlayerData.Instance.getOrderId();
    TDGAVirtualCurrency.OnChargeRequest(JFPlayerData.Instance.m_orderId, "礼包" + m_id, rmb, "CNY", 1.0D, "sdk");
    JFPlayerData.Instance.m_rmbCallBack = getLibaoSucCallBack;

    // On the ZIYING channel only the whole prices 10, 20, 30, 50 and 100 go through UIS_PayItem;
    // every other case uses RMBBuyGoods.
    if ( Global.CHANNEL.Equals("ZIYING"))
    {
      if (rmb == 10f || rmb == 20f || rmb == 30f || rmb == 50f || rmb == 100f)
      {
        UISwitchInputControl.getInstance.UIS_PayItem(nShopPointIndex, rmb);
      }
      else
      {
        JFPlayerData.Instance.RMBBuyGoods(nShopPointIndex,
          "0", null, null, rmb, desName);
      }
    }
    else
    {
      JFPlayerData.Instance.RMBBuyGoods(nShopPointIndex,
     "0", null, null, rmb, desName);
    }
	}

  public void getLibaoSucCallBack()
  {
    TDGAVirtualCurrency.OnChargeSuccess(JFPlayerData.Instance.m_orderId);
    m_parents.SetActive(false);
  }

	public void exitShow()
	{
    AdsManager.RemoveBannerAds();

    if (UISwitchInputControl.getInstance != null)
    {
      UISwitchInputControl.getInstance.UICallBack();
    }
		
		m_parents.SetActive(false);

		if(m_isAlert)
		{
			// Item 0 and item 2 stay hidden after an alert; the rest come back.
			for (int i =1; i<m_item.Length; i++)
			{
				if (i == 2)
				{
					continue;
				}
        m_item[i].gameObject.SetActive(true);
			}
			m_isAlert = false;
		}

		if (m_isOldImageBackVec)
		{
			m_isOldImageBackVec = false;
			m_info.transform.localPosition = m_oldImageVec;
		}
		
		// Called last, after the panel and its state are reset.
		if(UISwitchInputControl.getInstance != null)
		{
			UISwitchInputControl.getInstance.ShowLibaoSecond();
		}
	}

	/// <summary>
	/// nNum outside 0 to 5 throws. The current pack maps to a slot as id-1, shifted down once more
	/// above 2: id 2 gives 1, ids 3 and 4 both give 2, id 5 gives 3; the button changes only when
	/// visible and that slot matches.
	/// </summary>
	public void setLibaoBuyStatus(int nNum, bool bStatus)
	{
		if (bStatus)
		{
			libaoBuyStatus[nNum] = 1;
		}
		else
		{
			libaoBuyStatus[nNum] = 0;
		}
		int getLibaoId = m_id - 1;

		if (getLibaoId > 2 )
		{
			getLibaoId--;
		}
		
		if (m_button.gameObject.activeSelf)
		{
			if (getLibaoId == nNum)
			{
				if (libaoBuyStatus[nNum] == 0)
				{
					m_button.isEnabled = false;
				}
				else
				{
					m_button.isEnabled = true;
				}
			}
		}
		
	}
}
