using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Pick and start a mission, play a level to its end, pause/restart/quit, props in battle. Each level's
// layout (the host's) puts the enemies its goal counts, one at a time, on the gun camera's first line of sight.
public class BattleTests
{
	static readonly string[] ToHub = { "wait 12", "click GameStart.Start_Item", "wait 5", "click UISwitchInputControl.UIS_StartItem", "wait 1" };
	static readonly string[] StartMain = { "click UISwitchInputControl.UIS_MainTaskItem", "wait 1", "click UISwitchInputControl.UIS_ShowAttrNotEnough", "wait 6" };
	static JFPlayerData P => JFPlayerData.Instance;
	static string[] Screens(string output) => output.Split("scene: ").Skip(1).ToArray();

	// A new player in this process up to the map, with the guide done; `before` runs once the save is loaded.
	static void InProcess(Action before, params string[] commands)
	{
		HostRun.StartInProcess();
		GameHost.Execute(ToHub[0]);
		P.setGuide(int.MaxValue.ToString());
		before?.Invoke();
		foreach (string c in ToHub.Skip(1).Concat(commands)) GameHost.Execute(c);
	}

	static string Clock() => GameHost.Show().Split('\n').FirstOrDefault(l => l.StartsWith("m_Time_1"));

	static void Run(params string[] commands)
	{
		foreach (string c in commands) GameHost.Execute(c);
	}

	static void Shoot(float wait)
	{
		GameHost.Execute("click UIInputControl.shoot_Item");
		GameHost.Execute("click UIInputControl.shoot_over_Item");
		EngineHost.Run(wait);
	}

	[Fact]
	public void PickShowsEachMissionTypeOrItsLock()
	{
		string[] s = Screens(HostRun.Run(HostRun.NewUserFolder(), ToHub.Concat(new[] {
			"click UISwitchInputControl.UIS_MainTaskItem", "wait 1", "show",
			"click UISwitchInputControl.UIS_MoneyTaskItem", "wait 1", "show",
			"click UISwitchInputControl.UIS_KillTaskItem", "wait 1", "show",
			"click UISwitchInputControl.UIS_DailyTaskItem", "wait 1", "show",
			"click UISceneMapSwitch.SwtichMove 5", "wait 1", "click UISwitchInputControl.UIS_MainTaskItem", "wait 1", "show" }).ToArray()));
		Assert.Contains("m_TittleLabel: 主线任务 1-1", s[0]);
		Assert.Contains("开启条件：完成主线任务1-11关", s[1]);
		Assert.Contains("开启条件：完成主线任务1-14", s[2]);
		Assert.Contains("试用今日枪械", s[3]);
		Assert.Contains("本关未开启", s[4]);
	}

	[Fact]
	public void BountyOpensAtMain1_11AndKillAfter1_14()
	{
		InProcess(null);
		UISwitchInputControl ui = UISwitchInputControl.getInstance;
		foreach (var (primary, bounty, kill) in new[] { (10, false, false), (11, true, false), (14, true, false), (15, true, true) })
		{
			P.MapPrimary = primary;
			ui.UIS_MoneyTaskItem();
			Assert.Equal(bounty, ui._type == MapType.MoneyMap);
			ui.UIS_KillTaskItem();
			Assert.Equal(kill, ui._type == MapType.KillMap);
			ui.UIS_MainTaskItem();
		}
	}

	[Fact]
	public void StartSpendsEnergyWritesTheHandOffAndLoadsTheBattle()
	{
		InProcess(null);
		int energy = P.EnergyNum;
		Run(StartMain);
		Assert.Equal("Scene_KillMap", Application.loadedLevelName);
		Assert.Equal(energy - 1, P.EnergyNum);
		Assert.Equal((1, "1", 1), (PlayerPrefs.GetInt("_type"), PlayerPrefs.GetString("_level"), PlayerPrefs.GetInt("_unit")));
		Assert.Contains("m_talkLabel: 三哥", GameHost.Show());
	}

