/*
 * Unlock offer panel. buy registers buyCallBack and requests paid item 19 at 888. On success the
 * gun panel's buyOrUpdate(1, 0) runs, then close hides the panel and calls m_endCallBack.
 * m_changInfo is set in Start, so the callback relies on Start having run.
 */
using UnityEngine;

public class UnlockTask : MonoBehaviour
{
    public delegate void endFunction();
    public endFunction m_endCallBack;

    private ChangeGunInfo m_changInfo;

    void Start()
    {
        m_changInfo = UISwitchInputControl.getInstance.m_GunChangePanelObj.GetComponent<ChangeGunInfo>();
    }

    public void close()
    {
        gameObject.SetActive(false);
        if (m_endCallBack != null)
        {
            m_endCallBack();
        }
    }

    public void buy()
    {
        // The callback is registered before the request so it is in place when the purchase
        // completes.
        JFPlayerData.Instance.m_rmbCallBack = new JFPlayerData.RMBCallBack(buyCallBack);
        JFPlayerData.Instance.RMBBuyGoods(19, null, null, null, 888f, null);
    }

    public void buyCallBack()
    {
        m_changInfo.buyOrUpdate(1, 0);
        close();
    }
}
