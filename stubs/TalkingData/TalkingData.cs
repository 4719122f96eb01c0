// Stands in for the TalkingData Game Analytics SDK: each call only writes the event to the log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TalkingDataGA
{
	public static void OnStart(string appID, string channelId) { Debug.Log("TalkingData start " + appID + " " + channelId); }

	public static void OnEvent(string actionId, Dictionary<string, object> parameters)
	{
		Debug.Log("TalkingData event " + actionId + (parameters == null ? "" : " " + string.Join(",", parameters.Select(p => p.Key + "=" + p.Value))));
	}
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		Debug.Log("TalkingData charge request " + orderId + " " + iapId + " " + currencyAmount + currencyType + " " + virtualCurrencyAmount + " " + paymentType);
	}

	public static void OnChargeSuccess(string orderId) { Debug.Log("TalkingData charge success " + orderId); }
}

public static class TDGAMission
{
	public static void OnBegin(string missionId) { Debug.Log("TalkingData mission begin " + missionId); }
	public static void OnCompleted(string missionId) { Debug.Log("TalkingData mission completed " + missionId); }
	public static void OnFailed(string missionId, string failedCause) { Debug.Log("TalkingData mission failed " + missionId + " " + failedCause); }
}

/// <summary>
/// Has no setters such as SetLevel or SetAccountName here, which the SDK's account object offers.
/// </summary>
public class TDGAAccount
{
	public static TDGAAccount SetAccount(string accountId)
	{
		Debug.Log("TalkingData account " + accountId);
		return new TDGAAccount();
	}
}