	[Fact]
	public void StartGoesThroughThePopUpTheCodeChooses()
	{
		// Daily: the trial gun preview, paid with a daily entry.
		InProcess(null, "click UISwitchInputControl.UIS_DailyTaskItem", "wait 1");
		int entries = P.getEnterDailyNum(), energy = P.EnergyNum;
		Run("click UISwitchInputControl.UIS_ShowAttrNotEnough", "wait 1");
		Assert.True(UnityEngine.Object.FindObjectOfType<DailyGunShow>().gameObject.activeInHierarchy);
		Run("click DailyGunShow.startGame", "wait 3");
		Assert.Equal((3, "Scene_KillMap", energy, entries - 1), (PlayerPrefs.GetInt("_type"), Application.loadedLevelName, P.EnergyNum, P.getEnterDailyNum()));
		// Boss: the starting gun falls short of the requirement, so the not-enough pop-up shows and nothing is spent.
		InProcess(null, "click UISwitchInputControl.UIS_SnipTaskItem", "wait 1");
		energy = P.EnergyNum;
		Run("click UISwitchInputControl.UIS_ShowAttrNotEnough", "wait 4");
		Assert.True(UnityEngine.Object.FindObjectOfType<AttrNotEnoughManage>().gameObject.activeInHierarchy);
		Assert.Equal(energy, P.EnergyNum);
		// A gun that meets it: the boss energy is spent, the boss carousel opens, and it starts the boss level.
		InProcess(() => { var g = P.getMainGun(); g.Damage = g.Accuracy = g.Zoom = g.Clip = g.Thermal = 300; }, "click UISwitchInputControl.UIS_SnipTaskItem", "wait 1");
		energy = P.EnergyNum;
		Run("click UISwitchInputControl.UIS_ShowAttrNotEnough", "wait 4", "click BossItemManage.toStartGame", "wait 3");
		Assert.Equal((5, "Scene_1"), (PlayerPrefs.GetInt("_type"), Application.loadedLevelName));
		Assert.Equal(energy - TSingleton<MapManage>.Instance.m_map[0].getSnipCast(), P.EnergyNum);
		// No energy left: the energy prompt.
		InProcess(() => P.EnergyNum = 0, StartMain);
		Assert.Equal("SwitchUIScene", Application.loadedLevelName);
		Assert.True(UnityEngine.Object.FindObjectOfType<EnergyTishiManage>().gameObject.activeInHierarchy);
	}

	[Fact]
	public void LevelRunsToItsTimeLimitAndTheSettlementPaysIntoTheHub()
	{
		string[] s = Screens(HostRun.Run(HostRun.NewUserFolder(), ToHub.Concat(StartMain).Concat(new[] {
			"click UIInputControl.Start_Item", "wait 1", "swipe 30 10", "pinch 20", "click UIInputControl.aimSlider 1", "wait 1", "show",
			"wait 600", "show", "click UIInputControl.quit_1_Item", "wait 6", "show" }).ToArray()));
		Assert.Contains("m_SelectLabel: 4.0x", s[0]);
		Assert.Contains("m_infoLabel: 任务失败", s[1]);
		Assert.Contains("m_moneyLabel: +22", s[1]);
		Assert.StartsWith("SwitchUIScene", s[2]);
		Assert.Contains("m_TopMoneyLabel: 22\n", s[2]);
	}

	// A new player's run: the tutorial leads into main 1-1, a head shot kills the enemy in front of the gun, the mission is
	// won and its settlement paid; back in the hub the tutorial goes on (guide 5) and 1-2 is offered.
	[Fact]
	public void NewPlayerWinsMain1_1AndTheHubOffers1_2()
	{
		string[] s = Screens(HostRun.Run(HostRun.NewUserFolder(), "wait 12", "click GameStart.Start_Item", "wait 5", "click GuideMaskLayer.exit", "wait 1",
			"click GuideGetGun.close", "wait 1", "click GuideMaskLayer.exit", "wait 1", "click GuideMaskLayer.exit", "wait 1", "click GuideMaskLayer.exit", "wait 1",
			"click GuideMaskLayer.exit", "click UISwitchInputControl.UIS_ShowAttrNotEnough", "wait 8", "click UIInputControl.Start_Item", "wait 3",
			"click UIInputControl.aimSlider 1", "wait 1", "click UIInputControl.shoot_Item", "click UIInputControl.shoot_over_Item", "wait 20", "show",
			"click UIInputControl.quit_1_Item", "wait 10", "show"));
		Assert.Contains("m_infoLabel: 任务完成", s[0]);
		Assert.Contains("m_moneyLabel: +110", s[0]);
		Assert.Contains("m_killHeadLabel: 1\n", s[0]);
		Assert.Contains("果然是我三哥", s[1]);
		Assert.Contains("m_TittleLabel: 主线任务 1-2", s[1]);
		Assert.Contains("m_TopMoneyLabel: 110\n", s[1]);
	}

