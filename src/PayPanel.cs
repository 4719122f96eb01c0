/*
 * Payment panel. setPayPanelInfo stores the item ID and shows the amount. The four select handlers
 * set a method index from 0 to 3 and move a highlight under the matching m_SelectAll entry.
 * Pay_Item passes the ID, method, user name and password to JFPlayerData, with PayCallBack
 * registered to clear the fields and hide the panel.
 */
using UnityEngine;

public class PayPanel : MonoBehaviour {


    public Transform m_AnimaTransform;
    public GameObject m_Type1;
    public GameObject m_Type2;

    public Transform[] m_SelectAll;

    public UILabel m_UserWrite;
    public UILabel m_PWDWrite;
    public UILabel m_PayWrite;

    private int m_nSelectID = 1;
    private int m_nPayID = -1;

	// Use this for initialization
	void Start () 
    {
        Alipay_Item();
        
	}

    private Vector3 PosVec = Vector3.zero;


    public void setPayPanelInfo(int nID, float nNum)
    {
        // Format "f0" shows no decimals, followed by a currency suffix.
        m_PayWrite.text = nNum.ToString("f0") + "元";
        m_nPayID = nID;
    }

    public void Alipay_Item()
    {
        m_nSelectID = 0;
        ResetPos();
        
    }
    
    public void Mobile_Item()
    {
        m_nSelectID = 1;
        ResetPos();
    }

    public void Unicom_Item()
    {
        m_nSelectID = 2;
        ResetPos();
    }

    public void Telecommunications_Item()
    {
        m_nSelectID = 3;
        ResetPos();
    }

    private void ResetPos()
    {
        // The highlight's original y is captured once and reused; a true y of 0 would be re-read
        // on every call.
        if( PosVec.y == 0 ){
            PosVec.y = m_AnimaTransform.localPosition.y;
        }

        m_AnimaTransform.parent = m_SelectAll[m_nSelectID];
        m_AnimaTransform.localPosition = PosVec;

        // Only index 0 skips the credential check in Pay_Item, and it gets the m_Type1 view.
        if (m_nSelectID == 0)
        {
            m_Type1.SetActive(true);
            m_Type2.SetActive(false);
        }
        else
        {
            m_Type1.SetActive(false);
            m_Type2.SetActive(true);
        }

      
    }

    public void Pay_Item()
    {
        string username = m_UserWrite.text;
        string userpassword = m_PWDWrite.text;

        // Methods 1 to 3 need a non-empty user name and password. Method 0 sends whatever the
        // labels hold.
        if (m_nSelectID > 0)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(userpassword))
            {
                UISwitchInputControl.getInstance.ShowMessage(1, "账号或密码错误，请重新输入！", 0);
                return;
            }
        }
        
        
        // The callback is set before the request, so a response can clear and close this panel.
        JFPlayerData.Instance.m_payCallBack = new JFPlayerData.PayCallBack(PayCallBack);
        JFPlayerData.Instance.getPurcharseId(m_nPayID, m_nSelectID.ToString(), username, userpassword);

    }

    public void Close_Item()
    {
        gameObject.SetActive(false);
    }

    public void PayCallBack()
    {
        m_UserWrite.text = string.Empty;
        m_PWDWrite.text = string.Empty;
        Close_Item();
    }


    
}
