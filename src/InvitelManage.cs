/*
 * Runs the invite screen. It shows the player's invite code, accepts another player's code, and
 * lists reward tiers unlocked by the number of people invited. The button handlers start a request
 * through player data and show a loading indicator. The matching callback receives a status
 * string, reports the outcome and closes the indicator. Reward ids passed between methods are 1 to
 * 4, while the rows and the data table are 0-based.
 */
using UnityEngine;

public class InvitelManage : MonoBehaviour {

    /// <summary>
    /// GetBtns, GetWrites and GetWriteLabels are parallel per-tier arrays, and the invite data
    /// table needs at least as many entries.
    /// </summary>
    public GameObject[] GetBtns;
    public GameObject[] GetWrites;

    public UILabel[] GetWriteLabels;
	public UILabel m_InvitelCodeLabel;
	public UILabel m_InvitelInputLabel;
	public GameObject m_InvitelInputBtnObj;


    /// <summary>
    /// Found lazily; unlike GoodsList, no instance is created when none exists, so getInstance can
    /// return null.
    /// </summary>
    private static InvitelManage _instance;
    public static InvitelManage getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(InvitelManage)) as InvitelManage;
                if (_instance == null)
                {
                    Debug.LogError("There needs to be one active InvitelManage script on a GameObject in your scene.");
                }
            }
            return _instance;
        }
    }


	// Use this for initialization
	void Start () {
        
        InvitelDataInit();
		string strInviteCode = JFPlayerData.Instance.getInviteCode();
		// A missing code, or the value 0, is shown as a placeholder prompt instead.
		if (string.IsNullOrEmpty(strInviteCode) || strInviteCode.Equals("0"))
		{
			strInviteCode = "联网获取";
		}
        m_InvitelCodeLabel.text = "我的邀请码：[00ff00]" + strInviteCode + "[-]";
		// When bInputedInviteCode returns false, the input is replaced with the claimed text and
		// its button is hidden.
		if (!JFPlayerData.Instance.bInputedInviteCode())
		{
            m_InvitelInputLabel.text = "已领取金条10";
			m_InvitelInputBtnObj.SetActive(false);
		}

	}

    void InvitelDataInit()
    {
        // The invite count arrives as a string, and int.Parse throws if it is not a plain integer.
        int nCureInvitelNum = int.Parse(JFPlayerData.Instance.getInvitenum());
        for (int i = 0; i < GetBtns.Length; i++)
        {
            // A false result is the case the claim path reports as already claimed, so the button,
            // hint and label are all hidden.
            if (!JFPlayerData.Instance.bInviteAward(i + 1))
            {
                GetBtns[i].SetActive(false);
                GetWrites[i].SetActive(false);
                GetWriteLabels[i].gameObject.SetActive(false);
            }
            else
            {
                // If the threshold is met, the claim button shows; otherwise the hint shows the
                // shortfall, so a threshold of 5 with 3 invites reads 2 short.
                if (TSingleton<InvitelDataManage>.Instance.m_InvitelData[i].getGetNum() <= nCureInvitelNum)
                {
                    GetBtns[i].SetActive(true);
                    GetWrites[i].SetActive(false);
                    GetWriteLabels[i].gameObject.SetActive(false);
                }
                else
                {
                    GetBtns[i].SetActive(false);
                    GetWrites[i].SetActive(true);
                    GetWriteLabels[i].gameObject.SetActive(true);
                    GetWriteLabels[i].text = "仅差" + (TSingleton<InvitelDataManage>.Instance.m_InvitelData[i].getGetNum() - nCureInvitelNum) + "人";
                }
            }
        }
    }
    public void CloseItem()
    {
        gameObject.SetActive(false);
    }
	public void InvitelInputItem()
	{
		// The entered code is whatever this label currently displays.
		string strInputCode = m_InvitelInputLabel.text;
		if (string.IsNullOrEmpty(strInputCode))
		{
			UISwitchInputControl.getInstance.ShowMessage(1, "激活失败，邀请码输入不能为空！", 0);
			return;
		}
		// A false return means no request was started, so no loading indicator appears; after a
		// true return InvitelInputCallBack closes it.
		bool bFlag = JFPlayerData.Instance.InputInviteCode(strInputCode);
		if (!bFlag)
		{
			UISwitchInputControl.getInstance.ShowMessage(1, "激活失败，您已激活过邀请码！", 0);
			return;
		}
		UISwitchInputControl.getInstance.showLoading();
	}

	public void InvitelInputCallBack(bool bFinished, string strType)
	{
		if (bFinished)
		{
			// Status -1 means already activated, -2 means a wrong code, and 1 means success, which
			// grants 10 of reward index 5. Other statuses show no message but still close the
			// loading indicator.
			if (strType.Equals("-1"))
			{
				UISwitchInputControl.getInstance.ShowMessage(1, "激活失败,您已激活过邀请码！", 0);
			}
			else if (strType.Equals("-2"))
			{
				UISwitchInputControl.getInstance.ShowMessage(1, "激活失败,您的邀请码输入错误！", 0);
			}
			else if (strType.Equals("1"))
			{
				UISwitchInputControl.getInstance.showGetGoods(new int[] { 5 }, new int[] { 10 }, 0);
				m_InvitelInputLabel.text = "已领取金条10";
				m_InvitelInputBtnObj.SetActive(false);
			}
		}
		else
		{
			UISwitchInputControl.getInstance.ShowMessage(1, "网络不给力呀！", 0);
		}
		UISwitchInputControl.getInstance.closeLoading();
		
	}
    public void InvitelGetBtn(string strGetId)
    {
        // The id comes from the clicked object's name, so a non-numeric name throws before the
        // range check.
        int nGetId=int.Parse(strGetId);
        int nCureInvitelNum = int.Parse(JFPlayerData.Instance.getInvitenum());
        
        if (nGetId < 1 || nGetId > 4)
        {
            UISwitchInputControl.getInstance.ShowMessage(1, "操作失败！", 0);
            return;
        }
		// The local claimed flag is checked before the threshold, so a claimed tier never reports
		// a shortfall.
		if (!JFPlayerData.Instance.bInviteAward(nGetId))
		{
			UISwitchInputControl.getInstance.ShowMessage(1, "操作失败，已领取！", 0);
			return;
		}
        if (TSingleton<InvitelDataManage>.Instance.m_InvitelData[nGetId - 1].getGetNum() <= nCureInvitelNum)
        {
			// getInviteAward can still refuse, and then no loading indicator is shown.
			bool bFlag=JFPlayerData.Instance.getInviteAward(nGetId);
			if (!bFlag)
			{
				UISwitchInputControl.getInstance.ShowMessage(1, "操作失败，已领取！", 0);
				return;
			}
			UISwitchInputControl.getInstance.showLoading();
        }
        else
        {
			// Reports how many more invites are needed; a threshold of 10 with 7 invites asks for
			// 3 more.
			UISwitchInputControl.getInstance.ShowMessage(1, "再邀请" + (TSingleton<InvitelDataManage>.Instance.m_InvitelData[nGetId - 1].getGetNum() - nCureInvitelNum) + "人即可领取！", 0);
			return;
        }
    }

	public void InvitelGetBtnCallBack(bool bFinished, string strType,int nGetID)
	{
		if (bFinished)
		{
			if (strType.Equals("-1"))
			{
				UISwitchInputControl.getInstance.ShowMessage(1, "领取失败,您已领取！", 0);
			}
			else if (strType.Equals("0"))
			{
				UISwitchInputControl.getInstance.ShowMessage(1, "领取失败！", 0);
			}
			else if (strType.Equals("1"))
			{
                // The id is checked again here, and this early return closes the loading indicator
                // itself because it skips the shared close below.
                if (nGetID < 1 || nGetID > 4)
                {
                    UISwitchInputControl.getInstance.ShowMessage(1, "操作失败！", 0);
                    UISwitchInputControl.getInstance.closeLoading();
                    return;
                }
                InvitelData _data = TSingleton<InvitelDataManage>.Instance.m_InvitelData[nGetID - 1];
                // The first pass counts the non-zero rewards so both arrays are sized exactly. The
                // second pass fills them in the same order: money 6, coin 5, bomb 0, bullet 1,
                // time 2, target 3, energy 7.
                int nGoodCun=0;
                if (_data.getMoney() > 0)
                {
                    nGoodCun++;
                }
                if (_data.getCoin() > 0)
                {
                    nGoodCun++;
                }
                if (_data.getBomb() > 0)
                {
                    nGoodCun++;
                }
                if (_data.getBullt() > 0)
                {
                    nGoodCun++;
                }
                if (_data.getTime() > 0)
                {
                    nGoodCun++;
                }
                if (_data.getTarget() > 0)
                {
                    nGoodCun++;
                }
                if (_data.getEnergy() > 0)
                {
                    nGoodCun++;
                }
                int[] _goodsID=new int[nGoodCun];
                int[] _goodsNum=new int[nGoodCun];
                int nNowIndex=0;
                if (_data.getMoney() > 0)
                {
                    _goodsID[nNowIndex]=6;
                    _goodsNum[nNowIndex++] = _data.getMoney();
                }
                if (_data.getCoin() > 0)
                {
                    _goodsID[nNowIndex] = 5;
                    _goodsNum[nNowIndex++] = _data.getCoin();
                }
                if (_data.getBomb() > 0)
                {
                    _goodsID[nNowIndex] = 0;
                    _goodsNum[nNowIndex++] = _data.getBomb();
                }
                if (_data.getBullt() > 0)
                {
                    _goodsID[nNowIndex] = 1;
                    _goodsNum[nNowIndex++] = _data.getBullt();
                }
                if (_data.getTime() > 0)
                {
                    _goodsID[nNowIndex] = 2;
                    _goodsNum[nNowIndex++] = _data.getTime();
                }
                if (_data.getTarget() > 0)
                {
                    _goodsID[nNowIndex] = 3;
                    _goodsNum[nNowIndex++] = _data.getTarget();
                }
                if (_data.getEnergy() > 0)
                {
                    _goodsID[nNowIndex] = 7;
                    _goodsNum[nNowIndex++] = _data.getEnergy();
                }
                UISwitchInputControl.getInstance.showGetGoods(_goodsID, _goodsNum, 0);
                
				// A tier that also gives a gun opens the gun preview after the reward panel,
				// passing the tier's 1-based gun type and id.
				if(_data.getGiveGun()){
					UISwitchInputControl.getInstance.showGetGoodsGun(_data.getGunType(), _data.getGunId());
				}
                // Hides the tier's row so it cannot be claimed again from this screen.
                GetBtns[nGetID-1].SetActive(false);
                GetWrites[nGetID-1].SetActive(false);
                GetWriteLabels[nGetID-1].gameObject.SetActive(false);

			}
		}
		else
		{
			UISwitchInputControl.getInstance.ShowMessage(1, "网络不给力呀！", 0);
		}
		UISwitchInputControl.getInstance.closeLoading();
	}

	public void CopyItem()
	{
		string strInviteCode =JFPlayerData.Instance.getInviteCode();
		// Here only the value 0 is replaced with the placeholder.
		if (strInviteCode.Equals("0"))
		{
			strInviteCode = "联网获取";
		}
		// Calls copyToAndroid on the current activity of the Android Unity player; the success
		// message follows without checking a result.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.Call("copyToAndroid",strInviteCode);
		UISwitchInputControl.getInstance.ShowMessage(1, "复制成功！", 0);
	}
    public void ShareItem()
    {
    }

}
