using UnityEngine;
using System;
using System.Text;

#if UNITY_ANDROID
#endif 

public partial class JFPlayerData
{
	public void AndroidCallBack(string strCallBack)
	{
		Debug.Log("cb======"+strCallBack);
        char[] tmpChar = new char[1] { '%' };
        string[] cb = strCallBack.Split(tmpChar);

        int id_client = int.Parse(cb[0]);
        string receipt = cb[1];
        string path = cb[2];
		
		_nPayID = id_client;
		if(path.Equals("1"))
		{
			//支付成功 发放奖励
			buySuccess(_nPayID, receipt);
            _tmpPayID = _nPayID;
			_nPayID = -1;
		}
        else
        {
            NetWorkManage.Instance.JF_SetOrderState(Instance.GetLostOrderId(), int.Parse(path));
            Instance.CheckLostOrder();

            string strMsg = null;
            if (path.Equals("0"))
            {
                strMsg = "支付取消！";
            }
            else
            {
                strMsg = "支付失败！";
            }

            if (!"SANWANG".Equals("VIVO"))
            {
				if (UISwitchInputControl.getInstance != null)
				{
					UISwitchInputControl.getInstance.closeLoading();
					UISwitchInputControl.getInstance.ShowMessage(1, strMsg, 0);
				}
				else if (UIInputControl.getInstance != null)
				{
					UIInputControl.getInstance.closeLoading();
				}
            }
            if (m_payCallBack != null)
            {
                m_payCallBack = null;
            }
            if (Global.bCloseBtnCntrol && m_rmbCallBack != null)
            {
                m_rmbCallBack();
                m_rmbCallBack = null;
            }
        }
        m_RMBBuying = false;
    }
	
	public void CheckMissingOrder()
	{
		Debug.Log("CheckMissingOrder --- m_isFirstEnterGame = " + m_isFirstEnterGame);
        if (m_isFirstEnterGame)
        {
            m_isFirstEnterGame = false;
            JFPlayerData.Instance.CheckLostOrder();
        }
	}

    public void AndroidBuySucCheck(string strType)
    {
        if (strType.Equals("1"))
        {
            _tmpPayID = -1;
        }
        else if (strType.Equals("-2"))
        {
            NetWorkManage.Instance.BuySucCall(_tmpPayID.ToString());
        }
        else
        {
            Debug.Log("buy check error:" + strType + "==" + _tmpPayID.ToString());
            _tmpPayID = -1;
        }
    }
	
	public void getChminiCard(string strReceipt){
		if(!string.IsNullOrEmpty(strReceipt)){
			_strReceipt = strReceipt;
			addPayPurcharse("-1","-1" , _strReceipt, "0");
			NetWorkManage.Instance.getChminiCard2(strReceipt);
		}else{
			if(UISwitchInputControl.getInstance != null){
				UISwitchInputControl.getInstance.closeLoading();
				UISwitchInputControl.getInstance.ShowMessage(1,"网络链接错误,请稍后再次尝试！",0);
			}else if(UIInputControl.getInstance != null){
				UIInputControl.getInstance.closeLoading();
				UIInputControl.getInstance.ShowMessage("网络链接错误,请稍后再次尝试！", 6, 0);
			}
		}
	}
	
