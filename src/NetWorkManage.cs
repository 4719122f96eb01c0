/*
 * Client for the game server. Each public call hands Send its field pairs, and Send prefixes uid
 * and the device id, escapes the values and posts the body to ServerURL plus the call name.
 * WaitRequest waits for the reply, parses it as JSON and calls the callback, passing null on a
 * transport or parse error. Find and Get read optional keys and give null for a missing key or a
 * null reply, which is why callbacks add defaults with ??. The component is built on first
 * Instance use and kept across scene loads, so a scene change doesn't stop its coroutines.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using LitJson;
using DaldeVia;

/// <summary>
/// The game server's client: each call posts its form fields to ServerURL + call name and hands the
/// JSON reply to the callback on JFPlayerData (or GameTELVATOSetting); a null reply is the failure form.
/// </summary>
public class NetWorkManage : MonoBehaviour
{
	/// <summary>
	/// Read once from the GAME_SERVER_URL environment variable, else a fixed local default. Send
	/// trims trailing slashes, so the base may end with one or not.
	/// </summary>
	public static string ServerURL = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8763/";

	private delegate void ReplyFunction(JsonData data);

	private static NetWorkManage mInstance;

	public static NetWorkManage Instance
	{
		get
		{
			if (mInstance == null)
			{
				// Always a new object; one already in a scene is not looked for.
				mInstance = new GameObject("NetWorkManage").AddComponent<NetWorkManage>();
				DontDestroyOnLoad(mInstance.gameObject);
			}
			return mInstance;
		}
	}

	#region 请求
	//fields: name, value, name, value ...; uid and udid go with every request
	private void Send(string strName, ReplyFunction reply, params string[] fields)
	{
		// A missing UID is sent as 0. Values are escaped but field names are appended as given, so
		// names must already be URL-safe.
		StringBuilder sb = new StringBuilder("uid=" + Uri.EscapeDataString(JFPlayerData.Instance.UID ?? "0"));
		sb.Append("&udid=" + Uri.EscapeDataString(SystemInfo.deviceUniqueIdentifier));
		// Fields go in name, value pairs. A trailing name without a value is dropped and a null
		// value is sent empty; for example, fields a, 1, b add only &a=1.
		for (int i = 0; i + 1 < fields.Length; i += 2)
		{
			sb.Append("&" + fields[i] + "=" + Uri.EscapeDataString(fields[i + 1] ?? string.Empty));
		}
		// Base and call name join with exactly one slash between them.
		StartCoroutine(WaitRequest(new LoadRequest(ServerURL.TrimEnd('/') + "/" + strName, sb.ToString(), LoadFileType.JSON), reply));
	}

	private IEnumerator WaitRequest(LoadRequest request, ReplyFunction reply)
	{
		// Checks once per frame until the request is done.
		while (!request.wwwTarget.isDone)
		{
			yield return null;
		}
		JsonData data = null;
		if (string.IsNullOrEmpty(request.wwwTarget.error))
		{
			try
			{
				data = JsonMapper.ToObject(request.wwwTarget.text);
			}
			catch (Exception e)
			{
				Debug.Log("NetWorkManage reply error: " + request.requestURL + " " + e.Message);
			}
		}
		else
		{
			Debug.Log("NetWorkManage error: " + request.requestURL + " " + request.wwwTarget.error);
		}
		// Called exactly once per request, success or not, so each caller's finished callback runs
		// even when the server can't be reached.
		reply(data);
	}

	private static JsonData Find(JsonData data, string strKey)
	{
		// Contains is checked first, so a missing key, a non-object value or a null reply gives
		// null instead of reaching the indexer.
		return data != null && data.IsObject && ((IDictionary)data).Contains(strKey) ? data[strKey] : null;
	}

	private static string Get(JsonData data, string strKey)
	{
		JsonData value = Find(data, strKey);
		// Strings come back as their text and numbers through ToString, so "1".Equals matches both
		// a string and a numeric 1.
		return value != null ? value.ToString() : null;
	}

	#endregion

	#region 用户
	public void Login()
	{
		Send("Login", data =>
		{
			if (data == null)
			{
				JFPlayerData.Instance.LoginFinished(false, true);
				return;
			}
			// Any key the reply lacks is passed on as null.
			JFPlayerData.Instance.LoginFinished(true, true, Get(data, "uid"), Get(data, "url"), Get(data, "invitecode"), Get(data, "invitenum"),
				Get(data, "invitelevel"), Get(data, "beinvited"), Get(data, "fouceServiceTime"));
		}, "sign", JFPlayerData.Instance.m_appNum);
	}

	public void UpdateUserData(UserData updatedata)
	{
		Send("UpdateUserData", data =>
		{
			JFPlayerData jfpd = JFPlayerData.Instance;
			if (data != null)
			{
				jfpd.setUserSelfDataGet(Get(data, "uid"), Get(data, "userid"), Get(data, "forbid"), Get(data, "version"), Get(data, "backdata"), Get(data, "showad"), Get(data, "adurl"), Get(data, "pays"));
				// Card info is set only when the reply carries cardType; the finished call runs
				// either way with the success flag.
				if (Get(data, "cardType") != null)
				{
					jfpd.setCardInfo(Get(data, "cardType"), Get(data, "leftDay"), Get(data, "getCard"));
				}
			}
			jfpd.UpdateUserDataFinished(data != null);
		}, "data", JsonMapper.ToJson(updatedata), "sign", JFPlayerData.Instance.m_appNum);
	}

	//the mail: the notice list (taken while the list is empty) and the awards not yet claimed
	public void getMailData()
	{
		Send("getMailData", data =>
		{
			JFPlayerData jfpd = JFPlayerData.Instance;
			JsonData list = Find(data, "notices"), awards = Find(data, "awards");
			// Notices are taken only while the local list is empty, so fetching again doesn't
			// duplicate them. Awards replace the stored list only when the reply has an awards
			// array.
			bool bNoList = jfpd.NoticeItems.Count == 0;
			for (int i = 0; bNoList && list != null && list.IsArray && i < list.Count; i++)
			{
				jfpd.addNoticeLeftInfo(Get(list[i], "id"), Get(list[i], "title"), Get(list[i], "type"), Get(list[i], "status"));
			}
			if (awards != null && awards.IsArray)
			{
				jfpd.m_UserDataGet.m_UserAward.Clear();
				foreach (JsonData award in awards)
				{
					jfpd.m_UserDataGet.m_UserAward.Add(JsonMapper.ToObject<UserDataGet.UserAward>(award.ToJson()));
				}
			}
			jfpd.MailDataFinished(data != null);
		});
	}

	//claims the first mail award: type 1 it may be taken, 0 not
	public void getAward()
	{
		Send("getAward", data =>
		{
			if (data != null)
			{
				// A reply without type counts as 0, not claimable.
				JFPlayerData.Instance.setAwardDataGet(Get(data, "uid"), Get(data, "userid"), Get(data, "forbid"), Get(data, "type") ?? "0");
			}
			JFPlayerData.Instance.AwardDataFinished(data != null);
		});
	}

	public void getBackUserData()
	{
		Send("getBackUserData", data =>
		{
			JsonData user = Find(data, "data");
			// The backup is applied only when data is a JSON object; anything else, including no
			// reply, reports failure.
			bool bOk = user != null && user.IsObject;
			if (bOk)
			{
				JFPlayerData.Instance.setBackUserData(JsonMapper.ToObject<UserData>(user.ToJson()));
			}
			JFPlayerData.Instance.BackUserDataFinished(bOk);
		});
	}

	public void updateTodayData(string strHead, string strSnip, string strKill, string strHeadGun, string strHeadValue, string strSnipGun, string strSnipValue)
	{
		Send("updateTodayData", data =>
		{
			if (data != null)
			{
				JFPlayerData.Instance.setTodayData(Get(data, "uid"), Get(data, "userid"), Get(data, "forbid"));
			}
			JFPlayerData.Instance.TodayDataFinished(data != null);
		}, "head", strHead, "snip", strSnip, "kill", strKill, "headGun", strHeadGun, "headValue", strHeadValue, "snipGun", strSnipGun, "snipValue", strSnipValue);
	}

	public void ChangeSelfName(string strName)
	{
		Send("ChangeSelfName", data =>
		{
			// Success needs type equal to 1; otherwise the new name is passed as empty.
			bool bOk = "1".Equals(Get(data, "type"));
			JFPlayerData.Instance.ChangeNameFinished(bOk, bOk ? Get(data, "name") : string.Empty);
		}, "name", strName);
	}

	public void ChangeUserProvince(string strProvince)
	{
		// The reply is ignored, as in ChangeBuyStatus, JF_SaveOrder and JF_SetOrderState.
		Send("ChangeUserProvince", data => { }, "province", strProvince);
	}
	#endregion

	#region 排行榜
	public void getRankData(string strName, int nPage, int nScore, int nGunId, float fGunValue)
	{
		Send("getRankData", data =>
		{
			JFPlayerData jfpd = JFPlayerData.Instance;
			if (data != null)
			{
				JsonData rows = Find(data, "rows");
				// Rows are added in reply order, and none are added without a rows array. The
				// player's own entry is still set either way, with last defaulting to 1.
				for (int i = 0; rows != null && rows.IsArray && i < rows.Count; i++)
				{
					jfpd.addRankData(Get(rows[i], "num"), Get(rows[i], "province"), Get(rows[i], "name"), Get(rows[i], "score"), Get(rows[i], "gunId"), Get(rows[i], "gunValue"));
				}
				jfpd.addSelfRankData(Get(data, "uid"), Get(data, "userid"), Get(data, "forbid"), Get(data, "myself"), Get(data, "score"), Get(data, "name"), Get(data, "last") ?? "1");
			}
			jfpd.RankDataFinished(data != null);
		}, "name", strName, "page", nPage.ToString(), "score", nScore.ToString(), "gunId", nGunId.ToString(), "gunValue", fGunValue.ToString());
	}
	#endregion

	#region 公告 邀请 礼品码 分享
	public void getNoticeInfo(string strID)
	{
		Send("getNoticeInfo", data =>
		{
			if (data != null)
			{
				JFPlayerData.Instance.setNoticeData(Get(data, "id"), Get(data, "title"), Get(data, "type"), Get(data, "status"), Get(data, "ih"), Get(data, "mainTitle"),
					Get(data, "firstWrite"), Get(data, "secondWrite"), Get(data, "getGoods"), Get(data, "money"), Get(data, "coin"), Get(data, "targetfind"),
					Get(data, "bomb"), Get(data, "slow"), Get(data, "AP"), Get(data, "energy"), Get(data, "libao"), Get(data, "gun"));
			}
			JFPlayerData.Instance.GetNoticeInfoFinished(data != null);
		}, "id", strID);
	}

	public void getNoticeGoods(string strID)
	{
		Send("getNoticeGoods", data =>
		{
			if (data == null)
			{
				JFPlayerData.Instance.GetNoticeGoodsFinished(false);
				return;
			}
			JFPlayerData.Instance.GetNoticeGoodsFinished(true, Get(data, "userid"), Get(data, "forbid"), Get(data, "type") ?? "0");
		}, "id", strID);
	}

	public void setInputInviteCode(string strCode)
	{
		// With no reply, Get gives null, so this reports false with type 0.
		Send("setInputInviteCode", data => JFPlayerData.Instance.InputInviteCodeFinished(data != null, Get(data, "type") ?? "0"), "code", strCode);
	}

	public void getInviteAward(string strLevel)
	{
		Send("getInviteAward", data => JFPlayerData.Instance.InviteAwardFinished(data != null, Get(data, "type") ?? "0"), "level", strLevel);
	}

	//reward: "itemId;num;..." goes to GetJFCDK, type/num (1 gold, 2 silver) to GetSurpriseFinished
	public void GetSurprise(string strCode, string strGUID)
	{
		Send("GetSurprise", data =>
		{
			if (data == null)
			{
				JFPlayerData.Instance.GetSurpriseFinished(false);
				return;
			}
			// The reward string is applied only when recode is 1 and the reward isn't empty. A
			// missing recode is reported as -1.
			if ("1".Equals(Get(data, "recode")) && !string.IsNullOrEmpty(Get(data, "reward")))
			{
				JFPlayerData.Instance.GetJFCDK(Get(data, "reward"));
			}
			JFPlayerData.Instance.GetSurpriseFinished(true, Get(data, "recode") ?? "-1", Get(data, "type"), Get(data, "num"));
		}, "code", strCode, "guid", strGUID);
	}

	public void getShareInfo()
	{
		// The share data is a new ShareData object; the reply's content is not read.
		Send("getShareInfo", data => JFPlayerData.Instance.GetShareInfoFinished(data != null, data != null ? new ShareData() : null));
	}
	#endregion

	#region 支付 订单 (the server answers every payment unpaid; only a test's admin request marks one paid)
	public void getPurcharseId(string strPayID, string strCardType, string strCardCode, string strCardPwd, string strXiaoMiOrder)
	{
		Send("getPurcharseId", data => JFPlayerData.Instance.PurcharseIdFinished(data != null, Get(data, "payid"), Get(data, "code"), Get(data, "url")),
			"goods", strPayID, "cardType", strCardType, "cardCode", strCardCode, "cardPwd", strCardPwd, "xiaomiOrder", strXiaoMiOrder);
	}

	public void getBuyStatus(string strPayID)
	{
		Send("getBuyStatus", data =>
		{
			// No reply or no type gives -2; only 1 counts as bought.
			string strType = Get(data, "type") ?? "-2";
			JFPlayerData.Instance.getBuyStatusFinished(strType.Equals("1"), strType, Get(data, "goods"));
		}, "payid", strPayID);
	}

	public void ChangeBuyStatus(string strPayID)
	{
		Send("ChangeBuyStatus", data => { }, "payid", strPayID);
	}

	public void BuySucCall(string strPayID)
	{
		// Only the type is passed, 0 when missing, with no separate success flag.
		Send("BuySucCall", data => JFPlayerData.Instance.AndroidBuySucCheck(Get(data, "type") ?? "0"), "payid", strPayID);
	}

	public void getChminiCard(string strServiceID, string strReceipt)
	{
		Send("getChminiCard", data => JFPlayerData.Instance.ChminiCardFinished(data != null, Get(data, "type") ?? "0"), "service", strServiceID, "receipt", strReceipt);
	}

	public void getChminiCard2(string strReceipt)
	{
		Send("getChminiCard2", data => JFPlayerData.Instance.ChminiCard2Finished(data != null, Get(data, "type") ?? "0", Get(data, "service")), "receipt", strReceipt);
	}

	public void JF_SaveOrder(string strOrderId, string strPrice, string strVersion, string strDesc)
	{
		Send("JF_SaveOrder", data => { }, "order", strOrderId, "price", strPrice, "version", strVersion, "desc", strDesc);
	}

	public void JF_SetOrderState(string strOrderId, int nState)
	{
		Send("JF_SetOrderState", data => { }, "order", strOrderId, "state", nState.ToString());
	}

	public void JF_CheckLostOrder(string strOrderId)
	{
		Send("JF_CheckLostOrder", data =>
		{
			// The lost order is given only when paid is 1; any other reply, or none, does nothing.
			if ("1".Equals(Get(data, "paid")))
			{
				JFPlayerData.Instance.GiveLostOrder();
			}
		}, "order", strOrderId);
	}

	//remote switches; "0" (no fresh data) when the server can't be reached
	public void JF_GetAndroidParameter(string strChannel)
	{
		// The reply is passed on re-serialized as JSON text.
		Send("JF_GetAndroidParameter", data => GameTELVATOSetting.androidTELVATOSet(data != null ? data.ToJson() : "0"), "channel", strChannel);
	}
	#endregion
}
