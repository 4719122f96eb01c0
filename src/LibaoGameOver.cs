/*
 * Shows and sells one coin pack from m_iapCoin: index 1 when Global.bJIDIpayControl is set,
 * otherwise 2. The label shows base plus bonus coins. buy_Item starts the purchase and reports a
 * charge request, and quit_Item passes the quit to the input controller.
 */
using UnityEngine;

public class LibaoGameOver : MonoBehaviour
{
    public UILabel m_Label;

    private int m_Id;

    void Start()
    {
        if (Global.bJIDIpayControl)
        {
            m_Id = 1;
        }
        else
        {
            m_Id = 2;
        }

        Iap iap = TSingleton<IapManage>.Instance.m_iapCoin[m_Id];

        m_Label.text = (iap.gatValueData() + iap.getAddData()).ToString();
    }

    public void buy_Item()
    {
        Iap iap = TSingleton<IapManage>.Instance.m_iapCoin[m_Id];
        int price = iap.getRMB();
        // The same total goes into the purchase description and the analytics charge report.
        int num = iap.gatValueData() + iap.getAddData();
        JFPlayerData.Instance.RMBBuyGoods(m_Id, "0", null, null, price, num + "金币");
        // Uses the order id held by JFPlayerData after RMBBuyGoods.
        TDGAVirtualCurrency.OnChargeRequest(JFPlayerData.Instance.m_orderId, "金币" + num, price, "CNY", num, "sdk");
    }

    public void quit_Item()
    {
        UIInputControl.getInstance.quit_1_Item();
    }
}