	public void ChminiCard2Finished(bool bFinished ,string strType, string strService){
		if(bFinished){
			if(strType.Equals("1")){
                if (PlayerPrefs.HasKey("ProvideContentReceipt"))
                {
                    string tmpReceipt = PlayerPrefs.GetString("ProvideContentReceipt");
                    if (!tmpReceipt.Equals("0"))
                    {
                        if (_strReceipt.Equals(tmpReceipt))
                        {
                            PlayerPrefs.SetString("ProvideContentReceipt", "0");
                        }
                    }
                }
				getServicePayPurcharse(strService);
				sendPayPurcharse();
				_strReceipt = null;
				nChminiCardFNum = 0;
				if(UISwitchInputControl.getInstance != null){
					UISwitchInputControl.getInstance.closeLoading();
					UISwitchInputControl.getInstance.ShowDialog("正在请求服务器验证，请保持网络畅通");
				}
			}else if(strType.Equals("-1") && nChminiCardFNum < 6){
				nChminiCardFNum ++;
				NetWorkManage.Instance.getChminiCard2(_strReceipt);
			}else{
                if (PlayerPrefs.HasKey("ProvideContentReceipt"))
                {
                    string tmpReceipt = PlayerPrefs.GetString("ProvideContentReceipt");
                    if (!tmpReceipt.Equals("0"))
                    {
                        if (_strReceipt.Equals(tmpReceipt))
                        {
                            PlayerPrefs.SetString("ProvideContentReceipt", "0");
                        }
                    }
                }
				_strReceipt = null;
				nChminiCardFNum = 0;
				subPayPurcharse();
				if(UIInputControl.getInstance != null){
					UIInputControl.getInstance.closeLoading();
				}else if(UISwitchInputControl.getInstance != null){
					UISwitchInputControl.getInstance.closeLoading();
				}
			}
		}else{
            nChminiCardFNum = 0;
			if(UIInputControl.getInstance != null){
				UIInputControl.getInstance.closeLoading();
			}else if(UISwitchInputControl.getInstance != null){
				UISwitchInputControl.getInstance.closeLoading();
			}
		}
	}
	
	public void getChminiCard(string strPayID, string strServiceID, string strReceipt){
		if(!string.IsNullOrEmpty(strServiceID)){
			addPayPurcharse(strPayID,strServiceID , strReceipt, "0");
			NetWorkManage.Instance.getChminiCard(strServiceID,strReceipt);
			if(UISwitchInputControl.getInstance != null){
				UISwitchInputControl.getInstance.closeLoading();
				UISwitchInputControl.getInstance.ShowDialog("正在请求服务器验证，请保持网络畅通");
				int index = int.Parse(strPayID);
				if(index >= 12 && index <= 13){
					index = index - 11;
				}else if(index >= 20 && index <= 22){
					index = index - 17;
				}else if(index == 24){
					index = 6;
				}else{
					index = - 1;
				}
				if(index != -1){
					UISwitchInputControl.getInstance.SetLiBaoXinShouItem(index-1,false);
				}
			}
		}else{
			if(UISwitchInputControl.getInstance != null){
				UISwitchInputControl.getInstance.closeLoading();
				UISwitchInputControl.getInstance.ShowMessage(1,"网络链接错误,请稍后再次尝试！",0);
			}else if(UIInputControl.getInstance != null){
				UIInputControl.getInstance.closeLoading();
				UIInputControl.getInstance.ShowMessage("网络链接错误,请稍后再次尝试！", 6, 0);
			}
		}
	}
	
	public void ChminiCardFinished(bool bFinished ,string strType){
		if(bFinished){
			if(strType.Equals("1")){
				nChminiCardFNum = 0;
				sendPayPurcharse();
                if (PlayerPrefs.HasKey("ProvideContentReceipt"))
                {
                    string tmpReceipt = PlayerPrefs.GetString("ProvideContentReceipt");
                    if (!tmpReceipt.Equals("0"))
                    {
                        string data = getPayPurcharse();
                        if (data != null)
                        {
                            char[] tmpChar = new char[1] { '_' };
                            string[] cb = data.Split(tmpChar);
                            if (cb[2].Equals(tmpReceipt))
                            {
                                PlayerPrefs.SetString("ProvideContentReceipt", "0");
                            }
                        }
                    }
                }
			}else{
				if(strType.Equals("-4") || strType.Equals("-5")){
					if(nChminiCardFNum < 6){
						nChminiCardFNum ++;
						string data = getPayPurcharse();
						if(data != null){
							char[] tmpChar = new char[1] { '_' };
							string[] cb = data.Split(tmpChar);
							NetWorkManage.Instance.getChminiCard(cb[1] ,cb[2]);
						}
						return;
					}
				}
				nChminiCardFNum = 0;
				string data1 = getPayPurcharse();
				if(!string.IsNullOrEmpty(data1)){
					char[] tmpChar = new char[1] { '_' };
					string[] cb = data1.Split(tmpChar);
					int index = int.Parse(cb[0]);
					if(index >= 12 && index <= 13){
						index = index - 11;
					}else if(index >= 20 && index <= 22){
						index = index - 17;
					}else if(index == 24){
						index = 6;
					}else{
						index = - 1;
					}
					if(index != -1 && UISwitchInputControl.getInstance != null){
						UISwitchInputControl.getInstance.SetLiBaoXinShouItem(index-1,true);
					}
				}
                if (PlayerPrefs.HasKey("ProvideContentReceipt"))
                {
                    string tmpReceipt = PlayerPrefs.GetString("ProvideContentReceipt");
                    if (!tmpReceipt.Equals("0"))
                    {
                        if (!string.IsNullOrEmpty(data1))
                        {
                            char[] tmpChar = new char[1] { '_' };
                            string[] cb2 = data1.Split(tmpChar);
                            if (cb2[2].Equals(tmpReceipt))
                            {
                                PlayerPrefs.SetString("ProvideContentReceipt", "0");
                            }
                        }
                    }
                }
				subPayPurcharse();
				if(UIInputControl.getInstance != null){
					UIInputControl.getInstance.closeLoading();
				}
			}
		}else{
            nChminiCardFNum = 0;
			if(UIInputControl.getInstance != null){
				UIInputControl.getInstance.closeLoading();
			}
		}
	}
	
