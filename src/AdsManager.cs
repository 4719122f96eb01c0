/*
 * Keeps per-position daily ad counts and last-claim times in PlayerPrefs, and clears the counts
 * whenever the stored day differs from today. Ads are shown by calling a method on the Android
 * current activity. Video and interstitial requests each store one pending callback. OnAdsCallback
 * hands the stored callback for that type out once and clears it. Types 3 and 4 never store a
 * callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 广告管理：每日次数与冷却时间存在PlayerPrefs，跨天清零。
/// 广告由设备显示，看完后经 GameDataManage.onAdsCallback(adType) 回到 OnAdsCallback。
/// adType: 1 激励视频, 2 插屏, 3 无奖励视频, 4 banner。
/// </summary>
public static class AdsManager
{
	public const int AD_VIDEO = 1;
	public const int AD_INTERVAL = 2;
	public const int AD_VIDEO_SDK = 3;
	public const int AD_BANNER = 4;

	/// <summary>
	/// Only one callback is pending per type, so a second ShowVideoAds before the first result
	/// replaces the first callback.
	/// </summary>
	private static Action m_videoCallBack;
	private static Action m_intervalCallBack;

	// 广告关闭时试枪不看视频直接进入
	public static bool TryGun
	{
		get
		{
			return !Global.ShowAds;
		}
	}

	public static void InitAdsParam()
	{
		m_videoCallBack = null;
		m_intervalCallBack = null;
		checkNewDay();
	}

	// 新的一天清空各位置的次数
	private static void checkNewDay()
	{
		// The day is compared as the local date's eight-digit string. Any change, forward or back,
		// resets the counts.
		string t_today = DateTime.Now.ToString("yyyyMMdd");
		if (PlayerPrefs.GetString("AdsDate") == t_today)
		{
			return;
		}
		// Zeroes the count of every eAdPos value, then stores today so later checks return early.
		foreach (eAdPos pos in Enum.GetValues(typeof(eAdPos)))
		{
			PlayerPrefs.SetInt("AdsCount_" + pos, 0);
		}
		PlayerPrefs.SetString("AdsDate", t_today);
	}

	public static void OnAdsCallback(int adType)
	{
		Action t_callBack = null;
		if (adType == AD_VIDEO)
		{
			t_callBack = m_videoCallBack;
			// Cleared before invoking, so a repeated result for the same type runs nothing until a
			// new Show call stores a callback.
			m_videoCallBack = null;
		}
		else if (adType == AD_INTERVAL)
		{
			t_callBack = m_intervalCallBack;
			m_intervalCallBack = null;
		}
		if (t_callBack != null)
		{
			t_callBack();
		}
	}

	#region 次数与计时
	// 每日上限
	private static int getLimitCount(eAdPos pos)
	{
		switch (pos)
		{
			case eAdPos.energy: return 5;
			case eAdPos.timegift: return 3;
			case eAdPos.getDaoju: return 5;
			default: return 20;
		}
	}

	public static bool CheckShowAds(eAdPos pos)
	{
		checkNewDay();
		// For energy, a stored count of 5 gives 5 < 5, which is false, so no more energy ads that
		// day. Positions not listed allow 20.
		return PlayerPrefs.GetInt("AdsCount_" + pos) < getLimitCount(pos);
	}

	public static void AddCount(eAdPos pos)
	{
		checkNewDay();
		// Increments without checking the limit; callers check CheckShowAds first.
		PlayerPrefs.SetInt("AdsCount_" + pos, PlayerPrefs.GetInt("AdsCount_" + pos) + 1);
	}

	public static void SetAdsTimer(eAdPos pos)
	{
		PlayerPrefs.SetString("AdsTime_" + pos, Tools.currentTimeMillis().ToString());
	}

	// 距上次领取的秒数，没有领取过时足够大
	public static int GetAdsTimer(eAdPos pos)
	{
		long t_last;
		// A missing or unparsable time returns int.MaxValue, so any cooldown comparison treats the
		// position as ready.
		if (!long.TryParse(PlayerPrefs.GetString("AdsTime_" + pos), out t_last))
		{
			return int.MaxValue;
		}
		long t_secs = (Tools.currentTimeMillis() - t_last) / 1000;
		// A negative gap, from a clock set back, is clamped to 0 seconds.
		return (int)Math.Min(Math.Max(t_secs, 0), int.MaxValue);
	}

	// 冷却秒数
	public static int getLimitSecs(eAdPos pos)
	{
		switch (pos)
		{
			case eAdPos.timegift: return 5 * 60;
			default: return 3 * 60;
		}
	}

	public static string GetTimeString(int secs)
	{
		secs = Math.Max(secs, 0);
		// For example, 185 seconds gives 185/60 = 3 and 185%60 = 5, shown as "03:05".
		return string.Format("{0:D2}:{1:D2}", secs / 60, secs % 60);
	}
	#endregion

	#region 显示
	// 激励视频，看完才回调
	public static void ShowVideoAds(eAdPos pos, Action callBack)
	{
		if (!Global.ShowAds)
		{
			return;
		}
		// The callback is stored before the device call. If callAndroid fails, the callback stays
		// pending.
		m_videoCallBack = callBack;
		callAndroid("showVideoAds", AD_VIDEO);
	}

	public static void ShowIntervalAds(eAdPos pos, Action callBack)
	{
		if (!Global.ShowAds)
		{
			return;
		}
		m_intervalCallBack = callBack;
		callAndroid("showIntervalAds", AD_INTERVAL);
	}

	public static void ShowVideoAds_Sdk()
	{
		if (Global.ShowAds)
		{
			callAndroid("showVideoAds", AD_VIDEO_SDK);
		}
	}

	public static void ShowBannerAds()
	{
		if (Global.ShowBannerAds)
		{
			callAndroid("showBannerAds", AD_BANNER);
		}
	}

	public static void RemoveBannerAds()
	{
		callAndroid("removeBannerAds", AD_BANNER);
	}

	private static void callAndroid(string method, int adType)
	{
		try
		{
			// Any exception, such as running off Android, is only logged, and no callback result
			// follows.
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call(method, adType);
		}
		catch (Exception e)
		{
			Debug.Log("AdsManager " + method + " " + e.ToString());
		}
	}
	#endregion
}
