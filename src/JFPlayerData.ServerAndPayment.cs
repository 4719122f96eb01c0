/*
 * Runs the player's real-money purchase flow and the player's exchanges with the game server, as
 * part of the player-data class. RMBBuyGoods picks a route from Global.money: an immediate grant,
 * a direct call into the Android activity through AndroidBuy with a channel-specific code string,
 * or a server order request through getPurcharseId. The server's answer arrives in
 * PurcharseIdFinished, and native results arrive in AlipayCallBack or XiaoMiCallBack. These steps
 * share the _nPayID, _strPayID and card fields and the one-shot m_payCallBack, which runs once a
 * purchase is handed to addPayPurcharse and is dropped on every failure. The other methods pair
 * requests sent through NetWorkManage with setters and Finished handlers that merge identity
 * fields, awards, invite rewards and rankings into local state, saving at most once per batch
 * through SaveDataThread.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class JFPlayerData
{
    /// <summary>
    /// 购买章节
    /// </summary>
    /// <param name="id"></param>

    public void RMBBuyGoods(int id, string nCardType = null, string strCardCode = null, string strCardPwd = null, float nMoney = 888, string strCode = null)
    {
        Debug.Log("-------BuyID:" + id);
        Debug.Log("Money==" + nMoney);


        // When id is 27 and lock slot 8 reads 1, no purchase is started at all. The buy-info
        // screen is shown instead, and neither the analytics nor the order record below are
        // touched.
        if (id == 27 && Instance.getLockInfo(8) == 1)
        {
            UISwitchInputControl.getInstance.ShowBuyinfo();
            return;
        }

        string sceneName = Application.loadedLevelName;
        Debug.Log("Scene name ===" + sceneName);
        // The purchase-in-progress flag is raised before any route is chosen. Only the free-grant
        // branch below lowers it again within this method.
        m_RMBBuying = true;
        Dictionary<String, System.Object> dic = new Dictionary<String, System.Object>();
        // The analytics key and label use a 1-based number, so id 0 is logged as "openGoods_1".
        dic.Add("openGoods_" + (id + 1), "购买" + (id + 1));
        TalkingDataGA.OnEvent("RMBBuy", dic);
        buyingID = id;
        string strOrderId = GetOrderId();
        // The last order is kept in PlayerPrefs as "orderId,goodsId", for example "<18-digit
        // timestamp>,5". The timestamp comes from GetOrderId.
        PlayerPrefs.SetString("LastOrder", strOrderId + "," + buyingID);
        // With free buying enabled, the goods are granted at once with an empty code and the
        // method returns. This skips every payment channel and the analytics switch at the end.
        if (Global.FreeBuy)
        {
            buySuccess(id, string.Empty);
            m_RMBBuying = false;
            return;
        }
        else if (Global.money.Equals("360"))
        {
            // Some channels expect the price in hundredths, so nMoney 6 becomes the string "600".
            // The default of 888 becomes "88800".
            AndroidBuy(id, (nMoney * 100).ToString(), 1);
        }
        else if (Global.money.Equals("OPPO"))
        {
            // The code string is the caller's strCode, an underscore, and the amount in
            // hundredths, for example "abc_600".
            AndroidBuy(id, strCode + "_" + (nMoney * 100).ToString(), 1);
        }
        else if (Global.money.Equals("4399"))
        {
            // This channel takes the plain amount instead, so 6 is sent as "abc_6".
            AndroidBuy(id, strCode + "_" + nMoney.ToString(), 1);
        }
        else if (Global.money.Equals("UC"))
        {
            // The code here is a fixed literal, and the price is not passed to the native side at
            // all.
            AndroidBuy(id, "UC", 1);
        }
        else if (Global.money.Equals("QQ"))
        {
            AndroidBuy(id, "hehe", 1);
        }
        else if (Global.money.Equals("VIVO"))
        {
            AndroidBuy(id, nMoney.ToString(), 1);
        }
        else if (Global.money.Equals("BAIDU"))
        {
            // m_IapName is indexed directly by id, so id must be a valid index into that table for
            // this channel and the ones below that use it.
            AndroidBuy(id, strCode + "_" + TSingleton<BuyCodeManage>.Instance.m_IapName[id].getBaiDu(), 1);
        }
        else if (Global.money.Equals("JINLI"))
        {
            // A fixed amount string is sent whatever nMoney holds.
            AndroidBuy(id, strCode + "_0.01_2", 1);
        }
        else if (Global.money.Equals("LIANXIANG"))
        {
            // Four parts are joined by underscores: strCode, the user id, the amount in default
            // float format (6 becomes "6"), and the table entry for id.
            AndroidBuy(id, strCode + "_" + getUserID() + "_" + nMoney + "_" + TSingleton<BuyCodeManage>.Instance.m_IapName[id].getLX(), 1);
        }
        else if (Global.money.Equals("KUPAI"))
        {
            AndroidBuy(id, TSingleton<BuyCodeManage>.Instance.m_IapName[id].getKP(), 1);
        }
        else if (Global.money.Equals("HUAWEI"))
        {
            // "f2" always gives two decimals, so 6 becomes "6.00", and strCode is appended after
            // it.
            AndroidBuy(id, nMoney.ToString("f2") + "_" + strCode, 1);
        }
        else if (Global.money.Equals("GOOGLE"))
        {
            AndroidBuy(id, strCode, 1);
        }
        else if (Global.money.Equals("SANWANG"))
        {
            // The multiplication binds before the string concatenation, so the product is
            // formatted. With nMoney 6 the result reads "code_600_<orderId>", reusing the order id
            // stored in LastOrder.
            AndroidBuy(id, strCode + "_" + nMoney*100 + "_" + strOrderId, 1);
        }
        else
        {
            // Any channel value not matched above falls back to the server order flow. That flow
            // continues in PurcharseIdFinished.
            getPurcharseId(id, nCardType, strCardCode, strCardPwd);
        }
        // The per-goods analytics events fire after any non-free route has been started, whether
        // or not the payment later succeeds. Ids without a case send nothing.
        switch (id)
        {
            case 0:
                UmengManager.Event("erzhan_17");
                break;
            case 1:
                UmengManager.Event("erzhan_16");
                break;
            case 2:
                UmengManager.Event("erzhan_15");
                break;
            case 6:
                UmengManager.Event("erzhan_20");
                break;
            case 7:
                UmengManager.Event("erzhan_19");
                break;
            case 8:
                UmengManager.Event("erzhan_18");
                break;
        }
    }

    /// <summary>
    /// Builds the id from local time down to ten-thousandths of a second, giving 18 digits with no
    /// separators.
    /// </summary>
    private string GetOrderId()
    {
        string orderId = string.Format("{0}", DateTime.Now.ToString("yyyyMMddHHmmssffff"));
        Debug.Log("JFPlayerData ---- GetOrderId()--- 1 --- orderId = " + orderId);
        Debug.Log("HttpPaymentCtrl ---- GetOrderId()---- 2 --- orderId = " + orderId);
        return orderId;
    }

    /// <summary>
    /// 得到当前每日枪支最大参数
    /// </summary>

    public float getDailyGunMaxAcc()
    {
        // Gives the fully upgraded accuracy of the daily gun: the base value plus, for each of the
        // GunMaxLevel levels, the accuracy bonus of the Barrel, Muzzle and Stock slots.
        GunStruct gun = getDailyGun();
        float fMax = gun.getAccuracy();
        for (int i = 0; i < GunDataManage.GunMaxLevel; i++)
        {
            fMax += gun.m_gunAttribute[(int)EnumUpdateAttribute.Barrel, i].getAccuracy();
            fMax += gun.m_gunAttribute[(int)EnumUpdateAttribute.Muzzle, i].getAccuracy();
            fMax += gun.m_gunAttribute[(int)EnumUpdateAttribute.Stock, i].getAccuracy();
        }
        return fMax;
    }

    public float getDailyGunMaxZoom()
    {
        GunStruct gun = getDailyGun();
        float fMax = gun.getZoom();
        for (int i = 0; i < GunDataManage.GunMaxLevel; i++)
        {
            // Only the Sights slot contributes zoom, so the maximum is the base zoom plus one
            // bonus per level.
            fMax += gun.m_gunAttribute[(int)EnumUpdateAttribute.Sights, i].getZoom();
        }
        return fMax;
    }

    public int getDailyGunMaxClip()
    {
        GunStruct gun = getDailyGun();
        // Each term is cast to int before it is added, so fractions are dropped per term. For
        // example, base 2.7 plus a bonus of 1.5 sums to 3, not 4.
        int iMax = (int)gun.getClip();
        for (int i = 0; i < GunDataManage.GunMaxLevel; i++)
        {
            iMax += (int)gun.m_gunAttribute[(int)EnumUpdateAttribute.Clip, i].getClip();
        }
        return iMax;
    }

    public float getDailyGunMaxTheram()
    {
        GunStruct gun = getDailyGun();
        float fMax = gun.getThermal();
        for (int i = 0; i < GunDataManage.GunMaxLevel; i++)
        {
            // Works like the zoom total, but with the Thermal slot only.
            fMax += gun.m_gunAttribute[(int)EnumUpdateAttribute.Thermal, i].getThermal();
        }
        return fMax;
    }

    public GunStruct getTechKillTaskGun()
    {
        // Gun types are 1-based while the m_guns array is 0-based, hence the -1. The first gun of
        // that type is returned.
        return TSingleton<GunDataManage>.Instance.m_guns[(int)EnumGunType.sigl_Gun - 1][0];
    }

    public bool canGetSevenDay()
    {
        // Days beyond 7 have no reward. A state of 1 for the current day means it was already
        // claimed.
        if (getSevenDay() > 7)
        {
            return false;
        }
        if (Instance.getSevenDayStateById(getSevenDay()) == 1)
        {
            return false;
        }
        return true;
    }

    public bool getSevenDayGoods()
    {
        if (canGetSevenDay())
        {
            // The day is 1-based and the table 0-based, so day 1 reads entry 0.
            SevenDayItem sevenday = TSingleton<SevenDayManage>.Instance.m_sevenDay[getSevenDay() - 1];
            // The day is marked as claimed before the goods are granted. A second call in the same
            // day therefore fails canGetSevenDay.
            setSevenDayStateById(getSevenDay());//领取了七天福利，更改状态
            for (int i = 0; i < sevenday.m_count; i++)
            {
                getGoods(sevenday.m_goods[i].getGoodsId(), sevenday.m_goods[i].getGoodsNum(), string.Empty);
            }
            // Clears the seven-day alert once the reward has been taken.
            m_alertSevenDay = false;

            return true;
        }
        return false;
    }

    public void TestAddMoney()
    {
        if (!m_isTestAdd)
        {
            return;
        }
        string str = string.Empty;
        if (str == null || string.Empty.Equals(str))
        {
            return;
        }
        if ("true".Equals(str))
        {
            addMoney(10000);
            addCoin(1000);
            addTargetFind(2);
            addSlowTime(2);
            addSpecilalBullet(2);
            addBombNum(1);

        }
    }

    public bool buyDailyEnterNum()
    {
        // Because && short-circuits, castCoin(5) is only attempted when no daily entries remain.
        // If entries remain, or the coin cast fails, this returns false and nothing else changes.
        if (getEnterDailyNum() <= 0 && castCoin(5))
        {
            Dictionary<String, System.Object> dic = new Dictionary<String, System.Object>();
            dic.Add("buyDailyEnter", "购买每日试枪次数");
            TalkingDataGA.OnEvent("buyProps", dic);

            // A new daily gun is rolled first, so the scene chosen below follows the new gun's
            // type.
            randDailyGun();
            GunStruct gun = getDailyGun();
            // A FuYi gun loads the daily scene; every other type loads the kill-map scene. The
            // name is only stored in g_LoadName here.
            if (gun.m_gunType == GunType.FuYi)
            {
                g_LoadName._LoadName = "Scene_Daily";
            }
            else
            {
                g_LoadName._LoadName = "Scene_KillMap";
            }
            return true;
        }
        return false;
    }


    /// <summary>
    /// Gets the order identifier
    /// </summary>
    /// <returns>
    /// The order identifier
    /// </returns>

    public string getOrderId()
    {
        string preStr = string.Empty;
        preStr += m_userMac
            + DateTime.Now.Year
            + DateTime.Now.Month
            + DateTime.Now.Day
            + DateTime.Now.Hour
            + DateTime.Now.Second
            + DateTime.Now.Millisecond;
        return preStr;
    }
    /// <summary>
    /// 增加UID
    /// </summary>
    /// <param name="strUid">String char.</param>
    private void addSelfIdentity(string strUid, string strUserId, string strForbid, string strURL, string strBackData, string strShowAD, string strADURL)
    {
        Debug.Log("----addSelfIdentity---" + strUid + "," + strUserId + ",userId:" + getUserID());
        bool bChanged = false;
        // The UID is adopted only while the local one is still "0", so the first server value
        // sticks and later ones are ignored.
        if (strUid != null && UID.Equals("0"))
        {
            m_UID = strUid;
            bChanged = true;
        }

        // int.Parse throws on text that is not a number, so the server must send numeric strings
        // for the user id, forbid, back-data and show-ad fields.
        if (strUserId != null && getUserID() != int.Parse(strUserId))
        {
            setUserID(strUserId);
            bChanged = true;
        }

        if (strForbid != null && getForbid() != int.Parse(strForbid))
        {
            setForbid(strForbid);
            bChanged = true;
        }

        // The URL is replaced only when a local URL already exists and a different, non-null one
        // arrives.
        if (URL != null && !URL.Equals(strURL) && strURL != null)
        {
            URL = strURL;
            bChanged = true;
        }

        if (strBackData != null && getBackData() != int.Parse(strBackData))
        {
            setBackData(strBackData);
            bChanged = true;
        }

        if (strShowAD != null && getShowAD() != int.Parse(strShowAD))
        {
            setShowAD(strShowAD);
            bChanged = true;
        }

        // The ad URL is stored, but it does not set bChanged, so a change to it alone triggers no
        // save.
        if (strADURL != null && getShowADURL() != strADURL)
        {
            setShowADURL(strADURL);
        }

        // All updates are saved in one call, and only when at least one tracked field changed.
        if (bChanged)
        {
            SaveDataThread();
        }
    }

    /// <summary>
    /// 增加邀请码信息。
    /// </summary>
    /// <param name="strInviteCode">String invite code.</param>
    /// <param name="strInvitenum">String invitenum.</param>
    /// <param name="strInvitelevel">String invitelevel.</param>
    /// <param name="strBeinvited">String beinvited.</param>
    private void addSelfIdentity2(string strInviteCode, string strInvitenum, string strInvitelevel, string strBeinvited)
    {
        bool bChanged = false;
        // C# string != compares by value, so each field is written only when its text actually
        // differs.
        if (strInviteCode != null && getInviteCode() != strInviteCode)
        {
            setInviteCode(strInviteCode);
            bChanged = true;
        }

        if (strInvitelevel != null && getInvitelevel() != strInvitelevel)
        {
            setInvitelevel(strInvitelevel);
            bChanged = true;
        }

        if (strInvitenum != null && getInvitenum() != strInvitenum)
        {
            setInvitenum(strInvitenum);
            bChanged = true;
        }
        if (strBeinvited != null && getBeinvited() != strBeinvited)
        {
            setBeinvited(strBeinvited);
            bChanged = true;
        }
        if (bChanged)
        {
            SaveDataThread();
        }
    }

    /// <summary>
    /// Creates the ranking list on first read and reuses it afterwards.
    /// </summary>
    public RankingTotalList RankingList
    {
        get
        {
            if (m_RankingList == null)
            {
                m_RankingList = new RankingTotalList();
            }
            return m_RankingList;
        }
    }

    public void addRankData(string strNum, string strProvince, string strPlayerName, string strKillNum, string strGunId, string strGunValue)
    {
        // This uses the field directly, not the property, so RankingList must have been read once
        // before ranking data arrives.
        m_RankingList.addRankData(strNum, strProvince, strPlayerName, strKillNum, strGunId, strGunValue);
    }

    public void addSelfRankData(string strUid, string strUserId, string strForbid, string strMyself, string strScore, string strName, string strbLast)
    {
        // Identity fields that come with the ranking reply are merged before the player's own
        // ranking row is stored.
        addSelfIdentity(strUid, strUserId, strForbid, null, null, null, null);
        m_RankingList.addSelfRankData(strMyself, strScore, strName, strbLast);
    }

    public void RankDataFinished(bool bFinished)
    {
        m_RankingList.RankDataFinished(bFinished);
    }

    /// <summary>
    /// 根据枪支类型得到最佳伤害枪
    /// </summary>
    /// <param name="nGunType"></param>
    /// <returns></returns>

    public string getBestGunIDByType(int nGunType)
    {
        // nGunType is 1-based, and a null store for that type returns null.
        Dictionary<int, PlayerGunStruct> gunStore = m_playerGuns[nGunType - 1];
        if (gunStore != null)
        {
            float value = 0;
            int id = 0;
            foreach (PlayerGunStruct pGun in gunStore.Values)
            {
                // Pistols are ranked by Damage and sigl_Gun guns by Clip. Any other type matches
                // neither branch and yields "0_0".
                if (nGunType == (int)EnumGunType.pistol_Gun)
                {
                    if (pGun.Damage > value)
                    {
                        value = pGun.Damage;
                        id = pGun.GunId;
                    }
                }
                else if (nGunType == (int)EnumGunType.sigl_Gun)
                {
                    // The strict > keeps the first gun found on ties, and guns whose value is not
                    // above 0 are never picked.
                    if (pGun.Clip > value)
                    {
                        value = pGun.Clip;
                        id = pGun.GunId;
                    }
                }
            }
            // The result is "gunId_value". For example, guns with Clip 5 and 8 give "<id of the
            // second>_8".
            return id.ToString() + "_" + value.ToString();
        }
        return null;
    }

    /// <summary>
    /// 修改名字
    /// </summary>

    public void ChangeName(string name, RankingTotalList.endFunction endCallBack)
    {
        m_RankingList.ChangeName(name, endCallBack);
    }

    public void ChangeNameFinished(bool bFinished, string name = "")
    {
        m_RankingList.ChangeNameFinished(bFinished, name);
    }

    /// <summary>
    /// 更新用户数据到服务器
    /// </summary>

    public void UpdateUserData()
    {
        UserData updatedata = new UserData();

        updatedata.m_money = Money.ToString();
        updatedata.m_coin = Coin.ToString();
        updatedata.m_rmb = getRMB().ToString();

        updatedata.m_targetfind = getTargetFind().ToString();
        updatedata.m_bombNum = getBombNum().ToString();
        updatedata.m_slowTime = getSlowTime().ToString();
        updatedata.m_specialBullet = getSpecilalBullet().ToString();

        updatedata.m_region = MapRegion.ToString();
        updatedata.m_mainJob = MapPrimary.ToString();
        updatedata.m_snipJob = MapBlackOps.ToString();
        updatedata.m_killJob = MapZhongjiChallenge.ToString();
        updatedata.m_UDID = NewUserDevice;
        updatedata.m_level = Level.ToString();
        // Only the first three gun stores are sent, and null stores are skipped.
        for (int i = 0; i < 3; i++)
        {
            Dictionary<int, PlayerGunStruct> gunstory = m_playerGuns[i];
            if (gunstory != null)
            {
                foreach (PlayerGunStruct pgun in gunstory.Values)
                {
                    UserData.UserGunInfo userGuns = new UserData.UserGunInfo();
                    userGuns.m_gunId = pgun.GunId.ToString();
                    userGuns.m_gunType = pgun.GunType.ToString();
                    // The attribute levels are joined in a fixed order: Ammo, Barrel, Muzzle,
                    // Stock, Sights, Clip, Thermal. An example is "2,0,1,3,0,1,0", and whatever
                    // reads it must use the same order.
                    userGuns.m_gunLevel = pgun.getAttrButeLevel(EnumUpdateAttribute.Ammo) + "," +
                        pgun.getAttrButeLevel(EnumUpdateAttribute.Barrel) + "," +
                        pgun.getAttrButeLevel(EnumUpdateAttribute.Muzzle) + "," +
                        pgun.getAttrButeLevel(EnumUpdateAttribute.Stock) + "," +
                        pgun.getAttrButeLevel(EnumUpdateAttribute.Sights) + "," +
                        pgun.getAttrButeLevel(EnumUpdateAttribute.Clip) + "," +
                        pgun.getAttrButeLevel(EnumUpdateAttribute.Thermal);
                    updatedata.m_GunList.Add(userGuns);
                }
            }
        }
        NetWorkManage.Instance.UpdateUserData(updatedata);
    }


    private UserDataGet getUserDataGet()
    {
        // Creates the holder for server-fetched data on first use.
        if (m_UserDataGet == null)
        {
            m_UserDataGet = new UserDataGet();
        }
        return m_UserDataGet;
    }

    /**
     * 获取基本信息
     */

    public void setUserSelfDataGet(string strUid, string strUserId, string strForbid, string version, string backdata, string showad, string adurl, string pays)
    {
        addSelfIdentity(strUid, strUserId, strForbid, null, backdata, showad, adurl);
        // pays is a comma list of purchase ids. An empty value or "0" means none, and each listed
        // id is re-registered through addPayPurcharse.
        if (!string.IsNullOrEmpty(pays) && !pays.Equals("0"))
        {
            string[] nPays = pays.Split(new char[] { ',' });
            for (int i = 0; i < nPays.Length; i++)
            {
                addPayPurcharse(nPays[i], "0", "0", "1");
            }
        }

        // The version is kept only when the server sent one, so a null leaves the stored version
        // unchanged.
        if (version != null)
        {
            getUserDataGet().m_version = version;
        }
    }

    public void setCardInfo(string strCardType, string strLeftDay, string strGetCard)
    {
        // An incoming "1" is stored and displayed as "2" from here on.
        if (strCardType.Equals("1")) strCardType = "2";
        VIPCard = strCardType;
        VIPDay = strLeftDay;

        if (strCardType.Equals("2") || strCardType.Equals("1"))
        {
            if (UISwitchInputControl.getInstance != null)
            {
                UISwitchInputControl.getInstance.VIPShow(strCardType, strLeftDay);
            }
            // A "1" in strGetCard grants the card's goods and, when the switch UI exists, shows
            // the grant popup.
            if (strGetCard.Equals("1"))
            {
                getGoods(6, 20, string.Empty);
                getGoods(8, 3, string.Empty);
                int[] nGoodsType = { 5, 7 };
                int[] nGoodsNum = { 20, 3 };
                if (UISwitchInputControl.getInstance != null)
                {
                    UISwitchInputControl.getInstance.showGetGoods(nGoodsType, nGoodsNum, 0);
                }
            }
        }
    }

    public bool getUserGetStatus()
    {
        // Returns true while at least one server award is still queued.
        if (getUserDataGet().m_UserAward.Count > 0)
        {
            return true;
        }
        return false;
    }
    public void UpdateUserDataFinished(bool bFinished)
    {
        // On success the pending-upload flag is set to "0" and saved. bNoticeFirst is shared with
        // MailDataFinished, so whichever of the two succeeds first requests notices, and only
        // once.
        if (bFinished)
        {
            setUserDataUpdate("0");
            SaveDataThread();
            if (bNoticeFirst)
            {
                bNoticeFirst = false;
                Debug.Log("----------qh------UpdateUserDataFinished");
                GetNoticeInfo("1");
            }
        }
        else
        {
            // While the notice request is still pending, a failure here reports a notice failure
            // to NoticeManage.
            if (bNoticeFirst)
            {
                NoticeManage.getInstance.getNoticeInfoFinished(false);
            }
        }
    }
    private void getMailData()
    {
        NetWorkManage.Instance.getMailData();
    }
    public void MailDataFinished(bool bFinished)
    {
        // Follows the same bNoticeFirst rule as UpdateUserDataFinished.
        if (bFinished)
        {
            if (bNoticeFirst)
            {
                bNoticeFirst = false;
                Debug.Log("----------qh------MailDataFinished");
                GetNoticeInfo("1");
            }
        }
        else
        {
            if (bNoticeFirst)
            {
                NoticeManage.getInstance.getNoticeInfoFinished(false);
            }
        }
    }
    /// <summary>
    /// 保存是否得到奖励。
    /// </summary>
    /// <param name="strUid">String char.</param>
    /// <param name="strUserId">String user identifier.</param>
    /// <param name="type">String type. 0--不能领取 1--可以领取</param>
    public void setAwardDataGet(string strUid, string strUserId, string strForbid, string type)
    {
        addSelfIdentity(strUid, strUserId, strForbid, null, null, null, null);
        // Only "1" allows claiming; any other text blocks GetAward.
        if (type.Equals("1"))
        {
            getUserDataGet().m_bGetAward = true;
        }
        else
        {
            getUserDataGet().m_bGetAward = false;
        }
    }

    public void AwardDataFinished(bool bFinished)
    {
        AwardManage.Instance.AwardFinished(bFinished);
    }

    /// <summary>
    /// 得到奖励
    /// </summary>
    /// <returns>The award.</returns>

    public string[] GetAward()
    {
        // Returns null when the queue is empty or claiming is not allowed, and in those cases
        // nothing is granted or removed.
        if (getUserDataGet().m_UserAward.Count <= 0)
        {
            return null;
        }
        if (!getUserDataGet().m_bGetAward)
        {
            return null;
        }
        // Only the head of the queue is handled per call.
        UserDataGet.UserAward userAward = getUserDataGet().m_UserAward[0];
        int nResultCount = 0;
        if (userAward.m_money > 0)
        {
            nResultCount++;
        }
        if (userAward.m_coin > 0)
        {
            nResultCount++;
        }
        if (userAward.m_targetfind > 0)
        {
            nResultCount++;
        }
        if (userAward.m_bombNum > 0)
        {
            nResultCount++;
        }
        if (userAward.m_slowTime > 0)
        {
            nResultCount++;
        }
        if (userAward.m_specialBullet > 0)
        {
            nResultCount++;
        }
        if (userAward.m_libao > 0)
        {
            nResultCount++;
        }
        // A gun value of "0" means the award has no gun.
        if (!userAward.m_gun.Equals("0"))
        {
            nResultCount++;
        }

        // The array is sized to the number of positive fields, plus one for a gun, so each filled
        // slot has room.
        string[] result = new string[nResultCount];
        // The inner i++ fills the slots in order, so the body runs once: after it, i equals
        // nResultCount and the loop ends. Money 100 and coin 5 give two entries, "<money
        // code>-100" and "<coin code>-5", and each good is granted once.
        for (int i = 0; i < nResultCount; i++)
        {
            if (userAward.m_money > 0)
            {
                getGoods(7, userAward.m_money, string.Empty);
                result[i++] = (int)EnumDayaWards.DayaWards_Money + "-" + userAward.m_money;
            }
            if (userAward.m_coin > 0)
            {
                getGoods(6, userAward.m_coin, string.Empty);
                result[i++] = (int)EnumDayaWards.DayaWards_Coin + "-" + userAward.m_coin;
            }
            if (userAward.m_targetfind > 0)
            {
                getGoods(4, userAward.m_targetfind, string.Empty);
                result[i++] = (int)EnumDayaWards.DayaWards_TargetFind + "-" + userAward.m_targetfind;
            }
            if (userAward.m_bombNum > 0)
            {
                getGoods(1, userAward.m_bombNum, string.Empty);
                result[i++] = (int)EnumDayaWards.DayaWards_Bomb + "-" + userAward.m_bombNum;
            }
            if (userAward.m_slowTime > 0)
            {
                getGoods(3, userAward.m_slowTime, string.Empty);
                result[i++] = (int)EnumDayaWards.DayaWards_Slow + "-" + userAward.m_slowTime;
            }
            if (userAward.m_specialBullet > 0)
            {
                getGoods(2, userAward.m_specialBullet, string.Empty);
                result[i++] = (int)EnumDayaWards.DayaWards_AP + "-" + userAward.m_specialBullet;
            }
            if (userAward.m_libao > 0)
            {
                getGoods(9, userAward.m_libao, string.Empty);
                result[i++] = (int)EnumDayaWards.DayaWards_LiBao + "-" + userAward.m_libao;
            }
            if (!userAward.m_gun.Equals("0"))
            {
                getGoods(10, 1, userAward.m_gun);
                result[i++] = (int)EnumDayaWards.DayaWards_Gun + "-" + userAward.m_gun;
            }
        }
        // Saving happens after the grants. The head award is then removed, so each call consumes
        // exactly one queued award.
        SaveDataThread();
        getUserDataGet().m_UserAward.RemoveAt(0);
        return result;
    }

    /// <summary>
    /// Updates the today data.
    /// </summary>
    private void UpdateTodayData()
    {
        // The best gun for types 1 and 3 comes back as "id_value" and is split on '_'. Part [0] is
        // the gun id and part [1] is its value for the upload.
        string headMax = getBestGunIDByType(1);

        string[] head = headMax.Split(new char[] { '_' });

        string snipMax = getBestGunIDByType(3);

        string[] snip = snipMax.Split(new char[] { '_' });

        NetWorkManage.Instance.updateTodayData(getTodayHead().ToString(), getTodaySnip().ToString(), getTodayKill().ToString(), head[0], head[1], snip[0], snip[1]);
    }

    /// <param name="strUid">String char.</param>
    /// <param name="strUserId">String user identifier.</param>
    /// <param name="strForbid">String forbid.</param>

    public void setTodayData(string strUid, string strUserId, string strForbid)
    {
        // The today-data reply carries only identity fields, which are merged here.
        addSelfIdentity(strUid, strUserId, strForbid, null, null, null, null);
    }

    public void TodayDataFinished(bool bFinished)
    {
    }

    /// <summary>
    /// 玩家回归系统
    /// </summary>
    /// <returns></returns>
    public bool getUserBackDataStatus()
    {
        // Any non-zero back-data value marks the player as eligible for the returning-player flow.
        if (getBackData() != 0)
        {
            return true;
        }
        return false;
    }

    public void getBackUserData()
    {
        NetWorkManage.Instance.getBackUserData();
    }

    /// <summary>
    /// Backs the S user data.
    /// </summary>
    /// <param name="data">Data.</param>
    public void setBackUserData(UserData data)
    {
        backUserData(data);
    }

    public void BackUserDataFinished(bool bFinished)
    {
        UISwitchInputControl.getInstance.UserBackDataFinished(bFinished);
    }

    /// <summary>
    /// 玩家邀请系统。
    /// </summary>
    /// <returns></returns>

    public bool bInputedInviteCode()
    {
        // Returns true only while getBeinvited is "0", and InputInviteCode sends a code only in
        // that state.
        return getBeinvited().Equals("0");
    }

    public bool InputInviteCode(string strInviteCode)
    {
        if (bInputedInviteCode())
        {
            NetWorkManage.Instance.setInputInviteCode(strInviteCode);
            return true;
        }
        return false;
    }

    public void InputInviteCodeFinished(bool bFinished, string strType)
    {
        // A confirmed result of type "1" grants 10 of goods 6. The invite UI callback runs in
        // every case.
        if (bFinished && strType.Equals("1"))
        {
            getGoods(6, 10, string.Empty);
        }
        InvitelManage.getInstance.InvitelInputCallBack(bFinished, strType);
    }

    /// <summary>
    /// 判断邀请奖励等级是否可以得到奖励。
    /// </summary>
    /// <returns><c>true</c>, if invite award was bInviteAwarded, <c>false</c> otherwise.</returns>
    /// <param name="nAwardLevel">N award level.</param>
    public bool bInviteAward(int nAwardLevel)
    {
        // The invite level is a bitmask, and -1 means no invite data. int.Parse throws if the
        // stored text is not numeric.
        int nInvitelevel = int.Parse(Instance.getInvitelevel());
        if (nInvitelevel == -1)
        {
            return false;
        }

        // A clear bit means that tier is not yet claimed. For example, level 5 (binary 101) allows
        // award 1, because bit 1 is 0, but refuses award 2, because bit 2 is 1.
        if (((nInvitelevel >> nAwardLevel) & 0x01) == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gets the invite award.
    /// </summary>
    /// <returns><c>true</c>, if invite award was gotten, <c>false</c> otherwise.</returns>
    /// <param name="nAwardLevel">N award level.</param>
    public bool getInviteAward(int nAwardLevel)
    {
        if (bInviteAward(nAwardLevel))
        {
            // The tier is remembered so that InviteAwardFinished knows which table row to grant
            // when the server answers.
            _nInviteAwardLevel = nAwardLevel;
            NetWorkManage.Instance.getInviteAward(_nInviteAwardLevel.ToString());
            return true;
        }
        return false;
    }

    /// <summary>
    /// Inviteds the award finished.
    /// </summary>
    /// <param name="bFinished">If set to <c>true</c> b finished.</param>
    /// <param name="strType">String type.</param>
    public void InviteAwardFinished(bool bFinished, string strType)
    {
        if (bFinished && strType.Equals("1"))
        {
            // On a confirmed claim, Login is called before the goods are granted.
            Login();
            // Only tiers 1 to 4 have rows. The table is 0-based, so tier 2 reads row 1.
            if (_nInviteAwardLevel != -1 &&
                _nInviteAwardLevel > 0 &&
                _nInviteAwardLevel < 5)
            {
                InvitelData InvitelDataItem = TSingleton<InvitelDataManage>.Instance.m_InvitelData[_nInviteAwardLevel - 1];
                getGoods(7, InvitelDataItem.getMoney(), string.Empty);
                getGoods(6, InvitelDataItem.getCoin(), string.Empty);
                getGoods(1, InvitelDataItem.getBomb(), string.Empty);
                getGoods(2, InvitelDataItem.getBullt(), string.Empty);
                getGoods(3, InvitelDataItem.getTime(), string.Empty);
                getGoods(4, InvitelDataItem.getTarget(), string.Empty);
                getGoods(8, InvitelDataItem.getEnergy(), string.Empty);
                if (InvitelDataItem.getGiveGun())
                {
                    // A gun reward is passed as "type,id" in getGoods' third argument.
                    getGoods(10, 1, InvitelDataItem.getGunType() + "," + InvitelDataItem.getGunId());
                }
            }
        }
        // The UI receives the tier before it is reset to -1, which marks no claim in progress.
        InvitelManage.getInstance.InvitelGetBtnCallBack(bFinished, strType, _nInviteAwardLevel);
        _nInviteAwardLevel = -1;
    }
    public void getPurcharseId(int id, string strCardType, string strCardCode, string strCardPwd)
    {
        // A loading indicator is shown on whichever input UI exists, with UISwitchInputControl
        // tried first.
        if (UISwitchInputControl.getInstance != null)
        {
            UISwitchInputControl.getInstance.showLoading();
        }
        else if (UIInputControl.getInstance != null)
        {
            UIInputControl.getInstance.showLoading();
        }
        // The request parameters are kept in fields so that a -2 answer in PurcharseIdFinished can
        // resend the same request.
        _nPayID = id;
        _strCardType = strCardType;
        _strCardCode = strCardCode;
        _strCardPwd = strCardPwd;

        //小米支付添加订单号
        if (Global.money.Equals("XIAOMI"))
        {
            // For this channel, an order id is fetched from the current Android activity through
            // getXiaoMiOrderId. It is sent with the order request and reused later by xiaomiBuy.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            _strXiaoMiOreder = jo.Call<string>("getXiaoMiOrderId");
        }

        NetWorkManage.Instance.getPurcharseId(_nPayID.ToString(), _strCardType, _strCardCode, _strCardPwd, _strXiaoMiOreder);
        nChminiCardFNum = 0;
    }
    public void PurcharseIdFinished(bool bFinished, string strPayID, string strCode, string strURL)
    {
        // A failed request or an empty pay id goes to the network-error branch at the end.
        // int.Parse throws if the server sends text that is not numeric.
        if (bFinished && !string.IsNullOrEmpty(strPayID))
        {
            int id = int.Parse(strPayID);

            if (Global.money.Equals("XIAOMI"))
            {
                // For this channel, any id of 1 or more starts native payment through xiaomiBuy.
                // The id is kept in _strPayID for XiaoMiCallBack.
                if (id >= 1)
                {
                    try
                    {
                        //小米支付
                        _strPayID = strPayID;
                        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                        jo.Call("xiaomiBuy", TSingleton<BuyCodeManage>.Instance.m_IapName[_nPayID].getXiaoMi(), _strXiaoMiOreder, Level.ToString());
                    }
                    catch (Exception e)
                    {
                        Debug.Log("erpao XIAOMI" + e.ToString());
                        if (UISwitchInputControl.getInstance != null)
                        {
                            UISwitchInputControl.getInstance.closeLoading();
                            UISwitchInputControl.getInstance.ShowDialog("支付失败！请稍后重试。");
                        }
                        else if (UIInputControl.getInstance != null)
                        {
                            UIInputControl.getInstance.closeLoading();
                            UIInputControl.getInstance.ShowMessage("支付失败！请稍后重试。", (int)AlertCodes.confirm, 0);
                        }
                    }
                }
                else if (id == -2)
                {
                    // -2 resends the same order request with the stored parameters. Nothing limits
                    // how many times this repeats.
                    getPurcharseId(_nPayID, _strCardType, _strCardCode, _strCardPwd);
                }
                else
                {
                    string strFailInfo = string.Empty;
                    // -1 shows the please-log-in message; 0 and every other negative value show
                    // the order-information error.
                    if (id == -1)
                    {
                        strFailInfo = "支付失败！请先登录。";
                    }
                    else
                    {
                        strFailInfo = "支付失败！订单信息错误。";
                    }

                    if (UISwitchInputControl.getInstance != null)
                    {
                        UISwitchInputControl.getInstance.closeLoading();
                        UISwitchInputControl.getInstance.ShowMessage(1, strFailInfo, 0);
                    }
                    else if (UIInputControl.getInstance != null)
                    {
                        UIInputControl.getInstance.closeLoading();
                        UIInputControl.getInstance.ShowMessage(strFailInfo, (int)AlertCodes.confirm, 0);
                    }

                    // Failures drop the pending callback without running it, so a later success
                    // cannot fire a stale one.
                    if (m_payCallBack != null)
                        m_payCallBack = null;
                }
            }
            else if (id > 0)
            {
                // Card type "0" hands strCode to the activity's alipayBuyGoods. The outcome then
                // comes back through AlipayCallBack, which needs the _strPayID set here.
                if (_strCardType.Equals("0"))
                {
                    try
                    {
                        _strPayID = strPayID;
                        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                        jo.Call("alipayBuyGoods", strCode);
                    }
                    catch (Exception e)
                    {
                        Debug.Log("erpao" + e.ToString());
                        if (UISwitchInputControl.getInstance != null)
                        {
                            UISwitchInputControl.getInstance.closeLoading();
                            UISwitchInputControl.getInstance.ShowDialog("支付失败！");
                        }
                        else if (UIInputControl.getInstance != null)
                        {
                            UIInputControl.getInstance.closeLoading();
                            UIInputControl.getInstance.ShowMessage("支付失败！请稍后再次尝试。", (int)AlertCodes.confirm, 0);
                        }
                    }
                }
                else
                {
                    // Every other card type registers the purchase at once, tells the player that
                    // server verification is under way, and runs the pending callback once.
                    addPayPurcharse(strPayID, "0", "0", "1");
                    if (UISwitchInputControl.getInstance != null)
                    {
                        UISwitchInputControl.getInstance.closeLoading();
                        UISwitchInputControl.getInstance.ShowDialog("正在请求服务器验证，请保持网络畅通");
                    }

                    if (m_payCallBack != null)
                    {
                        m_payCallBack();
                        m_payCallBack = null;
                    }
                }
            }
            else if (id == -2)//卡类、支付宝购买充值卡流程
            {
                getPurcharseId(_nPayID, _strCardType, _strCardCode, _strCardPwd);
            }
            else
            {
                // An id of 0 or a negative other than -2 is reported as an account or password
                // error.
                if (UISwitchInputControl.getInstance != null)
                {
                    UISwitchInputControl.getInstance.closeLoading();
                    UISwitchInputControl.getInstance.ShowMessage(1, "账号或密码错误！", 0);
                }
                else if (UIInputControl.getInstance != null)
                {
                    UIInputControl.getInstance.closeLoading();
                    UIInputControl.getInstance.ShowMessage("账号或密码错误！", (int)AlertCodes.confirm, 0);
                }
                if (m_payCallBack != null)
                    m_payCallBack = null;
            }
        }
        else
        {
            // Also reached when the server answers successfully but with an empty pay id.
            if (UISwitchInputControl.getInstance != null)
            {
                UISwitchInputControl.getInstance.closeLoading();
                UISwitchInputControl.getInstance.ShowMessage(1, "网络链接错误,请稍后再次尝试！", 0);
            }
            else if (UIInputControl.getInstance != null)
            {
                UIInputControl.getInstance.closeLoading();
                UIInputControl.getInstance.ShowMessage("网络链接错误,请稍后再次尝试！", (int)AlertCodes.confirm, 0);
            }
            if (m_payCallBack != null)
                m_payCallBack = null;
        }
    }

    public void AlipayCallBack(bool bSuccess)
    {
        // Success needs a pay id from PurcharseIdFinished. A duplicate success callback finds
        // _strPayID already cleared and takes the failure branch.
        if (bSuccess && _strPayID != null)
        {
            addPayPurcharse(_strPayID, "0", "0", "1");
            if (UISwitchInputControl.getInstance != null)
            {
                UISwitchInputControl.getInstance.closeLoading();
                UISwitchInputControl.getInstance.ShowDialog("正在请求服务器验证，请保持网络畅通");
            }
            // The callback runs once and is then cleared.
            if (m_payCallBack != null)
            {
                m_payCallBack();
                m_payCallBack = null;
            }
        }
        else
        {
            if (UISwitchInputControl.getInstance != null)
            {
                UISwitchInputControl.getInstance.closeLoading();
                UISwitchInputControl.getInstance.ShowMessage(1, "支付失败！", 0);
            }
            else if (UIInputControl.getInstance != null)
            {
                UIInputControl.getInstance.closeLoading();
            }
            if (m_payCallBack != null)
                m_payCallBack = null;
        }

        // Cleared on every outcome so that each pay id is registered at most once.
        _strPayID = null;
    }

    public void XiaoMiCallBack(string strCallBack)
    {
        if (Global.money.Equals("XIAOMI"))
        {
            // "1" means paid. "-2" is reported as cancelled, "-3" as failed, and any other code as
            // an exception message.
            if (strCallBack.Equals("1"))
            {
                addPayPurcharse(_strPayID, "0", "0", "1");
                if (UISwitchInputControl.getInstance != null)
                {
                    UISwitchInputControl.getInstance.closeLoading();
                    UISwitchInputControl.getInstance.ShowDialog("正在请求服务器验证，请保持网络畅通");
                }
                if (m_payCallBack != null)
                {
                    m_payCallBack();
                    m_payCallBack = null;
                }
            }
            else
            {
                string strFailInfo = null;
                if (strCallBack.Equals("-2"))
                {
                    strFailInfo = "支付取消！";
                }
                else if (strCallBack.Equals("-3"))
                {
                    strFailInfo = "支付失败！";
                }
                else
                {
                    strFailInfo = "支付异常！";
                }
                if (UISwitchInputControl.getInstance != null)
                {
                    UISwitchInputControl.getInstance.closeLoading();
                    UISwitchInputControl.getInstance.ShowMessage(1, strFailInfo, 0);
                }
                else if (UIInputControl.getInstance != null)
                {
                    UIInputControl.getInstance.closeLoading();
                }
                if (m_payCallBack != null)
                    m_payCallBack = null;
            }

        }
        // Cleared even when Global.money names a different channel.
        _strPayID = null;
    }

    /// <summary>
    /// 调用Android支付页面
    /// </summary>
    /// <param name="id">Index.</param>
    /// <param name="strCode">String code.</param>
    /// <param name="nType">N type.</param>

    private void AndroidBuy(int id, string strCode = null, int nType = 0)
    {
        // Any exception from the native bridge, including from creating the Java classes, is
        // caught here. The loading indicator is then closed and a retry message shown.
        try
        {
            Debug.Log("AndroidBuy --- id = " + id + "--- strCode = " + strCode + "--- nType = " + nType);
            _nPayID = id;
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // The activity's buyGoods receives the goods id, the channel code string and nType.
            // Every call in RMBBuyGoods passes 1; the default is 0.
            jo.Call("buyGoods", _nPayID, strCode, nType);
        }
        catch (Exception e)
        {
            Debug.Log("erpao AndroidBuy" + e.ToString());
            if (UISwitchInputControl.getInstance != null)
            {
                UISwitchInputControl.getInstance.closeLoading();
                UISwitchInputControl.getInstance.ShowDialog("支付失败！请稍后重试。");
            }
            else if (UIInputControl.getInstance != null)
            {
                UIInputControl.getInstance.closeLoading();
                UIInputControl.getInstance.ShowMessage("支付失败！请稍后重试。", (int)AlertCodes.confirm, 0);
            }
        }
    }
}