	private void ChangeBuyStatus(string strPayID){
		if(!string.IsNullOrEmpty(strPayID)){
			NetWorkManage.Instance.ChangeBuyStatus(strPayID);
		}
	}
	
	
	public void addPayPurcharse(string strPayID, string strServiceID, string strReceipt,string strSend){
		string data = getAndroidPayPurcharse();
		if(data.Equals("0")){
			data = strPayID + "_" + strServiceID + "_" + strReceipt + "_" + strSend + "_0";
		}else{
			data += ("," + strPayID + "_" + strServiceID + "_" + strReceipt + "_" + strSend + "_0");
		}
		setAndroidPayPurcharse(data);
	}
	
	public string getPayPurcharse(){
		string data = getAndroidPayPurcharse();
		if( string.IsNullOrEmpty(data) || data == "0"){
			return null;
		}else{
			char[] tmpChar = new char[1] { ',' };
			string[] data1 = data.Split(tmpChar);
			if(data1.Length > 0){
				return data1[0];
			}
		}
		return null;
	}
	
	public void subPayPurcharse(){
		string data = getAndroidPayPurcharse();
		if( string.IsNullOrEmpty(data) || data == "0"){
			return;
		}else{
			string data1 = "0";
			char[] tmpChar = new char[1] { ',' };
			string[] data2 = data.Split(tmpChar);
			if(data2.Length > 1){
				data1 = data2[1];
				for(int i = 2; i < data2.Length ; i++){
					data1 += ("," + data2[i]);
				}
			}
			setAndroidPayPurcharse(data1);
		}
	}
	
	public void setPayPurcharse(){
		string data = getAndroidPayPurcharse();
		if( string.IsNullOrEmpty(data) || data == "0"){
			return;
		}else{
			char[] tmpChar = new char[1] { ',' };
			string[] data2 = data.Split(tmpChar);
			if(data2.Length > 0){
				char[] tmpChar1 = new char[1] { '_' };
				string[] data1 = data2[0].Split(tmpChar1);
				int cout = int.Parse(data1[4]) + 1;
				data1[4] = cout.ToString();
				string tmpData = data1[0];
				for(int i = 1; i < data1.Length ; i++){
					tmpData += ("_" + data1[i]);
				}
				data2[0] = tmpData;
				string tmpData2 = data2[0];
				for(int i = 1; i < data2.Length ; i++){
					tmpData2 += ("," + data2[i]);
				}
				setAndroidPayPurcharse(tmpData2);
			}
		}
	}
	
	public void sendPayPurcharse(){
		string data = getAndroidPayPurcharse();
		if( string.IsNullOrEmpty(data) || data == "0"){
			return;
		}else{
			char[] tmpChar = new char[1] { ',' };
			string[] data2 = data.Split(tmpChar);
			if(data2.Length > 0){
				char[] tmpChar1 = new char[1] { '_' };
				string[] data1 = data2[0].Split(tmpChar1);
				data1[3] = "1";
				string tmpData = data1[0];
				for(int i = 1; i < data1.Length ; i++){
					tmpData += ("_" + data1[i]);
				}
				data2[0] = tmpData;
				string tmpData2 = data2[0];
				for(int i = 1; i < data2.Length ; i++){
					tmpData2 += ("," + data2[i]);
				}
				setAndroidPayPurcharse(tmpData2);
			}
		}
	}
	
