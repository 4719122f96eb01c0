using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// Issue 8: the start (boot scene, StartScene, logo, film, LoadingScene, hub), settings, the back key, remote switches.
public class StartTests
{
	static string[] Screens(string output) => output.Split("scene: ").Skip(1).ToArray();

	[Fact]
	public void StartReachesTheHubWithItsStatusBar()
	{
		string output = HostRun.Run(HostRun.NewUserFolder(), "click GameStart.Start_Item", "wait 5", "show");
		Assert.Contains("scene: SwitchUIScene", output);
		Assert.Contains("m_TopLevelLabel: 等级：1\n", output);
		Assert.Contains("m_TopGoldLabel: 0\n", output);
		Assert.Contains("m_TopMoneyLabel: 0\n", output);
		Assert.Contains("m_LevelLabel: 列兵\n", output);
	}

	// The hub's scripts run without a fault, with the server down (its replies fail at once).
	[Fact]
	public void HubRunsWithoutFaultsWhenTheServerIsDown()
	{
		TextWriter err = Console.Error;
		var log = new StringWriter();
		string url = NetWorkManage.ServerURL;
		try
		{
			Console.SetError(log);
			NetWorkManage.ServerURL = "http://127.0.0.1:9/";
			HostRun.StartInProcess();
			EngineHost.Run(2f);
			GameHost.Execute("click GameStart.Start_Item");
			EngineHost.Run(8f);
		}
		finally { Console.SetError(err); NetWorkManage.ServerURL = url; }
		Assert.Equal("SwitchUIScene", Application.loadedLevelName);
		Assert.Contains("UpdateUserData", log.ToString());
		Assert.DoesNotContain("Exception", log.ToString());
	}

	// A first start plays the film and saves what the server gave; a second one, server down, skips it and loads the save.
	[Fact]
	public void SecondStartKeepsTheSaveAndSkipsTheFilm()
	{
		string user = HostRun.NewUserFolder();
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string[] toSettings = { "click GameStart.Start_Item", "wait 5", "click UISwitchInputControl.UIS_Setting", "wait 1", "show" };
		string[] first;
		var server = new GameServer();
		server.Start(port, Path.Combine(user, "store.json"));
		try
		{
			first = Screens(HostRun.Run(new Dictionary<string, string> { { "GAME_SERVER_URL", $"http://127.0.0.1:{port}/" } }, user,
				new[] { "wait 75", "show", "wait 40", "show" }.Concat(toSettings).ToArray()));
		}
		finally { server.Stop(); }
		string[] second = Screens(HostRun.Run(user, new[] { "wait 75", "show" }.Concat(toSettings).ToArray()));
		Assert.Contains("m_zi: 1937", first[0]);
		Assert.DoesNotContain("m_zi:", first[1]);
		Assert.DoesNotContain("m_zi:", second[0]);
		Assert.Contains("m_UserIDLabel: 100001\n", first[2]);
		Assert.Contains("m_UserIDLabel: 100001\n", second[1]);
	}

	// Each settings tap flips the value read back at the start: the second run's taps turn them back.
	[Fact]
	public void SettingsSurviveARestart()
	{
		string user = HostRun.NewUserFolder(), prefs = Path.Combine(user, "PlayerPrefs.txt");
		string[] taps = { "click GameStart.Start_Item", "wait 5", "click UISwitchInputControl.UIS_Setting", "wait 1",
			"click SettingManage.clickBGMusic", "click SettingManage.clickYXMusic", "click SettingManage.clickEffect", "click SettingManage.clickAutoAim" };
		HostRun.Run(user, taps);
		string[] once = File.ReadAllLines(prefs);
		Assert.Contains("bgMusic\ti\t1", once);
		Assert.Contains("audioMusic\ti\t1", once);
		Assert.Contains("effect\ti\t0", once);
		Assert.Contains("autoAim\ti\t0", once);
		HostRun.Run(user, taps);
		string[] twice = File.ReadAllLines(prefs);
		Assert.Contains("bgMusic\ti\t0", twice);
		Assert.Contains("audioMusic\ti\t0", twice);
		Assert.Contains("effect\ti\t1", twice);
		Assert.Contains("autoAim\ti\t1", twice);
	}

	// The back key opens the device's exit dialog; the exit button ends the program (the last show prints nothing).
	[Fact]
	public void BackKeyAndExitButtonEndTheProgram()
	{
		string[] screens = Screens(HostRun.Run(HostRun.NewUserFolder(), "click GameStart.Start_Item", "wait 5", "key Escape", "wait 1", "show", "click ExitGame.exitBtn", "show"));
		Assert.Single(screens);
		Assert.StartsWith("SwitchUIScene", screens[0]);
	}

	[Fact]
	public void RemoteSwitchesAreSetAndZeroUsesTheCachedNetControl()
	{
		var globals = typeof(Global).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).Where(f => !f.IsLiteral && !f.IsInitOnly).ToArray();
		object[] kept = globals.Select(f => f.GetValue(null)).ToArray();
		try { Switches(); }
		finally { for (int i = 0; i < globals.Length; i++) globals[i].SetValue(null, kept[i]); EngineHost.Reset(); }
	}

	static void Switches()
	{
		HostRun.StartInProcess();
		GameTELVATOSetting.androidTELVATOSet("0");
		Assert.Equal("0", PlayerPrefs.GetString("NetControl"));
		Assert.False(Global.bNetControl || EngineHost.QuitRequested);
		string sw = "[{\"base\":\"1\",\"closeBtn\":\"0\",\"net\":\"1\",\"price\":\"15\",\"smallGift\":\"1\",\"bigGift\":\"1\",\"OpenAds\":\"0\",\"Rongyu\":\"1\","
			+ "\"LibaoShow1\":\"1\",\"LibaoShow2\":\"2\",\"ShareOpen\":\"1\",\"ToWeiXin\":\"0\",\"CloseBannerAds\":\"0\",\"CloseCertification\":\"0\",\"VideoPoint\":\"1\","
			+ "\"OpenDouble_J1\":\"3\",\"OpenDouble_J2\":\"0\",\"OpenDouble_J3\":\"0\",\"OpenDouble_Y1\":\"0\",\"OpenDouble_Y2\":\"0\",\"OpenDouble_Y3\":\"0\",\"EndofCheckpointVidie\":\"4\",\"LvUpCountOfVidie\":\"0\"}]";
		GameTELVATOSetting.androidTELVATOSet(sw);
		Assert.True(Global.TELVATOControl && Global.bCloseBtnCntrol && Global.bNetControl && Global.bJIDIpayControl);
		Assert.Equal((3, 4), (Global.OpenDouble_J1, Global.EndofCheckpointVidie));
		Assert.False(EngineHost.QuitRequested);
		GameTELVATOSetting.androidTELVATOSet("0");
		Assert.True(EngineHost.QuitRequested);
		GameTELVATOSetting.androidTELVATOSet(sw.Replace("\"base\":\"1\"", "\"base\":\"0\"").Replace("\"net\":\"1\"", "\"net\":\"0\""));
		Assert.False(Global.TELVATOControl || Global.bNetControl);
	}
}
