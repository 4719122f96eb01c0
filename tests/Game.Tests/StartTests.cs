using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The start (boot scene, StartScene, logo, film, LoadingScene, hub), settings, the back key, remote switches.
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
	}

	// The rank pop-up shows the player's rank, closes and opens again; a higher level shows a higher rank.
	[Fact]
	public void RankPanelReopensAndFollowsTheLevel()
	{
		string user = HostRun.NewUserFolder();
		string[] rank = { "click GameStart.Start_Item", "wait 5", "click UISwitchInputControl.UIS_LevelInfoItem", "wait 1", "show" };
		string[] s = Screens(HostRun.Run(user, rank.Concat(new[] { "click levelInfo.closeItem", "show", "click UISwitchInputControl.UIS_LevelInfoItem", "show" }).ToArray()));
		Assert.Equal(new[] { true, false, true }, s.Select(x => x.Contains("m_LevelLabel: 列兵\n")));
		DailyTests.Edit(user, "level", "value", "5");
		Assert.Contains("m_LevelLabel: 下士\n", HostRun.Run(user, rank));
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
				"wait 75", "show", "wait 40", "show"));
		}
		finally { server.Stop(); }
		DailyTests.Edit(user, "map/mainJob", "level", "6");   // the hub's settings show from main mission 1-6
		string[] second = Screens(HostRun.Run(user, new[] { "wait 75", "show" }.Concat(toSettings).ToArray()));
		Assert.Contains("m_zi: 1937", first[0]);
		Assert.DoesNotContain("m_zi:", first[1]);
		Assert.DoesNotContain("m_zi:", second[0]);
		Assert.Contains("m_UserIDLabel: 100001\n", second[1]);
	}

	// The hub's settings button shows from main mission 1-6. Each settings tap flips the value read back at the start (the
	// second run's taps turn them back); the sensitivity slider's value is stored and shown at the next start.
	[Fact]
	public void SettingsSurviveARestart()
	{
		string user = HostRun.NewUserFolder(), prefs = Path.Combine(user, "PlayerPrefs.txt");
		string[] open = { "click GameStart.Start_Item", "wait 5", "click UISwitchInputControl.UIS_Setting", "wait 1" };
		Assert.Contains("no live button for UISwitchInputControl.UIS_Setting", HostRun.Run(user, open));
		DailyTests.Edit(user, "map/mainJob", "level", "6");
		string[] taps = open.Concat(new[] { "show", "click SettingManage.clickBGMusic", "click SettingManage.clickYXMusic", "click SettingManage.clickEffect",
			"click SettingManage.clickAutoAim", "type SettingManage.m_slider 0.8" }).ToArray();
		Assert.Contains("m_RatioLabel: 5\n", HostRun.Run(user, taps));
		string[] once = File.ReadAllLines(prefs);
		Assert.Contains("bgMusic\ti\t1", once);
		Assert.Contains("audioMusic\ti\t1", once);
		Assert.Contains("effect\ti\t0", once);
		Assert.Contains("autoAim\ti\t0", once);
		Assert.Contains("RatioValue\ti\t8", once);
		Assert.Contains("m_RatioLabel: 8\n", HostRun.Run(user, taps));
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