	public void getServicePayPurcharse(string strService){
		string data = getAndroidPayPurcharse();
		if( string.IsNullOrEmpty(data) || data == "0"){
			return;
		}else{
			char[] tmpChar = new char[1] { ',' };
			string[] data2 = data.Split(tmpChar);
			if(data2.Length > 0){
				char[] tmpChar1 = new char[1] { '_' };
				string[] data1 = data2[0].Split(tmpChar1);
				if(data1[1].Equals("-1")){
					data1[1] = strService;
				}
				string tmpData = data1[0];
				for(int i = 1; i < data1.Length ; i++){
					tmpData += ("_" + data1[i]);
				}
				data2[0] = tmpData;
				string tmpData2 = data2[0];
				for(int i = 1; i < data2.Length ; i++){
					tmpData2 += ("," + data2[i]);
				}
				setAndroidPayPurcharse(tmpData2);
			}
		}
	}
	
	public void getBuyStatus(){
		string data = getPayPurcharse();
		if(data != null && !bGettingStatus){
			bGettingStatus = true; 
			char[] tmpChar = new char[1] { '_' };
			string[] data1 = data.Split(tmpChar);
			setPayPurcharse();
			NetWorkManage.Instance.getBuyStatus(data1[0]);
		}else{
			if(UISwitchInputControl.getInstance != null){
				UISwitchInputControl.getInstance.closeLoading();
				UISwitchInputControl.getInstance.ShowMessage(1,"网络链接错误,请稍后再次尝试！",0);
			}else if(UIInputControl.getInstance != null){
				UIInputControl.getInstance.closeLoading();
				UIInputControl.getInstance.ShowMessage("网络链接错误,请稍后再次尝试！", 6, 0);
			}
		}
	}
	
	public void getBuyStatusFinished(bool bFinished, string strType, string strBuy){
		if(bFinished){
			buySuccess(int.Parse(strBuy), string.Empty);
			string data = getPayPurcharse();
			if(data != null){
				char[] tmpChar = new char[1] { '_' };
				string[] data1 = data.Split(tmpChar);
				ChangeBuyStatus(data1[0]);
				subPayPurcharse();
			}
			if(UIInputControl.getInstance != null){
				UIInputControl.getInstance.closeLoading();
			}
		}else{
			if(strType.Equals("-2") || strType.Equals("-5")){
			}else{
				if(UISwitchInputControl.getInstance != null){
					string data = getPayPurcharse();
					if(!string.IsNullOrEmpty(data)){
						char[] tmpChar = new char[1] { '_' };
						string[] cb = data.Split(tmpChar);
						int index = int.Parse(cb[0]);
						if(index >= 12 && index <= 13){
							index = index - 11;
						}else if(index >= 20 && index <= 22){
							index = index - 17;
						}else if(index == 24){
							index = 6;
						}else{
							index = - 1;
						}
						if(index != -1){
							UISwitchInputControl.getInstance.SetLiBaoXinShouItem(index-1,true);
						}
					}
					UISwitchInputControl.getInstance.ShowMessage(1,"支付失败，账号或密码错误，请重新输入！",0);
				}
				subPayPurcharse();
				if(UIInputControl.getInstance != null){
					UIInputControl.getInstance.closeLoading();
					UIInputControl.getInstance.ShowMessage("支付失败，账号或密码错误，请重新输入！", 6, 0);
				}
			}
		}
		bGettingStatus = false;
	}
	
	public void GetShareInfo(ShareItem share){
        shareItem = share;
        NetWorkManage.Instance.getShareInfo();   
	}
	
	public void GetShareInfoFinished(bool bFinished, ShareData data){
        if (shareItem != null)
        {
            shareItem.getShareFinished(bFinished, data);
            shareItem = null;
        }
        else if (UISwitchInputControl.getInstance)
        {
			UISwitchInputControl.getInstance.ShowMessage(1,"网络链接错误,请稍后再次尝试！",0);
			UISwitchInputControl.getInstance.closeLoading();
        }
	}
    
