/*
 * Checks the hub's daily features by driving the game with text commands and reading back both the
 * screens it prints and its encrypted save. Most tests use Run, a separate host run on a user
 * folder; between runs they change that folder's save through Save and Edit to fake a day passing
 * or a battle's tallies. The tests that need the live JFPlayerData, or that change statics such as
 * Global.ShowAds, run the game in this process through InProcessHub. Each separate run starts at
 * the title screen, so every command list is prefixed with ToHub.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

// Free ad rewards, energy, seven-day sign-in, daily tasks, daily gun, kill-task awards, achievements,
// cross-promotion, asset bundles. The hub clears Global.ShowAds in its Start, so there the ad-gated rewards stay off;
// a day passing or a battle's tallies are written into the game's own save, as they would be.
public class DailyTests
{
	static readonly string[] ToHub = { "wait 12", "click GameStart.Start_Item", "wait 5" };
	/// <summary>
	/// The device id with its hyphens removed is the key for decrypting the save in Save and for
	/// encrypting it again in Edit.
	/// </summary>
	static string Key => SystemInfo.deviceUniqueIdentifier.Replace("-", "");
	static JFPlayerData P => JFPlayerData.Instance;

	/// <summary>
	/// The host output is split on each "scene: " marker and the text before the first marker is
	/// dropped, so element 0 is the first "show" screen, element 1 the second, and so on.
	/// </summary>
	static string[] Run(string dir, params string[] commands) =>
		HostRun.Run(dir, ToHub.Concat(commands).ToArray()).Split("scene: ").Skip(1).ToArray();

	// The game's save file, read and written as FileManage does (its folder is fixed per process, so not through it).
	static XmlElement Save(string dir, string path)
	{
		var doc = new XmlDocument();
		// The save is read straight from the given folder and decrypted with the check, so the
		// tests can reach any user folder.
		doc.LoadXml(DESC_.DecryptWithCheck(Key, File.ReadAllText(Path.Combine(dir, StringManage.str_file_userInfo)).Trim()));
		return (XmlElement)doc.SelectSingleNode("/user/" + path);
	}

	// Sets attributes (or the text, for an empty name) of one element of the save.
	internal static void Edit(string dir, string path, params string[] nameValues)
	{
		XmlElement e = Save(dir, path);
		for (int i = 0; i < nameValues.Length; i += 2)
		{
			if (nameValues[i] == "") e.InnerText = nameValues[i + 1];
			else e.SetAttribute(nameValues[i], nameValues[i + 1]);
		}
		// The whole document is encrypted and written back, so every element apart from the one
		// edited keeps its value.
		FileManage.WriteEncryptFile(dir, StringManage.str_file_userInfo, e.OwnerDocument.OuterXml, Key);
	}

	/// <summary>
	/// Moving the daily job's time back one day makes the next start treat it as a new day, which
	/// also resets the sign-in and the daily tasks.
	/// </summary>
	static void Yesterday(string dir) => Edit(dir, "map/dailyJob", "randTime", DateTime.Now.AddDays(-1).ToString());

	/// <summary>
	/// Unlike Run, this leaves the game running in the test's own process, so the test can then
	/// read P and call game objects directly.
	/// </summary>
	static void InProcessHub(params string[] more)
	{
		HostRun.StartInProcess();
		EngineHost.Run(1f);
		foreach (string c in ToHub.Concat(more)) GameHost.Execute(c);
	}

	[Fact]
	public void SevenDaySignInClaimsOnceADayAndAdvancesOnANewDay()
	{
		string dir = HostRun.NewUserFolder();
		string[] s = Run(dir, "click UISwitchInputControl.UIS_SevenDay", "wait 1", "show", "click SevenDayUI.getGoods", "wait 1",
			"click UISwitchInputControl.UIS_SevenDay", "click SevenDayUI.getGoods", "wait 1", "show");
		Assert.Contains("X1000\n", s[0]);
		// The second claim on the same day pays nothing, so silver stays at 1000. The state string
		// now has a 1 in day 1's place.
		Assert.Contains("m_TopMoneyLabel: 1000\n", s[1]);
		Assert.Equal("1000000", Save(dir, "sevenDay").GetAttribute("state"));
		Yesterday(dir);
		s = Run(dir, "click UISwitchInputControl.UIS_SevenDay", "wait 1", "click SevenDayUI.getGoods", "wait 1", "show");
		// Day 2 adds 2000 silver to the 1000 from day 1, making 3000, plus 10 gold. The state
		// string then has a 1 in day 2's place as well.
		Assert.Contains("m_TopMoneyLabel: 3000\n", s[0]);
		Assert.Contains("m_TopGoldLabel: 10\n", s[0]);
		Assert.Equal(("2", "1100000"), (Save(dir, "sevenDay").GetAttribute("day"), Save(dir, "sevenDay").GetAttribute("state")));
	}

	[Fact]
	public void DailyTaskPaysThreeTiersAndResetsOnANewDay()
	{
		string dir = HostRun.NewUserFolder();
		Run(dir);
		Edit(dir, "everyDay", "task1", "5", "task2", "12");   // a day's battles
		string[] s = Run(dir, "click UISwitchInputControl.UIS_EveryDayItem", "wait 1",
			"click EveryDay.GetEveryDay_Item 1", "wait 1", "click EveryDay.GetEveryDay_Item 1", "wait 1", "click EveryDay.GetEveryDay_Item 1", "wait 1", "show",
			"click EveryDay.GetEveryDay_Item 1", "wait 1", "show", "click EveryDay.GetEveryDay_Item 2", "wait 1", "click EveryDay.GetEveryDay_Item 2", "wait 1", "show");
		// The first three claims on task 1 together pay 3500 silver. A fourth claim only shows the
		// finished message and leaves silver unchanged.
		Assert.Contains("m_TopMoneyLabel: 3500\n", s[0]);
		Assert.Contains("m_label: 今日任务已完成！", s[1]);
		Assert.Contains("m_TopMoneyLabel: 3500\n", s[1]);
		// The first claim on task 2 adds 500. The second adds nothing, because 12 falls short of
		// the 30 the row shows.
		Assert.Contains("m_TopMoneyLabel: 4000\n", s[2]);
		Assert.Contains("12/30", s[2]);
		Yesterday(dir);
		s = Run(dir, "click UISwitchInputControl.UIS_EveryDayItem", "wait 1", "show");
		// On a new day the counts and the claimed flags are back to zero.
		Assert.Contains("0/1 ", s[0]);
		Assert.Equal("0", Save(dir, "everyDay").GetAttribute("get1"));
	}

	[Fact]
	public void EnergyRefusesAMissionRefillsAndRegenerates()
	{
		string dir = HostRun.NewUserFolder();
		Run(dir);
		Edit(dir, "energy", "num", "0", "time", Tools.currentTimeMillis().ToString());
		Edit(dir, "coin", "", "30");
		Edit(dir, "energyMedic", "", "1");
		string[] s = Run(dir, "click UISwitchInputControl.UIS_ShowAttrNotEnough", "wait 3", "show", "click EnergyTishiManage.useEnergyMedic", "wait 1",
			"click EnergyTishiManage.buyEnergy", "wait 1", "show");
		Assert.Contains("m_num: 剩余：1个", s[0]);
		// Gold drops from 30 to 10, so the bought energy cost 20 gold. Energy ends at 10.
		Assert.Contains("m_TopGoldLabel: 10\n", s[1]);
		Assert.Equal("10", Save(dir, "energy").GetAttribute("num"));
		Edit(dir, "energy", "num", "3", "time", (Tools.currentTimeMillis() - 700000).ToString());   // 700 s away
		s = Run(dir, "click UISwitchInputControl.UIS_EnergyTishi", "wait 1", "show", "click EnergyTishiManage.FreeEnergy", "wait 1", "show");
		// This is the countdown to the next energy point. About 200 s remain after the 700 s
		// already spent; the pattern allows for the seconds lost while waiting.
		Assert.Matches("m_time: 03:(20|1\\d)", s[0]);
		Assert.DoesNotContain("m_num:", s[1]);   // the free energy closes the prompt
		// The free grant takes energy from 3 to 6; no full regeneration step has passed.
		Assert.Equal("6", Save(dir, "energy").GetAttribute("num"));
	}

	// In battle, a restart with no energy left opens the energy prompt; a potion adds one energy, the prompt closes, and the
	// restart then goes through and spends it.
	[Fact]
	public void BattleRestartWithoutEnergyOpensTheEnergyPrompt()
	{
		string dir = HostRun.NewUserFolder();
		Run(dir);
		Edit(dir, "energy", "num", "1", "time", Tools.currentTimeMillis().ToString());
		Edit(dir, "energyMedic", "", "1");
		string[] s = Run(dir, "click UISwitchInputControl.UIS_StartItem", "wait 1", "click UISwitchInputControl.UIS_MainTaskItem", "wait 1",
			"click UISwitchInputControl.UIS_ShowAttrNotEnough", "wait 6", "click UIInputControl.Start_Item", "wait 1", "click UIInputControl.restart_Item", "wait 1", "show",
			"click EnergyTishiManage.useEnergyMedic", "wait 1", "show", "click EnergyTishiManage.close_Item", "show", "click UIInputControl.restart_Item", "wait 5", "show");
		// Starting the mission spent the only energy point, so the restart opens the prompt in the
		// battle scene.
		Assert.StartsWith("Scene_KillMap", s[0]);
		Assert.Contains("m_num: 剩余：1个", s[0]);
		Assert.Matches("m_time: \\d\\d:\\d\\d", s[0]);
		Assert.Contains("m_num: 剩余：0个", s[1]);
		Assert.DoesNotContain("m_num:", s[2]);
		// The potion's one point is spent by the restart that follows, leaving 0.
		Assert.Equal("0", Save(dir, "energy").GetAttribute("num"));
	}

	[Fact]
	public void DailyGunTrialBattleThenRecommendedGunAndBoughtEntries()
	{
		string dir = HostRun.NewUserFolder();
		string[] s = Run(dir, "click UISwitchInputControl.UIS_DailyTaskItem", "wait 1", "click UISwitchInputControl.UIS_ShowAttrNotEnough", "wait 1", "show",
			"click DailyGunShow.startGame", "wait 8", "click UIInputControl.Start_Item", "wait 170", "show", "click UIInputControl.quit_1_Item", "wait 5", "show");
		Assert.Contains("m_gunName: 莫辛纳甘狙击步枪", s[0]);
		Assert.StartsWith("Scene_KillMap", s[1]);
		Assert.Contains("m_CartridgeLabel: 子弹无限", s[1]);   // the daily map, with the daily gun
		Assert.Contains("m_infoLabel: 任务失败", s[1]);
		Assert.Contains("m_name: 莫辛纳甘狙击步枪", s[2]);
		Assert.Contains("m_write_2: 100", s[2]);
		// enterNum counts the trial tries left: one battle has taken it down to 2.
		Assert.Equal("2", Save(dir, "map/dailyJob").GetAttribute("enterNum"));
		Edit(dir, "map/dailyJob", "enterNum", "0");
		Edit(dir, "coin", "", "5");
		string[] buy = { "click UISwitchInputControl.UIS_DailyTaskItem", "wait 1", "click UISwitchInputControl.UIS_ShowAttrNotEnough", "wait 1", "show", "click ShowMessage.toBuyDaily", "wait 1", "show" };
		s = Run(dir, buy);
		Assert.Contains("今日试枪次数已经用完", s[0]);
		// Buying more tries costs the 5 gold and sets the count back to 3.
		Assert.Equal("3", Save(dir, "map/dailyJob").GetAttribute("enterNum"));
		Assert.Equal("0", Save(dir, "coin").InnerText);
		// Short of gold, the game's message closes at once on the gold pop-up.
		Edit(dir, "map/dailyJob", "enterNum", "0");
		Assert.Contains("m_ShowLabel: 500\n", Run(dir, buy)[1]);
		Assert.Equal("0", Save(dir, "map/dailyJob").GetAttribute("enterNum"));
	}

	[Fact]
	public void KillTaskAwardsAreClaimedOnceWhenReached()
	{
		string dir = HostRun.NewUserFolder();
		Run(dir);
		Edit(dir, "zhongjiJob", "totalNum", "100");   // awards at 50 and 100 kills reached
		Run(dir, "click UISwitchInputControl.UIS_KillTaskAwardItem", "wait 1", "click KillTaskAward.getGood", "wait 1", "click KillTaskAward.getGood", "wait 1",
			"click UISwitchInputControl.UIS_KillTaskAwardItem", "wait 1", "click KillTaskAward.getGood", "wait 1", "click KillTaskAward.getGood", "wait 1");
		// Two claims in each of the two visits mark the first two awards as claimed. Their items
		// show up in the slowTime, bombNum and specialBullet elements.
		Assert.StartsWith("22", Save(dir, "zhongjiJob").GetAttribute("awardGet"));
		Assert.Equal(("2", "1", "2"), (Save(dir, "slowTime").InnerText, Save(dir, "bombNum").InnerText, Save(dir, "specialBullet").InnerText));
		// With none of the first 20 awards still locked, the hub's kill bar shows the 20th.
		Edit(dir, "zhongjiJob", "totalNum", "1000");
		Assert.Contains("m_GoodsLabel: 1000\n", Run(dir, "show")[0]);
	}

	[Fact]
	public void AchievementIsClaimedOnceWhenReached()
	{
		string dir = HostRun.NewUserFolder();
		Run(dir);
		// Totals and types are set so that achievements 1 and 18 are reached and ready to claim.
		Edit(dir, "totalNum", "total_1", "10", "total_3", "1");
		Edit(dir, "ach", "achType_1", "1", "achType_18", "1");
		string[] s = Run(dir, "click UISwitchInputControl.UIS_AchievementItem", "wait 1", "show", "click UISceneTableCellAnimation.Achievement_Item", "wait 1",
			"click UISceneTableCellAnimation.Achievement_Item", "wait 1", "show", "click T_17/UISceneTableCellAnimation.Achievement_Item", "wait 1",
			"click T_17/UISceneTableCellAnimation.Achievement_Item", "wait 1", "show");
		Assert.Contains("m_PressLabel: 10/10", s[0]);
		Assert.Contains("m_TopMoneyLabel: 500\n", s[1]);
		Assert.Contains("m_TopGoldLabel: 5\n", s[1]);
		// The attributes count from 1 while the cells count from 0, so achType_18 belongs to cell
		// T_17. A value of 2 marks an achievement as claimed, and a second click pays nothing.
		Assert.Equal(("2", "2"), (Save(dir, "ach").GetAttribute("achType_1"), Save(dir, "ach").GetAttribute("achType_18")));
		Assert.Contains("m_TopMoneyLabel: 1000\n", s[2]);
	}

	// A won battle with one head-shot kill (the enemy in front of the gun): the settlement raises the daily tasks (played,
	// kills, head shots, won) and the totals the achievements read, so task 4's first tier and "1 mission" are claimable.
	[Fact]
	public void WonBattleRaisesDailyTasksAndAchievementTotals()
	{
		HostRun.StartInProcess();
		GameHost.Execute("wait 12");
		// Setting the guide to int.MaxValue keeps the tutorial out of the battle. ToHub's first
		// wait is skipped below because it has already been executed.
		P.setGuide(int.MaxValue.ToString());
		foreach (string c in ToHub.Skip(1).Concat(new[] { "click UISwitchInputControl.UIS_StartItem", "wait 1", "click UISwitchInputControl.UIS_MainTaskItem", "wait 1",
			"click UISwitchInputControl.UIS_ShowAttrNotEnough", "wait 6", "click UIInputControl.Start_Item", "click UIInputControl.aimSlider 1", "wait 1",
			"click UIInputControl.shoot_Item", "click UIInputControl.shoot_over_Item" })) GameHost.Execute(c);
		EngineHost.Run(20f);
		Assert.Contains("m_infoLabel: 任务完成", GameHost.Show());
		Assert.Equal(new[] { 1, 1, 1, 1 }, Enumerable.Range(1, 4).Select(P.getEveryDayTaskNum));
		// Totals 0 to 2 each went up by one; totals 3 and 4 are untouched by this battle.
		Assert.Equal(new[] { 1, 1, 1, 0, 0 }, Enumerable.Range(0, 5).Select(P.getPlayerTotal));
		Assert.Equal((false, 1, 0), (P.bEveryDayTaskFinished(2), P.getAchievementType(17), P.getAchievementType(0)));
		// Claiming task 4's first tier pays 500.
		Assert.Equal(500, P.castEveryDay(4));
	}

	[Fact]
	public void FreeGiftAfterBattleShowsAtMostThreeTimes()
	{
		string[] round = { "click UISwitchInputControl.UIS_ShowAttrNotEnough", "wait 5", "click UIInputControl.quit_1_Item", "wait 5", "show", "click JFPopFreeGift.OnBtnClick", "wait 1" };
		string[] s = Run(HostRun.NewUserFolder(), round.Concat(round).Concat(round).Concat(round).ToArray());
		// The first three rounds each offer a 10-gold gift, so gold is 20 after two gifts and 30
		// after three. The fourth round offers none.
		Assert.All(s.Take(3), screen => Assert.Contains(": x10\n", screen));
		Assert.Contains("m_TopGoldLabel: 20\n", s[2]);
		Assert.DoesNotContain(": x10\n", s[3]);
		Assert.Contains("m_TopGoldLabel: 30\n", s[3]);
		Assert.Contains("m_TopMoneyLabel: 150\n", s[3]);
	}

	[Fact]
	public void AdRewardsComeOnlyFromAFinishedAdWhenAdsAreOn()
	{
		InProcessHub("click UISwitchInputControl.LiBaoBuy_MainUI_Item", "click LibaoMainUILibao.FreeBuy", "wait 1");
		Assert.Equal((0UL, 0UL), (P.Money, P.Coin));   // the hub turned ads off
		Global.ShowAds = true;
		try
		{
			// The gift button of the hub's prefab, with its cool-down counter and that counter's label.
			var gift = new GameObject("gift").AddComponent<LibaoMainUILibao>();
			UILabel time = new GameObject("TimeLabel").AddComponent<UILabel>();
			time.transform.parent = (gift._timeCounter = new GameObject("counter").AddComponent<TimeCounter>()).transform;
			gift._timeCounter.adPos = eAdPos.timegift;
			EngineHost.Frame();
			gift.FreeBuy();
			EngineHost.Run(1f);
			// One finished ad pays 600 silver and 15 gold and starts the counter, which reads just
			// under five minutes a second later.
			Assert.Equal((600UL, 15UL), (P.Money, P.Coin));
			Assert.Matches("^04:5\\d$", time.text);
			for (int i = 0; i < 3; i++)
			{
				gift.FreeBuy();
				EngineHost.Run(1f);
			}
			// Two of the next three presses pay out; the third finds the day's free claims used
			// up.
			Assert.Equal((1800UL, 45UL), (P.Money, P.Coin));
			Assert.Equal("已领完", time.text);
			Assert.Contains("今天免费领取次数已用完", GameHost.Show());
			GameHost.Execute("click UISwitchInputControl.LiBaoBuy_MainUI_Item");
			EngineHost.Run(1f);
			// The hub's own gift button still pays a further 600 and 15.
			Assert.Equal((2400UL, 60UL), (P.Money, P.Coin));
			P.castEnergy(5);
			GameHost.Execute("click UISwitchInputControl.UIS_EnergyTishi");
			GameHost.Execute("click EnergyTishiManage.FreeEnergy");
			EngineHost.Run(1f);
			Assert.Equal(7, P.EnergyNum);
			// Every fifth achievement claim shows an interstitial and starts the count again.
			P.setAchievementType(0, "1");
			PlayerPrefs.SetInt("achievementNumber", 4);
			GameHost.Execute("click UISwitchInputControl.UIS_AchievementItem");
			EngineHost.Run(1f);
			GameHost.Execute("click UISceneTableCellAnimation.Achievement_Item");
			// With the counter at 4, this claim is the fifth: the achievement is marked claimed
			// (2) and the counter returns to 0.
			Assert.Equal((2, 0), (P.getAchievementType(0), PlayerPrefs.GetInt("achievementNumber")));
		}
		finally { Global.ShowAds = false; }
	}

	[Fact]
	public void CrossPromotionListShowsOnlyTheSavedGames()
	{
		InProcessHub("click UISwitchInputControl.UIS_ShowAttrNotEnough", "wait 5", "click UIInputControl.JumpClick");
		// The list manager is a private instance field, so it is read through reflection from the
		// UIInputControl instance.
		var list = (GameList_1Manage)typeof(UIInputControl).GetField("_GameListManage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.GetValue(UIInputControl.getInstance);
		// With no saved games, the jump click leaves the list hidden.
		Assert.False(list.gameObject.activeSelf);
		var icon = new Texture2D();
		GameDataManage.Instance.saveGameList(icon);
		GameHost.Execute("click UIInputControl.JumpClick");
		Assert.True(list.gameObject.activeSelf);
		Assert.Same(icon, list.m_icons[0].mainTexture);
		// Only one game was saved, so only the first icon slot is filled and the second stays
		// hidden.
		Assert.False(list.m_icons[1].gameObject.activeSelf);
	}

	[Fact]
	public void AssetBundleIsUnpackedFromItsLzmaFileAndLoaded()
	{
		EngineHost.Reset();
		// The path is relative, so Directory.CreateDirectory makes a "jar:file:" folder in the
		// working directory, which the finally block deletes.
		string assets = "jar:file://" + Application.dataPath + "!/assets/", source = Path.GetTempFileName();
		Directory.CreateDirectory(assets);
		try
		{
			// A fixed 5000-byte pattern, so the unpacked file can be compared with it byte for
			// byte.
			byte[] bytes = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7 % 13)).ToArray();
			File.WriteAllBytes(source, bytes);
			ResourceLoad.CompressFileLZMA(source, assets + "Enemy.zip");
			// A name with no packed file returns null.
			Assert.Null(ResourceLoad.Load("Missing"));
			var loaded = (GameObject)ResourceLoad.Load("Enemy");
			// Loading "Enemy" unpacks Enemy.zip into Enemy.assetbundle holding the original bytes
			// and returns the loaded object.
			Assert.Equal(bytes, File.ReadAllBytes(assets + "Enemy.assetbundle"));
			Assert.StartsWith("Enemy", loaded.name);
			// A second load of the same name also returns an object.
			Assert.NotNull(ResourceLoad.Load("Enemy"));
			ResourceLoad.UnLoadResource();
		}
		finally { Directory.Delete("jar:file:", true); File.Delete(source); }
	}
}
