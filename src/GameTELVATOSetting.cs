/*
 * Applies remote switch settings that arrive as strings. Both handlers treat the string "0" as no
 * fresh data and fall back to a value cached in PlayerPrefs; anything else is stripped of
 * brackets, parsed with LitJson, and mapped field by field onto static Global flags.
 * androidMMJIDISet keeps one payment flag under MMControl, while the static androidTELVATOSet sets
 * the feature, ad, gift, sharing and reward settings and caches its net switch under NetControl.
 * Null or empty input only logs.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class GameTELVATOSetting : MonoBehaviour {

    /// <summary>
    /// The result of this handler lands in Global.bMMControl and the MMControl preference.
    /// </summary>
    public void androidMMJIDISet(string strCallBack)
    {
        if (!string.IsNullOrEmpty(strCallBack))
        {




            // "0" means no new settings: the cached MMControl is used, and a missing key is first
            // stored as "-1".
            if (strCallBack.Equals("0"))
            {

                string strControl;
                if (PlayerPrefs.HasKey("MMControl"))
                {
                    strControl = PlayerPrefs.GetString("MMControl");
                }
                else
                {
                    strControl = "-1";
                    PlayerPrefs.SetString("MMControl", strControl);
                }


                // Only "-2" turns bMMControl on; "-1" and any other cached value turn it off.
                if (strControl.Equals("-1"))
                {
                    Global.bMMControl = false;
                }
                else if (strControl.Equals("-2"))
                {
                    Global.bMMControl = true;
                }
                else
                {
                    Global.bMMControl = false;
                }

                return;
            }

            // Every bracket in the string is removed, so a one-element array such as
            // [{"curpay":"-2"}] becomes a single object before parsing.
            strCallBack = strCallBack.Replace("[", string.Empty);
            strCallBack = strCallBack.Replace("]", string.Empty);


            JsonData temp_data = JsonMapper.ToObject(strCallBack);

            string strSwitch = temp_data["curpay"].ToString();
            // "-2" sets the flag and persists "-2"; every other value clears it and persists "-1",
            // so this method writes only those two values to the cache.
            if (strSwitch.Equals("-1"))
            {
                Global.bMMControl = false;
                PlayerPrefs.SetString("MMControl", "-1");
            }
            else if (strSwitch.Equals("-2"))
            {
                Global.bMMControl = true;
                PlayerPrefs.SetString("MMControl", "-2");
            }
            else
            {
                Global.bMMControl = false;
                PlayerPrefs.SetString("MMControl", "-1");
            }


        }
        else
        {
            Debug.Log("androidMMJIDISet error! " + strCallBack);
        }
    }

    public static void androidTELVATOSet(string strCallBack)
    {

        Debug.Log("pfuParams:" + strCallBack);
        if (!string.IsNullOrEmpty(strCallBack))
        {

            // "0" falls back to the cached NetControl, seeded with "0"; a cached "1" quits the
            // application, and anything else clears bNetControl.
            if (strCallBack.Equals("0"))
            {
                string strControl;
                if (PlayerPrefs.HasKey("NetControl"))
                {
                    strControl = PlayerPrefs.GetString("NetControl");
                }
                else
                {
                    strControl = "0";
                    PlayerPrefs.SetString("NetControl", strControl);
                }


                if (strControl.Equals("1"))
                {
                    Application.Quit();
                }
                else
                {
                    Global.bNetControl = false;
                }

                return;
            }

            // Same bracket stripping as androidMMJIDISet, so the payload must end up as one flat
            // JSON object.
            strCallBack = strCallBack.Replace("[", string.Empty);
            strCallBack = strCallBack.Replace("]", string.Empty);


            // Every key except isCloseVideoAdsTips is read without a presence check, and the
            // numeric ones go through int.Parse, so they must be present and hold integers.
            JsonData temp_data = JsonMapper.ToObject(strCallBack);

            // For example a payload with "base":"1" and "closeBtn":"0" turns on the nine base
            // flags and enables bCloseBtnCntrol.
            string strBase = temp_data["base"].ToString();

            string strCloseBtn = temp_data["closeBtn"].ToString();

            string strNet = temp_data["net"].ToString();

            string strPrice = temp_data["price"].ToString();

            string strSmallGift = temp_data["smallGift"].ToString();

            string strBigGift = temp_data["bigGift"].ToString();

            string strOpenAds = temp_data["OpenAds"].ToString();

            string strRongyu = temp_data["Rongyu"].ToString();

            string strLibaoShow1 = temp_data["LibaoShow1"].ToString();

            string strlibaoShow2 = temp_data["LibaoShow2"].ToString();
            //ShareOpen
            string ShareOpen = temp_data["ShareOpen"].ToString();
            Debug.Log("shareopen==" + ShareOpen);
            //微信功能总开关
            int ToWeiXin = int.Parse(temp_data["ToWeiXin"].ToString());
            //CloseBannerAds
            string CloseBannerAds = temp_data["CloseBannerAds"].ToString();
            //CloseCertification
            string CloseCertification = temp_data["CloseCertification"].ToString();
            //closevideoPoint
            string closevideoPoint = temp_data["VideoPoint"].ToString();
            //观看视频得Double数
            int OpenDouble_J1 = int.Parse(temp_data["OpenDouble_J1"].ToString());
            int OpenDouble_J2 = int.Parse(temp_data["OpenDouble_J2"].ToString());
            int OpenDouble_J3 = int.Parse(temp_data["OpenDouble_J3"].ToString());
            int OpenDouble_Y1 = int.Parse(temp_data["OpenDouble_Y1"].ToString());
            int OpenDouble_Y2 = int.Parse(temp_data["OpenDouble_Y2"].ToString());
            int OpenDouble_Y3 = int.Parse(temp_data["OpenDouble_Y3"].ToString());

            int EndofCheckpointVidie = int.Parse(temp_data["EndofCheckpointVidie"].ToString());
            int LvUpCountOfVidie = int.Parse(temp_data["LvUpCountOfVidie"].ToString());


            string isTipsSwitch = string.Empty;
            // The tips key is optional; when it is absent isTipsSwitch stays empty and later falls
            // to the branch that hides the tips.
            if(((IDictionary)temp_data).Contains("isCloseVideoAdsTips"))
            {
                isTipsSwitch = temp_data["isCloseVideoAdsTips"].ToString();
            }
          

            //观看视频得Double数
            if (OpenDouble_J1 > 0)
            {
                // Reward counts are applied only when positive, so 0 or a negative value keeps
                // whatever Global already holds.
                Global.OpenDouble_J1 = OpenDouble_J1;
            }

            if (OpenDouble_J2 > 0)
            {
                Global.OpenDouble_J2 = OpenDouble_J2;
            }

            if (OpenDouble_J3 > 0)
            {
                Global.OpenDouble_J3 = OpenDouble_J3;
            }

            if (OpenDouble_Y1 > 0)
            {
                Global.OpenDouble_Y1 = OpenDouble_Y1;
            }

            if (OpenDouble_Y2 > 0)
            {
                Global.OpenDouble_Y2 = OpenDouble_Y2;
            }

            if (OpenDouble_Y3 > 0)
            {
                Global.OpenDouble_Y3 = OpenDouble_Y3;
            }

            if (EndofCheckpointVidie > 0)
            {
                Global.EndofCheckpointVidie = EndofCheckpointVidie;
            }

            if (LvUpCountOfVidie > 0)
            {
                Global.LvUpCountOfVidie = LvUpCountOfVidie;
            }



            // base switches nine Global flags together: "1" turns all on, "0" turns all off, and
            // any other value also turns them off but logs it.
            if (strBase.Equals("0"))
            {
                Global.TELVATOControl = false;
                Global.AlertControl = false;
                Global.bAlertControl = false;
                Global.bSevenDayControl = false;
                Global.bGetWriteControl = false;
                Global.bBuyOrUpdateControl = false;
                //添加每日特惠开关
                Global.bDayTaskBuyControl = false;

                //添加开始界面礼包开关
                Global.bStartLiBaoControl = false;
                //添加主界面礼包开关
                Global.bGameOverGiftControl = false;

            }
            else if (strBase.Equals("1"))
            {
                Global.TELVATOControl = true;
                Global.AlertControl = true;
                Global.bAlertControl = true;
                Global.bSevenDayControl = true;
                Global.bGetWriteControl = true;
                Global.bBuyOrUpdateControl = true;
                Global.bDayTaskBuyControl = true;

                Global.bStartLiBaoControl = true;
                Global.bGameOverGiftControl = true;
            }
            else
            {
                Global.TELVATOControl = false;
                Global.AlertControl = false;
                Global.bAlertControl = false;
                Global.bSevenDayControl = false;
                Global.bGetWriteControl = false;
                Global.bBuyOrUpdateControl = false;
                Global.bDayTaskBuyControl = false;

                Global.bStartLiBaoControl = false;
                Global.bGameOverGiftControl = false;

                Debug.Log("strBase error!" + strBase);
            }

            // closeBtn is inverted: "0" enables bCloseBtnCntrol, while "1" or anything else
            // disables it.
            if (strCloseBtn.Equals("0"))
            {
                Global.bCloseBtnCntrol = true;
            }
            else if (strCloseBtn.Equals("1"))
            {
                Global.bCloseBtnCntrol = false;
            }
            else
            {
                Debug.Log("strCloseBtn error!" + strCloseBtn);
                Global.bCloseBtnCntrol = false;
            }

            // The raw net value is cached before validation, so a later "0" callback reuses it; a
            // cached "1" then makes that callback quit.
            PlayerPrefs.SetString("NetControl", strNet);

            // Only "1" sets bNetControl; "0" or any other value clears it, the latter with a log.
            if (strNet.Equals("0"))
            {
                Global.bNetControl = false;
            }
            else if (strNet.Equals("1"))
            {
                Global.bNetControl = true;
            }
            else
            {
                Global.bNetControl = false;
                Debug.Log("strNet error!" + strNet);
            }

            // Only a price of "15" sets bJIDIpayControl; "29" clears it silently and other values
            // clear it with a log.
            if (strPrice.Equals("15"))
            {
                Global.bJIDIpayControl = true;
            }
            else if (strPrice.Equals("29"))
            {
                Global.bJIDIpayControl = false;
            }
            else
            {
                Global.bJIDIpayControl = false;
                Debug.Log("strPrice error!" + strPrice);
            }

            if (strSmallGift.Equals("0"))
            {
                Global.bSmallGiftControl = false;
            }
            else if (strSmallGift.Equals("1"))
            {
                Global.bSmallGiftControl = true;
            }
            else
            {
                Global.bSmallGiftControl = false;
                Debug.Log("strSmallGift error!" + strSmallGift);
            }

            if (strBigGift.Equals("0"))
            {
                Global.bBigGiftControl = false;
            }
            else if (strBigGift.Equals("1"))
            {
                Global.bBigGiftControl = true;
            }
            else
            {
                Global.bBigGiftControl = false;
                Debug.Log("strBigGift error!" + strBigGift);
            }

            // The ad switches are inverted: "0" for OpenAds or CloseBannerAds shows those ads, and
            // any other value hides them.
            if (strOpenAds.Equals("0"))
            {
                Global.ShowAds = true;
            }
            else
            {
                Global.ShowAds = false;
            }

            if (CloseBannerAds.Equals("0"))
            {
                Debug.Log("Bannerads==" + CloseBannerAds);
                Global.ShowBannerAds = true;
            }
            else
            {
                Debug.Log("Bannerads===" + CloseBannerAds);
                Global.ShowBannerAds = false;
            }

            // CloseCertification "1" hides the certification UI; any other value shows it.
            if (CloseCertification.Equals("1"))
            {
                Debug.Log("CloseCertificationUI==" + CloseCertification);
                Global.showCertificationUI = false;
            }
            else
            {
                Global.showCertificationUI = true;
            }

            // VideoPoint works the other way round: only "1" enables videoadPoint.
            if (closevideoPoint.Equals("1"))
            {

                Global.videoadPoint = true;
            }
            else
            {
                Debug.Log("closeVideoPoint==" + closevideoPoint);
                Global.videoadPoint = false;
            }

            if (strRongyu.Equals("1"))
            {
                Global.RongyuShow = true;
            }
            else if (strRongyu.Equals("0"))
            {
                Global.RongyuShow = false;
            }
            else
            {
                // Unlike most switches here, an unrecognised Rongyu value defaults to showing.
                Global.RongyuShow = true;
                Debug.Log("strRongyu error!" + strRongyu);
            }

            // The gift display strings replace the Global values only when non-empty; otherwise
            // the previous ones stay.
            if (!string.IsNullOrEmpty(strLibaoShow1))
            {
                Global.LibaoFirstShow = strLibaoShow1;
            }
            else
            {
                Debug.Log("strLibaoShow1 error" + strLibaoShow1);
            }

            if (!string.IsNullOrEmpty(strlibaoShow2))
            {
                Global.LibaoSecondShow = strlibaoShow2;
            }
            else
            {
                Debug.Log("strlibaoShow2 error" + strlibaoShow2);
            }

            // ShareOpen "1" enables sharing; "0" or any other value disables it, logging the
            // unexpected case.
            if (ShareOpen.Equals("1"))
            {
                Global.ShareControl = true;
                Debug.Log("shareopen11111");
            }
            else if (ShareOpen.Equals("0"))
            {
                Global.ShareControl = false;
                Debug.Log("shareopen0000");
            }
            else
            {
                Global.ShareControl = false;
                Debug.Log("ShareOpen error!" + ShareOpen);
            }

            // ToWeiXin accepts 0, unlike the reward counts; only negative values leave WeiXinid
            // unchanged.
            if (ToWeiXin >= 0)
            {
                Global.WeiXinid = ToWeiXin;
            }

            // isCloseVideoAdsTips "0" shows the video-ad tips; "1", any other value, or an absent
            // key hides them.
            if (isTipsSwitch.Equals("0"))
            {
                Global.isShowVideoAdsTips = true;
            }
            else
            {
                Global.isShowVideoAdsTips = false;
            }
        }
        else
        {
            Debug.Log("androidTELVATOSet error! " + strCallBack);
        }
    }

}