    public void ChangeUserProvince(string strProvince)
    {
        NetWorkManage.Instance.ChangeUserProvince(strProvince);
    }

	public bool GetNoticeInfo(string strKey){
		Debug.Log("---GetNoticeInfo:" + strKey + ",--------------:" + NoticeItems.Count);
        if (NoticeItems.Count == 0)
        {
            Debug.Log("-----------wj-------NoticeInit");
            bNoticeFirst = true;
            LoginUserData();
            return true;
        }
		if(NoticeItems.ContainsKey(strKey)){
            if (NoticeItems[strKey].bLoaded)
            {
                NoticeManage.getInstance.addNoticeRightItem(NoticeItems[strKey]);
                NoticeManage.getInstance.getNoticeInfoFinished(true);
            }
            else
            {
                tmpNoticeKey = strKey;
                NetWorkManage.Instance.getNoticeInfo(NoticeItems[strKey].ID);
                return true;
            }
		}else{
			NoticeManage.getInstance.getNoticeInfoFinished(false);
		}
		return false;
	}
    
    
    public void setNoticeData(string strID, string strLt, string strNt, string strSt, string strIh, string strTi, string strMd, string strDes, string strIg){
        setNoticeData(strID, strLt, strNt, strSt, strIh, strTi, strMd, strDes, strIg, null, null, null, null, null, null, null, null, null);
    }

	public void setNoticeData (string strID, string strIt, string strNt, string strSt, string strIh, string strTi, string strMd, string strDes, string strIg, string strM, string strC, string strT, string strB, string strSl, string strSp, string strMe, string strL, string strG)
	{
        NoticeDataGet tmpGet;
        if (string.IsNullOrEmpty(strM) || string.IsNullOrEmpty(strC) || string.IsNullOrEmpty(strT) || string.IsNullOrEmpty(strB) || string.IsNullOrEmpty(strSl) ||
            string.IsNullOrEmpty(strSp) || string.IsNullOrEmpty(strMe) || string.IsNullOrEmpty(strL) || string.IsNullOrEmpty(strG))
        {
            tmpGet = null;
        }
        else
        {
            tmpGet = new NoticeDataGet(strM, strC, strT, strB, strSl, strSp, strL, strMe, strG);
        }
		NoticeItemInfo item = new NoticeItemInfo (strID, strIt, strNt, strSt, strTi, strMd, strDes, strIg, tmpGet);
		item.key = tmpNoticeKey;
        tmpNoticeKey = null;
        item.bLoaded = true;
		NoticeItems [item.key] = item;
        NoticeManage.getInstance.addNoticeRightItem(item);
	}

    public void addNoticeLeftInfo(string strID, string strIt, string strNt, string strSt)
    {
        m_NoticeLeftID ++;
        NoticeItemInfo item = new NoticeItemInfo (strID, strIt, strNt, strSt, null, null, null, null, null);
        item.key = m_NoticeLeftID.ToString();
        NoticeItems.Add (item.key, item);
    }
	
	public void GetNoticeInfoFinished(bool bFinished){
		NoticeManage.getInstance.getNoticeInfoFinished(bFinished);
	}
	
	public void GetNoticeGoods(string strKey){
		if(NoticeItems.ContainsKey(strKey)){
			tmpNoticeGetKey = strKey;
			NetWorkManage.Instance.getNoticeGoods(NoticeItems[strKey].ID);
		}else{
			NoticeManage.getInstance.getGoodsFinished(false,null, null);
		}
	}
	
