// Stands in for the phone's Android activity (com.unity3d.player.UnityPlayer currentActivity): device info, billing, share and ads.
using System;

namespace UnityEngine
{
	public static class AndroidDevice
	{
		/// <summary>This device's fixed id (GAME_DEVICE_ID or a constant); the save file is keyed by it.</summary>
		public static string DeviceId
		{
			get { return Environment.GetEnvironmentVariable("GAME_DEVICE_ID") ?? "868000000000001"; }
		}

		/// <summary>Runs a Java method of the activity; answers come later through UnitySendMessage to _MyClass.</summary>
		public static object Invoke(string method, object[] args)
		{
			args = args ?? new object[0];
			string arg0 = args.Length > 0 ? Convert.ToString(args[0]) : "";
			Debug.Log("Android " + method + "(" + string.Join(", ", args) + ")");
			switch (method)
			{
				case "getDeviceId":
					return DeviceId;
				case "getPhoneNum":
					return "";
				case "getXiaoMiOrderId":
					return "mi" + DateTime.UtcNow.Ticks;
				case "buyGoods":
					// The payment screen is left without paying: "id%receipt%0" is the cancelled answer.
					Answer("androidBuySuccess", arg0 + "%%0");
					break;
				case "alipayBuyGoods":
				case "xiaomiBuy":
					// An empty answer is a failed payment.
					Answer("androidBuySuccess", "");
					break;
				case "Shareclick":
					Answer("ShareSuccess", "1");
					break;
				case "showVideoAds":
				case "showIntervalAds":
					// The ad is shown at once and reported finished.
					Answer("onAdsCallback", arg0);
					break;
				case "exitUI":
					Debug.Log("Android exit dialog shown");
					break;
			}
			return null;
		}

		static void Answer(string method, string arg)
		{
			EngineHost.UnitySendMessage("_MyClass", method, arg);
		}
	}
}
