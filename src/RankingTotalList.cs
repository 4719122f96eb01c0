/*
 * Caches leaderboard rows fetched through NetWorkManage for twelve views, chosen by type (1–3),
 * place (1–2) and time (1–2), plus the player's own entry for each view. LoadData records the
 * current view in the _nLoad*Now fields and requests the next page. The callbacks addRankData and
 * addSelfRankData then file results under that view, and RankDataFinished moves the page forward.
 * Those callbacks depend on LoadData having set the current view first. NetWrokFinished shows a
 * message when a request fails and fires m_endCallBack once.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One leaderboard row with fields kept as the strings received. gunType is 1 or 3 when a gun is
/// known, and 0 otherwise.
/// </summary>
public class RankingData
{
    public int gunType;
	public String Num = String.Empty;
	public String Province = String.Empty;
	public String PlayerName = String.Empty;
	public String ScoreNum = String.Empty;
    public String gunName = String.Empty;
    public String gunValue = String.Empty;
}

public class RankingTotalList
{
    public delegate void endFunction();
    public endFunction m_endCallBack;
    private static Dictionary<String, int> ed;
    /// <summary>
    /// Caps the number of stored rows per view and the row number that getRankData accepts.
    /// </summary>
    public int nRankDataMaxNum = 100;
	private Dictionary<String, RankingData> RankDataDictionary = new Dictionary<String, RankingData>();
	private Dictionary<String, RankingData> selfRankDataDictionary = new Dictionary<String, RankingData>();
	/// <summary>
	/// Counts the rows stored per view, using 0-based type, place and time indices. The count is
	/// also the row number given to the next row.
	/// </summary>
	private int[,,] nLoadDataRate = new int[3,2,2];
	/// <summary>
	/// Holds the next page to request for each view, starting at 1. A value of -1 means the server
	/// reported the last page.
	/// </summary>
	private int[,,] nLoadDataPage = {{{1,1},{1,1}},{{1,1},{1,1}},{{1,1},{1,1}}};
	/// <summary>
	/// These stay at -1 until LoadData sets them. The add and finish methods index arrays with
	/// them, so LoadData must run first.
	/// </summary>
	private int _nLoadTypeNow = -1;
	private int _nLoadPlaceNow = -1;
	private int _nLoadTimeNow = -1;
	public RankingTotalList(){}
	
	/// <summary>
	/// The key uses 0-based type, place and time and the row number as given. Example: (2, 1, 2, 5)
	/// becomes "1_0_1_5". Returns null for bad arguments or a missing row. nNum may range from 0 to
	/// nRankDataMaxNum inclusive.
	/// </summary>
	public RankingData getRankData(int nLoadType, int nLoadPlace, int nLoadTime, int nNum)
	{
		if (nLoadType < 1 || nLoadType > 3 || nLoadPlace < 1 || nLoadPlace > 2 ||
		    nLoadTime < 1 || nLoadTime > 2 || nNum < 0 || nNum > nRankDataMaxNum) {
			
			Debug.LogWarning("The function getRankData: nLoadType nLoadPlace or nNum error!");
			return null;
		}		
		
		String str = (nLoadType - 1).ToString() + "_" + (nLoadPlace - 1).ToString() + "_" + (nLoadTime - 1).ToString() + "_" + nNum.ToString();
		if (RankDataDictionary.Count > 0 && RankDataDictionary.ContainsKey(str)) {
			return RankDataDictionary[str];
		}
		return null;
	}
	
	/// <summary>
	/// Same key scheme as getRankData but without a row number, since there is one self entry per
	/// view.
	/// </summary>
	public RankingData getSelfRankData(int nLoadType, int nLoadPlace, int nLoadTime)
	{
		if (nLoadType < 1 || nLoadType > 3 || nLoadPlace < 1 || nLoadPlace > 2 ||
		    nLoadTime < 1 || nLoadTime > 2) {
			Debug.LogWarning("The function getRankData: nLoadType nLoadPlace or nNum error!");
			return null;
		}
		
		String str = (nLoadType - 1).ToString() + "_" + (nLoadPlace - 1).ToString() + "_" + (nLoadTime - 1).ToString();
		if (selfRankDataDictionary.Count > 0 && selfRankDataDictionary.ContainsKey(str)) {
			return selfRankDataDictionary[str];
		}
		return null;
	}
	
	/// <summary>
	/// There is no range check, so arguments outside 1–3, 1–2, 1–2 throw IndexOutOfRangeException.
	/// </summary>
	public int getLoadDataRateNum(int nLoadType, int nLoadPlace, int nLoadTime)
	{
		return nLoadDataRate[nLoadType-1, nLoadPlace-1, nLoadTime-1];
	}
	
	public int getLoadDataPageNum(int nLoadType, int nLoadPlace, int nLoadTime)
	{
		return nLoadDataPage[nLoadType-1, nLoadPlace-1, nLoadTime-1];
	}
	
	
	public bool LoadData(int nLoadType, int nLoadPlace, int nLoadTime)
	{
		_nLoadTypeNow = nLoadType - 1;
		_nLoadPlaceNow = nLoadPlace - 1;
		_nLoadTimeNow = nLoadTime - 1;
		
		// Refuses the request once the view holds nRankDataMaxNum rows or its last page has been
		// seen.
		if (nLoadDataRate[_nLoadTypeNow,_nLoadPlaceNow,_nLoadTimeNow] >= nRankDataMaxNum
		    || nLoadDataPage[_nLoadTypeNow,_nLoadPlaceNow,_nLoadTimeNow] == -1) {
			Debug.LogError("load max");
			return false;
		}
		
		// This key is 1-based, unlike the cache keys. The place part changes neither the request
		// name nor the score sent.
		String str=nLoadType.ToString()+"_"+nLoadPlace.ToString()+"_"+nLoadTime.ToString();
		String loadingstr=String.Empty;
        int nGunType = 0;
        int nSocoreNum = 0;
        switch (str)
        {
            case "1_1_1":
                loadingstr = "GetTodaySnipRank";
                nGunType = 1;
                nSocoreNum = JFPlayerData.Instance.getTodaySnip();
                break;
            case "1_1_2":
                loadingstr = "GetTotalSnipRank";
                nGunType = 1;
                nSocoreNum = JFPlayerData.Instance.getTodaySnip();
                break;
            case "1_2_1":
                loadingstr = "GetTodaySnipRank";
                nGunType = 1;
                nSocoreNum = JFPlayerData.Instance.getTodaySnip();
                break;
            case "1_2_2":
                loadingstr = "GetTotalSnipRank";
                nGunType = 1;
                nSocoreNum = JFPlayerData.Instance.getTodaySnip();
                break;
            case "2_1_1":
                loadingstr = "GetTodayHeadRank";
                nGunType = 1;
                nSocoreNum = JFPlayerData.Instance.getTodayHead();
                break;
            case "2_1_2":
                loadingstr = "GetTotalHeadRank";
                nGunType = 1;
                nSocoreNum = JFPlayerData.Instance.getTodayHead();
                break;
            case "2_2_1":
                loadingstr = "GetTodayHeadRank";
                nGunType = 1;
                nSocoreNum = JFPlayerData.Instance.getTodayHead();
                break;
            case "2_2_2":
                loadingstr = "GetTotalHeadRank";
                nGunType = 1;
                nSocoreNum = JFPlayerData.Instance.getTodayHead();
                break;
            case "3_1_1":
                loadingstr = "GetTodayKillRank";
                nGunType = 3;
                nSocoreNum = JFPlayerData.Instance.getTodayKill();
                break;
            case "3_1_2":
                loadingstr = "GetTotalKillRank";
                nGunType = 3;
                nSocoreNum = JFPlayerData.Instance.getTodayKill();
                break;
            case "3_2_1":
                loadingstr = "GetTodayKillRank";
                nGunType = 3;
                nSocoreNum = JFPlayerData.Instance.getTodayKill();
                break;
            case "3_2_2":
                loadingstr = "GetTotalKillRank";
                nGunType = 3;
                nSocoreNum = JFPlayerData.Instance.getTodayKill();
                break;
            default:
                Debug.Log("LoadData str error!");
                break;
        }
        if (!String.IsNullOrEmpty(loadingstr))
        {
            int nGungId = 0;
            float nGunAttr = 0.0f;
            // The returned text is split on '_' into an id and a value. When there is no gun, 0
            // and 0 are sent.
            String strGunInfo = JFPlayerData.Instance.getBestGunIDByType(nGunType);
            if (strGunInfo != null)
            {
                String[] strAttr = strGunInfo.Split('_');
                nGungId = int.Parse(strAttr[0]);
                nGunAttr = float.Parse(strAttr[1]);
            }
            NetWorkManage.Instance.getRankData(loadingstr, nLoadDataPage[_nLoadTypeNow, _nLoadPlaceNow, _nLoadTimeNow], nSocoreNum, nGungId, nGunAttr);
            return true;
        }
        else
        {        	
        	Debug.LogError("loadingstr str null");
            return false;
        }
    }
	
	/// <summary>
	/// Each row is stored under the current view's row count, so successive calls fill rows 0, 1, 2
	/// and so on. Type indices 0 and 1 map to gun type 1, and index 2 maps to gun type 3. A gun id
	/// of "0" or null leaves the gun fields empty, and getGun receives 0-based indices.
	/// </summary>
	public void addRankData(String strNum, String strProvince, String strPlayerName, String strScoreNum, String strGunId, String strGunValue)
	{
		RankingData tempRankingData = new RankingData();
		tempRankingData.Num = strNum;
		tempRankingData.Province = strProvince;
		tempRankingData.PlayerName = strPlayerName;
		tempRankingData.ScoreNum = strScoreNum;
        int nGunType = 0;
        if (_nLoadTypeNow == 0 || _nLoadTypeNow == 1)
        {
            nGunType = 1;
        }
        else if (_nLoadTypeNow == 2)
        {
            nGunType = 3;
        }
        if (nGunType != 0 && 
            strGunId != null && !strGunId.Equals("0"))
        {
            tempRankingData.gunName = TSingleton<GunDataManage>.Instance.getGun(nGunType - 1, int.Parse(strGunId) - 1).m_gunName;
            tempRankingData.gunType = nGunType;
        }
        else
        {
            tempRankingData.gunName = String.Empty;
            tempRankingData.gunType = 0;
        }        
        tempRankingData.gunValue = strGunValue;
		String str = _nLoadTypeNow.ToString() + "_" + _nLoadPlaceNow.ToString() + 
			"_" + _nLoadTimeNow.ToString() + "_" + nLoadDataRate[_nLoadTypeNow, _nLoadPlaceNow, _nLoadTimeNow].ToString();
		
		if (RankDataDictionary.ContainsKey(str)) {
			RankDataDictionary[str] = tempRankingData;
		} else {
			RankDataDictionary.Add(str,tempRankingData);
		}
		nLoadDataRate[_nLoadTypeNow,_nLoadPlaceNow,_nLoadTimeNow]++;
	}	

	/// <summary>
	/// Overwrites the self entry for the current view. A strbLast of "1" marks the last page, after
	/// which LoadData refuses further requests for that view.
	/// </summary>
	public void addSelfRankData(String strMyselfNum, String strScore, String strName, String strbLast)
	{		
		String str = _nLoadTypeNow.ToString() + "_" + _nLoadPlaceNow.ToString() + 
			"_" + _nLoadTimeNow.ToString();
		
		RankingData tempSelfRankingData = new RankingData();
		tempSelfRankingData.Num = strMyselfNum;
		tempSelfRankingData.PlayerName = strName;
		tempSelfRankingData.ScoreNum = strScore;
		if (selfRankDataDictionary.ContainsKey(str)) {
			selfRankDataDictionary[str] = tempSelfRankingData;
		} else {
			selfRankDataDictionary.Add(str,tempSelfRankingData);
		}
        if (strbLast.Equals("1"))
        {
            nLoadDataPage[_nLoadTypeNow, _nLoadPlaceNow, _nLoadTimeNow] = -1;                   
        }
	}
	
	public void RankDataFinished(Boolean bFinished)
	{
		// The page moves forward only when the request succeeded and the last page has not yet
		// been reached.
		if (bFinished && nLoadDataPage[_nLoadTypeNow,_nLoadPlaceNow,_nLoadTimeNow] != -1) {
			nLoadDataPage[_nLoadTypeNow,_nLoadPlaceNow,_nLoadTimeNow] ++;
		}
		NetWrokFinished(bFinished);
	}
	
	/// <summary>
	/// An empty or null name is ignored, and in that case the callback is not stored.
	/// </summary>
	public void ChangeName(String strName, endFunction endCallBack)
	{
		if (!String.IsNullOrEmpty(strName)) {
			m_endCallBack = endCallBack;
			NetWorkManage.Instance.ChangeSelfName(strName);
		}
	}

	/// <summary>
	/// On success, the new name is written into every cached self entry across all views.
	/// </summary>
	public void ChangeNameFinished(Boolean bFinished, String strName)
	{
		if (bFinished) {
			foreach (String str in selfRankDataDictionary.Keys) {
				if (selfRankDataDictionary[str] != null) {
					selfRankDataDictionary[str].PlayerName = strName;
				}
			}
		}
		NetWrokFinished(bFinished);
	}

	/// <summary>
	/// Shows a network-error message on failure. The callback is cleared after it runs, so it fires
	/// once per request.
	/// </summary>
	private void NetWrokFinished(Boolean bFinished)
	{
		if (!bFinished) {
            UISwitchInputControl.getInstance.UIS_ShowAttrMessage(5, "网络不给力呀！");
		}
		if (m_endCallBack != null) {
			m_endCallBack();
			m_endCallBack = null;
		}
	}
}