	public void GetNoticeGoodsFinished(bool bFinished, string userId = null, string forbid = null, string type = null){
		if(bFinished){
            addSelfIdentity(null, userId, forbid,null,null,null,null);
			if(type.Equals("1")){
				if(!string.IsNullOrEmpty(tmpNoticeGetKey) && NoticeItems.ContainsKey(tmpNoticeGetKey)){
					NoticeItems[tmpNoticeGetKey].bStatus = false;
					NoticeItemInfo item = NoticeItems[tmpNoticeGetKey];
					if(item.bGetGoods && item.noticeGet != null){
						int cout = 0;
						if(item.noticeGet.m_money > 0){
							cout ++;
						}
						if(item.noticeGet.m_coin > 0){
							cout ++;
						}
						if(item.noticeGet.m_targetfind > 0){
							cout ++;
						}
						if(item.noticeGet.m_bombNum > 0){
							cout ++;
						}
						if(item.noticeGet.m_slowTime > 0){
							cout ++;
						}
						if(item.noticeGet.m_specialBullet > 0){
							cout ++;
						}
						if(item.noticeGet.m_libao > 0){
							cout ++;
						}
						if(item.noticeGet.m_Energy > 0){
							cout ++;
						}
						if(!item.noticeGet.m_gun.Equals("0")){
							cout ++;
						}
						string[] strGoods = new string[cout];
						int nCout = 0;
						if(item.noticeGet.m_money > 0){
                            getGoods(7, item.noticeGet.m_money, string.Empty);
							strGoods[nCout++] = "6-" + item.noticeGet.m_money;
						}
						if(item.noticeGet.m_coin > 0){
                            getGoods(6, item.noticeGet.m_coin, string.Empty);
							strGoods[nCout++] = "5-" + item.noticeGet.m_coin;
						}
						if(item.noticeGet.m_targetfind > 0){
                            getGoods(4, item.noticeGet.m_targetfind, string.Empty);
							strGoods[nCout++] = "3-" + item.noticeGet.m_targetfind;
						}
						if(item.noticeGet.m_bombNum > 0){
                            getGoods(1, item.noticeGet.m_bombNum, string.Empty);
							strGoods[nCout++] = "0-" + item.noticeGet.m_bombNum;
						}
						if(item.noticeGet.m_slowTime > 0){
                            getGoods(3, item.noticeGet.m_slowTime, string.Empty);
							strGoods[nCout++] = "2-" + item.noticeGet.m_slowTime;
						}
						if(item.noticeGet.m_specialBullet > 0){
                            getGoods(2, item.noticeGet.m_specialBullet, string.Empty);
							strGoods[nCout++] = "1-" + item.noticeGet.m_specialBullet;
						}
						if(item.noticeGet.m_libao > 0){
                            getGoods(9, item.noticeGet.m_libao, string.Empty);
							strGoods[nCout++] = "9-" + item.noticeGet.m_libao;
						}
						if(item.noticeGet.m_Energy > 0){
                            getGoods(8, item.noticeGet.m_Energy, string.Empty);
							strGoods[nCout++] = "7-" + item.noticeGet.m_Energy;
						}
						if(!item.noticeGet.m_gun.Equals("0")){
                            getGoods(10, 1, item.noticeGet.m_gun);
							strGoods[nCout++] = "10-" + item.noticeGet.m_gun;
						}
                        SaveDataThread();
						NoticeManage.getInstance.getGoodsFinished(true, type, strGoods);
						return;		
					}
				}
			}  
		}
		NoticeManage.getInstance.getGoodsFinished(false, type, null);
	}
		
	public void GiveReward(string[] award)
	{
		int nLenth = award.Length;
		int[] strID = new int[nLenth];
		int[] nNum = new int[nLenth];
		string strTmp = null ;
		int nIndex = 0;
		for(int i = 0; i < nLenth; i++){
			char[] strtmpC= new char[1] { '-' };
			string[] stmp = award[i].ToString().Split(strtmpC);
			strID[i] = int.Parse(stmp[0]); 
			if(stmp[0].Equals("10")){
				strTmp = stmp[1];
			}else{
				nNum[nIndex] = int.Parse(stmp[1]);
				nIndex ++;
			}
		}
        for (int j = 0; j < strID.Length; j++)
        {
            Debug.Log(j + "goods==" + strID[j]);
        }
		
		if(nLenth == 1 && strID[0] == (int)EnumDayaWards.DayaWards_LiBao){
			UISwitchInputControl.getInstance.showGetGoods(strID,nNum,1);
		}else if(nLenth == 1 && strID[0] == (int)EnumDayaWards.DayaWards_Gun && strTmp != null){
			char[] strtmpC2 = new char[1] { ',' };
			string[] strtmpStr= strTmp.Split(strtmpC2);
			int[] strIDNub = new int[2];
			strIDNub[0] = int.Parse(strtmpStr[0]); 
			strIDNub[1] = int.Parse(strtmpStr[1]); 
			UISwitchInputControl.getInstance.showGetGoods(strID,strIDNub,2);
		}else if(nLenth > 1 && !string.IsNullOrEmpty(strTmp)){
			char[] strtmpC3 = new char[1] { ',' };
			string[] strtmpStr1 = strTmp.Split(strtmpC3);
			int[] strIDNub1 = new int[2];
			strIDNub1[0] = int.Parse(strtmpStr1[0]); 
			strIDNub1[1] = int.Parse(strtmpStr1[1]); 
			UISwitchInputControl.getInstance.showGetGoods(strID,strIDNub1,2);
			int[] fGoodsID1 = new int[strID.Length -1];
			int index = 0;
			for(int t = 0; t < strID.Length; t++){
				if(strID[t] != (int)EnumDayaWards.DayaWards_Gun){
					fGoodsID1[index] = strID[t];
					index ++;
				}
			}
			UISwitchInputControl.getInstance.showGetGoods(fGoodsID1,nNum,0);
		}else{
			UISwitchInputControl.getInstance.showGetGoods(strID,nNum,0);
		}
	}
	