	// A swipe turns the Player and the gun camera under it: a shot after a swipe away misses, one after the swipe back kills.
	[Fact]
	public void SwipeTurnsTheLineTheGunFiresAlong()
	{
		InProcess(null, StartMain.Concat(new[] { "click UIInputControl.Start_Item", "wait 1", "swipe 100 0", "wait 1", "click UIInputControl.aimSlider 1", "wait 1" }).ToArray());
		Shoot(20f);
		Assert.Equal(0, GameDataControl.getInstance.KillNumber);
		Run("swipe -100 0", "wait 1");
		Shoot(20f);
		Assert.Equal(1, GameDataControl.getInstance.KillNumber);
	}

	[Fact]
	public void HitsFollowColliderTagRangeAndBombRadius()
	{
		InProcess(null, StartMain.Concat(new[] { "click UIInputControl.Start_Item", "click UIInputControl.aimSlider 1", "wait 1" }).ToArray());
		float damage = P.getMainGun().Damage;
		EnemyHealth enemy = EnemyController.getInstance.Enemies.Values.Single().m_enemyHealth;
		float blood = enemy.Blood;
		// Aimed 2 m lower, at the arm: half the gun's damage, the enemy lives; 20 m further back, out of the bullet's range, no hit.
		Transform cam = Gun.getInstance.m_MainCameraObj.transform;
		cam.position += new Vector3(0, -2, 0);
		Shoot(3f);
		Assert.Equal(blood - damage * 0.5f, enemy.Blood);
		Assert.Contains("m_CartridgeLabel: 4/5", GameHost.Show());
		cam.position += cam.forward * -20;
		Shoot(3f);
		Assert.Equal(blood - damage * 0.5f, enemy.Blood);
		Assert.Equal(0, GameDataControl.getInstance.KillNumber);
		Run("click UIInputControl.cartridge_Item", "wait 3");
		Assert.Contains("m_CartridgeLabel: 5/5", GameHost.Show());
		// A barrel kills the living enemies within its radius as bomb deaths, and only them.
		void Barrel(float beyond)
		{
			var bomb = new GameObject("barrel").AddComponent<EnemyBomb>();
			bomb.transform.position = enemy.transform.position + new Vector3(bomb.m_distance + beyond, 0, 0);
			bomb.Explode(null, true);
			EngineHost.Run(0.5f);
		}
		Barrel(1);
		Assert.Equal(blood - damage * 0.5f, enemy.Blood);
		Barrel(-1);
		Assert.Equal((1, 1), (GameDataControl.getInstance.KillNumber, GameDataControl.getInstance.HasBomb));
	}

	// Mission 1-12 (80 s, with a gun that meets it): pause holds the clock; after a loss there, restart pays again and
	// first shows the prop hint (CyvobexTishi), whose close restarts; quit 2 goes to the hub's shop.
	[Fact]
	public void PauseHoldsTheClockRestartPaysAgainQuitGoesToTheShop()
	{
		InProcess(() => { P.MapPrimary = 12; var g = P.getMainGun(); g.Damage = g.Accuracy = g.Zoom = g.Clip = g.Thermal = 300; },
			StartMain.Concat(new[] { "click UIInputControl.Start_Item", "wait 1" }).ToArray());
		string clock = Clock();
		Run("click UIInputControl.pause_Item", "wait 5");
		Assert.Equal((GameControl.enGameStatus.pause, 0f), (GameControl.getInstance.GameStatus, Time.timeScale));
		Run("click UIInputControl.resume_Item");
		Assert.Equal(("m_Time_1: 01:19.00", "m_Time_1: 01:18.97"), (clock, Clock()));
		Run("wait 82");
		Assert.Contains("m_infoLabel: 任务失败", GameHost.Show());
		int energy = P.EnergyNum;
		Run("click UIInputControl.restart_Item", "wait 1");
		Assert.Equal(energy - 1, P.EnergyNum);
		Assert.True(UnityEngine.Object.FindObjectOfType<CyvobexTishi>().gameObject.activeInHierarchy);
		Run("click CyvobexTishi.close", "wait 5");
		Assert.Equal(("Scene_1", energy - 1), (Application.loadedLevelName, P.EnergyNum));
		Assert.DoesNotContain("任务失败", GameHost.Show());
		Run("click UIInputControl.quit_2_Item", "wait 6");
		Assert.Equal(("SwitchUIScene", GameScene.ShopScene), (Application.loadedLevelName, P.m_playerInScene));
	}

