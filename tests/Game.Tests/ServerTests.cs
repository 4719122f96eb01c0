/*
 * Runs the built host as its own process against a GameServer started in this test process, then
 * checks the screens the host printed and the server's store file. Each test gets a fresh loopback
 * port and its own store path. Run starts the server on first use and then launches the host with
 * GAME_SERVER_URL and GAME_DEVICE_ID set, so the device id picks the server's user record. Because
 * each host run gets a new user folder, only the server's data carries across runs under one
 * device. Preset must write the store before the first Run so the server starts on it. Label pulls
 * a named value out of one screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The jobs against the game's server stand-in (started in this process on a free loopback port, the host
// pointed at it through GAME_SERVER_URL). A reply lands by the frame after its request; W runs the frames that take it.
public class ServerTests : IDisposable
{
	const string W = "wait 20";
	/// <summary>
	/// The trailing W lets the replies to requests made at start land before a test's own commands.
	/// </summary>
	static readonly string[] ToHub = { "wait 12", "click GameStart.Start_Item", W };
	readonly GameServer m_server = new GameServer();
	/// <summary>
	/// The file does not exist until Preset writes it or the server saves. Each test instance has
	/// its own folder, so stores never mix.
	/// </summary>
	readonly string m_store = Path.Combine(HostRun.NewUserFolder(), "store.json");
	readonly int m_port;

	public ServerTests()
	{
		// Binding port 0 makes the system choose a free port; the listener is stopped again so the
		// server can bind that port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		m_port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
	}

	public void Dispose()
	{
		// The server is stopped only when started. The forbid test clears m_started after its own
		// Stop, so it is not stopped twice.
		if (m_started) m_server.Stop();
	}

	bool m_started;

	// Starts the server (on the store file written beforehand, if any) and runs the host as device dev.
	string Run(string dev, params string[] commands)
	{
		// Start is guarded, so several Runs in one test share one server and store. The invite
		// test relies on this when it runs dev-a a second time.
		Start();
		return Host(dev, commands);
	}

	void Start()
	{
		// The store is handed over here, so a Preset made after the first Start is not used.
		if (!m_started) m_server.Start(m_port, m_store);
		m_started = true;
	}

	string Host(string dev, string[] commands)
	{
		var env = new Dictionary<string, string> { ["GAME_SERVER_URL"] = "http://127.0.0.1:" + m_port + "/", ["GAME_DEVICE_ID"] = dev };
		return HostRun.Run(env, HostRun.NewUserFolder(), ToHub.Concat(commands).ToArray());
	}

	// The screens the output shows, one per "show".
	static string[] Screens(string output) => output.Split("scene: ").Skip(1).ToArray();

	/// <summary>
	/// Multiline anchors match each line on its own. LastOrDefault takes the latest of repeated
	/// lines, so for "m_label: a\nm_label: b" it gives "b", and null when the label is absent; the
	/// Assert.Null checks rely on that null.
	/// </summary>
	static string Label(string screen, string name) => Regex.Matches(screen, "^" + name + ": (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).LastOrDefault();

	void Preset(string users) => File.WriteAllText(m_store, "{\"users\":{" + users + "}}");

	/// <summary>
	/// extra is spliced in after notices, so it must start with a comma. For id 200001 it gives uid
	/// "U200001", name "P200001" and invite code "200001".
	/// </summary>
	static string User(string dev, int id, string extra) =>
		$"\"{dev}\":{{\"uid\":\"U{id}\",\"userid\":\"{id}\",\"name\":\"P{id}\",\"province\":\"\",\"invitecode\":\"{id}\",\"invitenum\":\"0\",\"invitelevel\":\"0\",\"beinvited\":\"0\",\"backdata\":\"0\",\"notices\":[]{extra}}}";

	[Fact]
	public void LoginUploadsTheSaveAtStart()
	{
		Run("dev-login", "show");
		string store = File.ReadAllText(m_store);
		// The first device the fresh server meets gets userid 100001; the invite test takes
		// dev-a's code to be that number.
		Assert.Contains("\"userid\": \"100001\"", store);
		Assert.Contains("\"m_level\": \"1\"", store);
		Assert.Contains("\"m_gunLevel\": \"0,0,0,0,0,0,0\"", store);
	}

	// The server's licence judgement always refuses; its forbid value is kept in the save, which without the
	// server still shows the message, while a fresh save does not.
	[Fact]
	public void ServerForbidIsShownAndKeptInTheSave()
	{
		const string Forbid = "数据错误！请安装正版游戏。如有问题请加QQ群：100000000 联系客服。";
		string user = HostRun.NewUserFolder();
		var env = new Dictionary<string, string> { ["GAME_SERVER_URL"] = "http://127.0.0.1:" + m_port + "/", ["GAME_DEVICE_ID"] = "dev-forbid" };
		Start();
		Assert.Equal(Forbid, Label(HostRun.Run(env, user, ToHub.Append("show").ToArray()), "m_label"));
		// With the server stopped, the next run uses the same user folder, so only the save can
		// carry the forbid value. The run after that uses a new folder and shows that a fresh save
		// lacks it.
		m_server.Stop();
		m_started = false;
		Assert.Equal(Forbid, Label(HostRun.Run(env, user, ToHub.Append("show").ToArray()), "m_label"));
		Assert.NotEqual(Forbid, Label(HostRun.Run(env, HostRun.NewUserFolder(), ToHub.Append("show").ToArray()), "m_label"));
	}

	[Fact]
	public void BattleEndUploadsTodaysScores()
	{
		// The long wait lets the battle run out and end in failure; W then gives the end-of-battle
		// upload its reply before the store is read.
		string s = Screens(Run("dev-today", "click UISwitchInputControl.UIS_ShowAttrNotEnough", "wait 8", "click UIInputControl.Start_Item", "wait 640", W, "show"))[0];
		Assert.Equal("任务失败", Label(s, "m_infoLabel"));
		// only updateTodayData writes today's record here: the scores of the run and the best sniper gun (id 1, damage 100)
		Assert.Contains("\"headValue\": \"100\"", File.ReadAllText(m_store));
	}

	[Fact]
	public void RankingRenamesRefusesABadNameAndWorshipsOnce()
	{
		string[] s = Screens(Run("dev-rank", "click UISwitchInputControl.UIS_RankingItem", W, "show",
			"click RankingManage.ChangeNameOpen_Item", "type RankingManage.m_ChangeNameLabel 官方狙神", "click RankingManage.ChangeNameOK_Item", "show",
			"click RankingManage.ChangeNameOpen_Item", "type RankingManage.m_ChangeNameLabel 狙神", "click RankingManage.ChangeNameOK_Item", W,
			"click RankingManage.ShowChangeLocal_Item", "click RankingManage.ChangeProvince_Item 广东", "click RankingManage.OKShowChangeLocal_Item", W,
			"click RankingManage.Worsip_Item", "wait 1", "show", "click RankingManage.Worsip_Item", "click RankingManage.killType_Item", W, "show"));
		Assert.Equal("狙杀总榜", Label(s[0], "m_RankName"));
		Assert.Equal("1", Label(s[0], "m_selfRankNum"));
		Assert.Equal("名称不合法。", Label(s[1], "m_Bg4Label"));
		Assert.Equal("狙神", Label(s[2], "m_selfName"));
		Assert.Equal("500", Label(s[2], "m_TopMoneyLabel"));
		Assert.Equal("领取错误，今天已膜拜!", Label(s[3], "m_Bg4Label"));
		Assert.Equal("杀戮总榜", Label(s[3], "m_RankName"));
		Assert.Contains("\"province\": \"广东\"", File.ReadAllText(m_store));
	}

	[Fact]
	public void RankingPagesOnScroll()
	{
		// Fourteen users score 99 down to 86, so the test's new player ranks 15th. Label_1's last
		// row reads 10 on the first page and 15 once the scroll loads the next page.
		Preset(string.Join(",", Enumerable.Range(1, 14).Select(i => User("dev-p" + i, 200000 + i, $",\"total\":{{\"snip\":\"{100 - i}\"}}"))));
		string[] s = Screens(Run("dev-page", "click UISwitchInputControl.UIS_RankingItem", W, "show", "click RankingManage.onScrollBarChange", W, "show"));
		Assert.Equal("10", Label(s[0], "Label_1"));
		Assert.Equal("15", Label(s[1], "Label_1"));
		Assert.Equal("15", Label(s[1], "m_selfRankNum"));
	}

	[Fact]
	public void NoticeGoodsAreClaimedOnce()
	{
		string[] s = Screens(Run("dev-notice", "click UISwitchInputControl.UIS_NoticeItem", W, W, "show", "click NoticeManage.NoticeLeft_Item 2", W,
			"click NoticeManage.getGoodsItem", W, "show", "click NoticeManage.getGoodsItem", W, "show"));
		Assert.Equal("欢迎", Label(s[0], "NoticeMainTittle"));
		Assert.Equal("新手礼物", Label(s[1], "NoticeMainTittle"));
		Assert.Equal("1000", Label(s[1], "m_TopMoneyLabel"));
		Assert.Equal("10", Label(s[1], "m_TopGoldLabel"));
		Assert.Equal("领取错误，已领取！", Label(s[2], "m_label"));
		Assert.Equal("1000", Label(s[2], "m_TopMoneyLabel"));
	}

	[Fact]
	public void InviteCodeOfAnotherUserGivesGoldOnceAndItsMilestone()
	{
		// dev-a runs first here, so its own invite code is 100001.
		Assert.Contains("[00ff00]100001[-]", Run("dev-a", "click UISwitchInputControl.UIS_InvitelItem", "wait 1", "show"));
		string[] b = Screens(Run("dev-b", "click UISwitchInputControl.UIS_InvitelItem", "wait 1",
			"type InvitelManage.m_InvitelInputLabel 100002", "click InvitelManage.InvitelInputItem", W, "show",
			"type InvitelManage.m_InvitelInputLabel 100001", "click InvitelManage.InvitelInputItem", W, "show",
			"type InvitelManage.m_InvitelInputLabel 100001", "click InvitelManage.InvitelInputItem", W, "show"));
		Assert.Equal("激活失败,您的邀请码输入错误！", Label(b[0], "m_label"));
		Assert.Equal("10", Label(b[1], "m_TopGoldLabel"));
		Assert.Equal("激活失败,您已激活过邀请码！", Label(b[2], "m_label"));
		Assert.Equal("10", Label(b[2], "m_TopGoldLabel"));
		// The same store still holds dev-b's activation, so dev-a can claim its 1000 silver. The
		// milestone button then answers that it is already claimed.
		string[] a = Screens(Run("dev-a", "click UISwitchInputControl.UIS_InvitelItem", "wait 1", "click InvitelItem.GetItem", W, "show",
			"click InvitelManage.InvitelGetBtn 1", W, "show"));
		Assert.Equal("1000", Label(a[0], "m_TopMoneyLabel"));
		Assert.Equal("操作失败，已领取！", Label(a[1], "m_label"));
	}

	[Fact]
	public void MailAwardIsClaimedOnce()
	{
		string[] s = Screens(Run("dev-award", "click UISwitchInputControl.UIS_NoticeItem", W, W, "click NoticeManage.CloseSelf",
			"click UISwitchInputControl.UIS_UserAwardItem", W, "show", "click UISwitchInputControl.UIS_UserAwardItem", W, "show"));
		Assert.Equal("500", Label(s[0], "m_TopMoneyLabel"));
		Assert.Equal("5", Label(s[0], "m_TopGoldLabel"));
		Assert.Equal("暂无可领取的奖励！", Label(s[1], "m_label"));
		Assert.Equal("500", Label(s[1], "m_TopMoneyLabel"));
	}

	[Fact]
	public void ServerBackDataFlagRestoresTheSave()
	{
		Preset(User("dev-back", 300001, ",\"backdata\":\"1\",\"back\":{\"m_money\":\"777\",\"m_coin\":\"33\",\"m_rmb\":\"0\",\"m_targetfind\":\"2\",\"m_bombNum\":\"3\","
			+ "\"m_slowTime\":\"0\",\"m_specialBullet\":\"0\",\"m_region\":\"1\",\"m_mainJob\":\"5\",\"m_snipJob\":\"1\",\"m_killJob\":\"1\",\"m_level\":\"4\","
			+ "\"m_GunList\":[{\"m_gunId\":\"1\",\"m_gunType\":\"1\",\"m_gunLevel\":\"1,1,0,0,0,0,0\"}]}").Replace("\"backdata\":\"0\",", ""));
		string s = Screens(Run("dev-back", "wait 10", W, "show"))[0];
		Assert.Equal("777", Label(s, "m_TopMoneyLabel"));
		Assert.Equal("33", Label(s, "m_TopGoldLabel"));
		Assert.Equal("数据回档成功，请重新登录游戏!", Label(s, "m_label"));
		// After the restore the server's flag is back at "0", so the next login would not restore
		// again.
		Assert.Contains("\"backdata\": \"0\"", File.ReadAllText(m_store));
	}

	// The hub's share button asks the server for the share settings and, on its answer, opens the share gift.
	[Fact]
	public void ShareButtonAsksTheServerAndItsShareGivesTheRewardOnce()
	{
		// The share path runs twice: the first run gives 1888 silver and 20 gold, the second opens
		// no gift and leaves the silver at 1888.
		string[] s = Screens(Run("dev-share", "click ShareItem.OnClick", W, "click UISwitchInputControl.JF_Share", "show", "click GetGoodsManage.buttonClick",
			"click ShareItem.OnClick", W, "click UISwitchInputControl.JF_Share", "show"));
		Assert.Equal("1888", Label(s[0], "m_TopMoneyLabel"));
		Assert.Equal("20", Label(s[0], "m_TopGoldLabel"));
		Assert.DoesNotContain("网络链接错误", s[0] + s[1]);
		Assert.Null(Label(s[1], "m_moneyLabel"));
		Assert.Equal("1888", Label(s[1], "m_TopMoneyLabel"));
	}

	[Fact]
	public void ServerDownEndsInTheCodesOwnMessages()
	{
		// This calls Host, not Run, so no server listens on the port and every request fails. Each
		// screen must then show the game's own offline message.
		string[] s = Screens(Host("dev-off", new[] { "click UISwitchInputControl.UIS_RankingItem", "show", "click UISwitchInputControl.UIS_NoticeItem", W, W, "show",
			"click UISwitchInputControl.UIS_InvitelItem", "type InvitelManage.m_InvitelInputLabel 100001", "click InvitelManage.InvitelInputItem", W, "show",
			"click UISwitchInputControl.UIS_UserAwardItem", W, "show", "click ShareItem.OnClick", W, "show" }));
		Assert.Equal("功能暂未开启，敬请期待", Label(s[0], "m_label"));
		Assert.Equal("功能暂未开启，敬请期待", Label(s[1], "m_label"));
		Assert.Null(Label(s[1], "NoticeMainTittle"));
		Assert.Equal("网络不给力呀！", Label(s[2], "m_label"));
		Assert.Contains("联网获取", Label(s[2], "m_InvitelCodeLabel"));
		Assert.Equal("网络链接错误,请稍后再次尝试！", Label(s[3], "m_label"));
		Assert.Equal("网络链接错误,请稍后再次尝试！", Label(s[4], "m_label"));
	}

	// No screen calls GetSurprise; the host's click reaches JFPlayerData through its static Instance.
	[Fact]
	public void GiftCodeFromTheServerDataIsTakenOnce()
	{
		// GIFT100 gives 100 silver once, NOCODE is unknown, and GIFTPACK adds 500 silver, bringing
		// the total to 600.
		string[] s = Screens(Run("dev-gift", "click JFPlayerData.GetSurprise GIFT100", W, "show", "click GetGoodsManage.buttonClick",
			"click JFPlayerData.GetSurprise GIFT100", W, "show", "click JFPlayerData.GetSurprise NOCODE", W, "show",
			"click JFPlayerData.GetSurprise GIFTPACK", W, "show"));
		Assert.Equal("100", Label(s[0], "m_TopMoneyLabel"));
		Assert.Equal("100", Label(s[0], "m_moneyLabel"));
		Assert.Equal("兑换错误,礼品码已领取！", Label(s[1], "m_label"));
		Assert.Null(Label(s[1], "m_moneyLabel"));
		Assert.Equal("兑换错误,请重新输入礼品码！", Label(s[2], "m_label"));
		Assert.Equal("100", Label(s[2], "m_TopMoneyLabel"));
		Assert.Equal("600", Label(s[3], "m_TopMoneyLabel"));
		Assert.Equal("2", Label(s[3], "m_getGoodLabel"));
	}
}