	public void Login(){
		NetWorkManage.Instance.Login();
	}
	
	public void LoginFinished(bool bFinished, bool bFinishCallBack = false, string strUID = null, string strURL = null, string strInvitecode = null, string strInvitenum = null, string strInvitelevel = null, string strBeinvited = null, string strFouceServiceTime = null){
        Debug.Log("----LoginFinished---");
		if(bFinished){
            addSelfIdentity(strUID, null, null, strURL, null, null, null);
			addSelfIdentity2(strInvitecode,strInvitenum,strInvitelevel,strBeinvited);
            FouceLogin = true;
			if(!string.IsNullOrEmpty(strFouceServiceTime) && strFouceServiceTime.Equals("1")){
				FouceServiceTime = true;
			}else{
				FouceServiceTime = false;
			}
		}else if(bFinishCallBack){
			if(UISwitchInputControl.getInstance != null){
				UISwitchInputControl.getInstance.closeLoading();
				UISwitchInputControl.getInstance.ShowMessage(1,"网络链接错误,请稍后再次尝试！",0);
			}else if(UIInputControl.getInstance != null){
				UIInputControl.getInstance.closeLoading();
				UIInputControl.getInstance.ShowMessage("网络链接错误,请稍后再次尝试！", 6, 0);
			}
		}
	}
	
	public void GetSurprise(string strCode){
        string strGUID = "0";
        if (PlayerPrefs.HasKey("CDKGUID"))
        {
            Debug.Log("CDKGUID" + PlayerPrefs.GetString("CDKGUID"));
            strGUID = PlayerPrefs.GetString("CDKGUID");
        }
        else
        {
            strGUID = Guid.NewGuid().ToString("N");
            Debug.Log("CDKGUID" + strGUID);
            PlayerPrefs.SetString("CDKGUID", strGUID);
        }
        NetWorkManage.Instance.GetSurprise(strCode, strGUID);
	}

    public void GetJFCDK(string rewardStr)
    {
        Debug.Log("rewardStr==" + rewardStr);
        char[] charSpit = new char[1] { ';' };
        string[] rewards = rewardStr.Split(charSpit);

        int length = rewards.Length / 2;
        string[] awards = new string[length];

        //设置信息
        for (int i = 0; i < length; i++)
        {
            string itemID = rewards[i * 2];
            string itemNum = rewards[i * 2 + 1];

            if (itemID == "1001")//钻石
            {
                getGoods(7, int.Parse(itemNum), string.Empty);
                awards[i] = "6-" + itemNum;
            }
            if (itemID == "1002")//金币
            {
                getGoods(6, int.Parse(itemNum), string.Empty);
                awards[i] = "5-" + itemNum;
            }
            if (itemID == "1006")//全屏攻击
            {
                getGoods(4, int.Parse(itemNum), string.Empty);
                awards[i] = "3-" + itemNum;
            }
            if (itemID == "1003")//bomb
            {
                getGoods(1, int.Parse(itemNum), string.Empty);
                awards[i] = "0-" + itemNum;
            }
            if (itemID == "1005")//减速
            {
                getGoods(3, int.Parse(itemNum), string.Empty);
                awards[i] = "2-" + itemNum;
            }
            if (itemID == "1004")//狙击
            {
                getGoods(2, int.Parse(itemNum), string.Empty);
                awards[i] = "1-" + itemNum;
            }
            if (itemID == "3000")
            {
                getGoods(9, int.Parse(itemNum), string.Empty);       //礼包
                awards[i] = "9-" + itemNum;
            }
            if (itemID == "1007")
            {
                getGoods(8, int.Parse(itemNum), string.Empty);       //能量
                awards[i] = "7-" + itemNum;
            }

            if (itemID == "2000")
            {
                getGoods(10, 1, itemNum);      //炮台
                awards[i] = "10-" + itemNum;
            }
        }

        for (int i = 0; i < awards.Length; i++)
        {
            Debug.Log(i + "award==" + awards[i]);
        }
       
        SaveDataThread();

        Instance.GiveReward(awards);
    }
	