	// Kill task 3 is a hold-out (fewer than 15 escape in 100 s): its time limit wins; KillTaskGameOverControl pays the
	// first win's coin, and quitting returns to the kill-task panel.
	[Fact]
	public void HoldOutKillTaskWinsAtItsTimeLimitAndReturnsToTheKillPanel()
	{
		InProcess(() => (P.MapPrimary, P.MapZhongjiChallenge) = (15, 3), "click UISwitchInputControl.UIS_KillTaskItem", "wait 1",
			"click UISwitchInputControl.UIS_ShowAttrNotEnough", "wait 6");
		ulong coin = P.Coin + (ulong)TSingleton<MapManage>.Instance.m_killJob[2].getCoin(), money = P.Money + (ulong)P.MapSucBaseMoney();
		Run("click UIInputControl.Start_Item", "wait 101");
		Assert.Equal((4, "3", "Scene_KillMap_2"), (PlayerPrefs.GetInt("_type"), PlayerPrefs.GetString("_level"), Application.loadedLevelName));
		Assert.Contains("m_infoLabel: 任务完成", GameHost.Show());
		Assert.Equal((coin, money), (P.Coin, P.Money));
		Run("click UIInputControl.quit_1_Item", "wait 6");
		Assert.Equal(GameScene.KillTaskScene, P.m_playerInScene);
	}

	[Fact]
	public void PropsInBattleAreBoughtUnpaidOrEarnedByAVideo()
	{
		InProcess(null, StartMain.Concat(new[] { "click UIInputControl.Start_Item", "wait 1", "click UIInputControl.snooper_Item" }).ToArray());
		// The thermal scope lasts the gun's thermal time.
		Assert.True(Player.getInstance.isSnooper);
		// A kill-task bike rider born under the thermal scope keeps its rider's controller and the scope's look.
		var rider = new GameObject("rider");
		rider.AddComponent<Animator>();
		rider.AddComponent<RideBikeEnemy>().m_KillMapEnemyArmored = 6;
		EnemySet gear = rider.AddComponent<EnemySet>();
		gear.m_BodyObj.transform.parent = rider.transform;
		gear.setEquip();
		rider.SetActive(false);
		Assert.Same(gear.m_BikeEnemyController, rider.GetComponent<Animator>().runtimeAnimatorController);
		Assert.Equal("erpaoshou/snooper_person", gear.m_BodyObj.GetComponent<Renderer>().material.shader.name);
		Run("wait " + (P.getMainGun().Thermal + 1));
		Assert.False(Player.getInstance.isSnooper);
		Run("click UIInputControl.piercing_Item", "wait 1");
		Assert.True(UnityEngine.Object.FindObjectOfType<BuyItemManage>().gameObject.activeInHierarchy);
		GameHost.Execute("click BuyItemManage.buyOne");
		GameHost.Execute("click BuyItemManage.buyAll");
		EngineHost.Run(2f);
		Assert.Equal((0, 0, 0, 0), (P.getSpecilalBullet(), P.getSlowTime(), P.getTargetFind(), P.getBombNum()));
		// The prop video (ads on, as the remote switch gives them): one armour-piercing bullet, used on resuming.
		Global.ShowAds = true;
		GameHost.Execute("click UIInputControl.WatchVideoGet 1");
		GameHost.Execute("click WatchRewardCtr.watchVideo");
		EngineHost.Run(1f);
		Assert.Contains("恭喜获得： 穿甲弹x1", GameHost.Show());
		Assert.Equal(1, P.getSpecilalBullet());
		GameHost.Execute("click WatchRewardCtr.watchVideo");
		GameHost.Execute("click UIInputControl.resume_Item");
		GameHost.Execute("click UIInputControl.piercing_Item");
		Assert.True(Player.getInstance.isPiercing);
		Global.ShowAds = false;
	}
}
