/*
 * Drives a purchase pop-up for in-game items and gift bundles. setAlert or setAlertXianshi picks
 * the bundle type and picture and decides whether close controls are shown. buyOne or buyAll then
 * registers closeAlert as the payment callback, starts the payment through JFPlayerData, stores
 * the order id and reports the charge request. closeAlert reports charge success only if a
 * purchase was started, then hides the pop-up and asks UISwitchInputControl for the next gift
 * screen.
 */
using UnityEngine;

public class BuyItemManage : MonoBehaviour {
    public Texture[] m_goods;
    public UITexture m_item_1_1;
    public UILabel m_item_name;
    public UILabel m_item_des;
    public UITexture m_item_2_1;
    public UILabel m_item_num;
    public UILabel m_item_money;
    public UITexture[] m_items;
    public UILabel m_items_money;

    private int m_goodsId;

    public GameObject[] m_CloseObj;
    public GameObject[] m_BtnObjs;
    public UITexture m_info;

    /// <summary>
    /// Bundle type chosen by the setAlert methods: 1 for setAlert, 2 for setAlertXianshi. buyAll
    /// reads it to pick the bundle.
    /// </summary>
    private int LIBaotype;

    /// <summary>
    /// Set by buyOne and buyAll after a payment request and cleared by closeAlert, so a charge
    /// success is reported at most once per purchase.
    /// </summary>
    private bool m_isbuy = false;

    public void setInfo(int goodsId) {
    
        // Pauses the game while the pop-up is open.
        GameControl.getInstance.GameStatus = GameControl.enGameStatus.pause;

        this.m_info.mainTexture = GoodsList.getInstance.m_libaoImage[7];
    
    
    }

    //设置窗口
    public void setAlert() {

        // Leaves LIBaotype at 1, so buyAll later buys the item-14 bundle.
        LIBaotype = 1;
        this.m_info.mainTexture = GoodsList.getInstance.m_libaoTELVATOImage[7];
        m_BtnObjs[0].SetActive(false);
        m_BtnObjs[1].SetActive(true);
        m_CloseObj[0].SetActive(false);
        // When Global.bCloseBtnCntrol is true, both close objects stay hidden and the player can
        // only leave through the buy button. Otherwise both are shown.
        if (Global.bCloseBtnCntrol) {
            m_CloseObj[1].SetActive(false);
            m_CloseObj[0].SetActive(false);
        } else {
            m_CloseObj[1].SetActive(true);
            m_CloseObj[0].SetActive(true);
        }
        
    }

    //设置窗口
    public void setAlertXianshi() {

        // LIBaotype 2 makes buyAll buy the item-27 bundle at 20 instead of item 14 at 30.
        LIBaotype = 2;
        this.m_info.mainTexture = GoodsList.getInstance.m_libaoTELVATOImage[6];
        m_BtnObjs[0].SetActive(false);
        m_BtnObjs[1].SetActive(true);
        m_CloseObj[0].SetActive(false);
        if (Global.bCloseBtnCntrol) {
            m_CloseObj[1].SetActive(false);
            m_CloseObj[0].SetActive(false);
        } else {
            m_CloseObj[1].SetActive(true);
            m_CloseObj[0].SetActive(true);
        }

    }

	//购买1
    public void buyOne() {
        int itemId = -1;
        string name = null;
        // Maps the goods slot to a shop item id and display name. For example, slot 2 becomes item
        // 15.
        switch(m_goodsId){
        case 0:
            itemId = 18;
                name = "火炮支援";
            break;
        case 1:
            itemId = 16;
                name = "穿甲弹";
            break;
        case 2:
            itemId = 15;
                name = "时间凝聚";
            break;
        case 3:
            itemId = 17;
                name = "敌人标记";
            break;
        }

        // A slot outside 0 to 3 leaves itemId at -1, so nothing is bought and no callback or
        // tracking happens.
        if (itemId == -1) {
            return;
        }

        // Registered before the payment starts, so the payment layer can close this pop-up when it
        // finishes.
        JFPlayerData.Instance.m_rmbCallBack = closeAlert;
        
        
        // The price for a single item comes from the GoodsManage entry for the same slot.
        int gmv = TSingleton<GoodsManage>.Instance.m_goods[m_goodsId].getItem1Money();
        if ("SANWANG".Equals("ZIYING")) {
            if (gmv == 10 || gmv == 20 || gmv == 30 || gmv == 50 || gmv == 100) {
                UIInputControl.getInstance.UIS_PayItem(itemId, gmv);
            } else {
                JFPlayerData.Instance.RMBBuyGoods(itemId, "0", null, null, 
                                                  gmv, name);
            }
        } else {
            JFPlayerData.Instance.RMBBuyGoods(itemId, "0", null, null, 
                                              gmv, name);
        }
        // The order id is stored on JFPlayerData so closeAlert can report success against the same
        // order.
        JFPlayerData.Instance.m_orderId = JFPlayerData.Instance.getOrderId();
        TDGAVirtualCurrency.OnChargeRequest(
            JFPlayerData.Instance.m_orderId, 
            "道具" + m_goodsId, gmv,
            "CNY", 
            1.0, 
            "sdk");

        // Marks that a charge request was sent, so the next closeAlert reports success.
        m_isbuy = true;
    }

	//购买2
    public void buyAll() {
        Debug.Log("buy all+++++++++++++");
        int gmv = TSingleton<GoodsManage>.Instance.m_goods[m_goodsId].getItem2Money();
        JFPlayerData.Instance.m_rmbCallBack = closeAlert;
        Debug.Log("m_goodsId:"+m_goodsId+",nNum:"+gmv);
        if ("SANWANG".Equals("ZIYING") && (gmv == 10 || gmv == 20 || gmv == 30 || gmv == 50 || gmv == 100)) {
            UIInputControl.getInstance.UIS_PayItem(14, gmv);      
        } else {

            Debug.Log("Buy all=======");

            // The bundle is chosen by LIBaotype. Type 2 buys item 27 for 20, and any other value
            // buys item 14 for 30.
            if (LIBaotype == 2) {

                JFPlayerData.Instance.RMBBuyGoods(27, "0", null, null, 20f, "限时大礼包");
            
            } else {
                Debug.Log("BUy all---------------");
                
                JFPlayerData.Instance.RMBBuyGoods(14, "0", null, null, 30f, "荣誉大礼包");

            }


        }
        JFPlayerData.Instance.m_orderId = JFPlayerData.Instance.getOrderId();
        TDGAVirtualCurrency.OnChargeRequest(
            JFPlayerData.Instance.m_orderId, 
            "荣誉大礼包" + m_goodsId, gmv,
            "CNY", 
            1.0, 
            "sdk");

        m_isbuy = true;
    }

    //返回
    public void closeAlert() {
        AdsManager.RemoveBannerAds();

        // Success is reported only when buyOne or buyAll ran since the last close. Closing without
        // buying sends nothing.
        if (m_isbuy) {
            TDGAVirtualCurrency.OnChargeSuccess (JFPlayerData.Instance.m_orderId);
        }

        m_isbuy = false;

        this.gameObject.SetActive(false);
        AdsManager.RemoveBannerAds();
        // After hiding the pop-up, control passes to the next gift screen.
        UISwitchInputControl.getInstance.ShowLibaoSecond();
    }
}