	public void GetSurpriseFinished(bool bFinished, string strRecode = null, string strType = null, string strNum = null){
		string strTip = null;
		if(bFinished){
			if(strRecode.Equals("-1")){
				strTip = "兑换错误,请重新输入礼品码！";
			}else if(strRecode.Equals("-2")){
				strTip = "兑换错误,礼品码已领取！";
			}else if(strRecode.Equals("1")){
				int numGet = 0;
				if(string.IsNullOrEmpty(strType)){
					strType = "-1";
				}
				if(string.IsNullOrEmpty(strNum)){
					numGet = -1;
				}else{
					numGet = int.Parse(strNum);
				}
				if(strType.Equals("1")){
					getGoods(6,numGet,string.Empty);
					if(UISwitchInputControl.getInstance != null){
						UISwitchInputControl.getInstance.showGetGoods(new int[]{5}, new int[]{numGet}, 0);	
					}
				}else if(strType.Equals("2")){
					getGoods(7,numGet,string.Empty);
					if(UISwitchInputControl.getInstance != null){
						UISwitchInputControl.getInstance.showGetGoods(new int[]{6}, new int[]{numGet}, 0);	
					}
				}	
				if(UISwitchInputControl.getInstance != null){
					UISwitchInputControl.getInstance.closeLoading();
				}else if(UIInputControl.getInstance != null){
					UIInputControl.getInstance.closeLoading();
				}
				return;
			}else{
				strTip = "兑换错误,请重新输入礼品码！确保确保网络畅通";
			}
		}else{
			strTip = "兑换错误,请重新输入礼品码！确保确保网络畅通";
		}
		if(UISwitchInputControl.getInstance != null){
			UISwitchInputControl.getInstance.closeLoading();
			UISwitchInputControl.getInstance.ShowMessage(1,strTip,0);
		}else if(UIInputControl.getInstance != null){
			UIInputControl.getInstance.closeLoading();
			UIInputControl.getInstance.ShowMessage(strTip,1,0);
		}
	}
	
	public void ShowAdsByPos(float x = 0, float y = 0, float w = 1, float h = 1)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		string str = string.Format("{0};{1};{2};{3}", x, y, w, h);
        jo.Call("showNativeAds", new object[]{str});
	}
	
	public void CheckLostOrder()
    {
		Debug.Log("CheckLostOrder---------检测丢失订单");
		string lastOrder = PlayerPrefs.GetString("LastOrder", string.Empty);
        if (string.IsNullOrEmpty(lastOrder))
        {
			Debug.Log("CheckLostOrder---------没有未发放订单");
            return;
        }
        char[] charSpit = new char[1] { ',' };
        string[] tmp = lastOrder.Split(charSpit);
		Debug.Log("CheckLostOrder---------" + tmp[0] + "," + tmp[1]);
		lostGoodsId = tmp[1];
        NetWorkManage.Instance.JF_CheckLostOrder(tmp[0]);
    }

	public string GetLostOrderId()
    {
        string lastOrder = PlayerPrefs.GetString("LastOrder", string.Empty);
        if (string.IsNullOrEmpty(lastOrder))
        {
			return string.Empty;
        }
        char[] charSpit = new char[1] { ',' };
        string[] tmp = lastOrder.Split(charSpit);
		return tmp[0];
    }
	
}
