using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// Buy, upgrade and equip guns; the tutorial. A new player has no silver or gold: the buying players' saves are
// written by the game itself after its own JFPlayerData.addMoney/addCoin (never a payment).
public class GunTests
{
	const string Guide1 = "三哥，我是娴淑", Guide2 = "先弄死一个敌人", Guide3 = "这里是任务说明";
	static readonly string[] ToHub = { "wait 12", "click GameStart.Start_Item", "wait 5" };
	static readonly string[] ToGuns = ToHub.Concat(new[] { "click UISwitchInputControl.UIS_Init", "wait 1" }).ToArray();
	static readonly string[] ToUpgrade = ToGuns.Concat(new[] { "click UISwitchInputControl.UIS_GunUpdateItem", "click ShowGunControl.changeToUpdate", "wait 1" }).ToArray();
	static readonly string[] ToBattle = { "click UISwitchInputControl.UIS_StartItem", "click UISwitchInputControl.UIS_StartGameItem", "wait 8", "show" };

	static JFPlayerData P => JFPlayerData.Instance;

	static void InProcessHub(string user, params string[] more)
	{
		HostRun.SavesWritten();   // the saves an earlier run started on their thread are written first
		HostRun.StartInProcess(user);
		EngineHost.Run(1f);
		foreach (string c in ToHub.Concat(more)) GameHost.Execute(c);
	}

	static string Player(int money, int coin)
	{
		string user = HostRun.NewUserFolder();
		InProcessHub(user);
		P.addMoney(money);
		P.addCoin(coin);
		HostRun.SavesWritten();   // the saves the grants started on their thread are written; this one is the last
		GameDataManage.Instance.saveInfo();
		return user;
	}

	static string[] Screens(string user, params string[][] commands) =>
		HostRun.Run(user, commands.SelectMany(c => c).ToArray()).Split("scene: ").Skip(1).ToArray();

	[Fact]
	public void BuyGunsWithSilverAndGold()
	{
		string user = Player(30000, 100);
		string[] s = Screens(user, ToGuns, new[] {
			"click ShowGunControl.doRight", "click ShowGunControl.buyGunUseMoney", "wait 1", "show",      // sniper 2, 20000 silver
			"click ShowGunControl.buyGunUseMoney", "wait 1", "show",
			"click ShowGunControl.changeToChongfeng", "click ShowGunControl.buyGunUseCoin", "wait 1", "show", // UMP-40, 60 gold
			"click ShowGunControl.doRight", "click ShowGunControl.buyGunUseCoin", "wait 1", "show",      // 150 gold
			"click ShowGunControl.buyGunUseMoney", "wait 1", "show" });                                  // 30000 silver
		Assert.Contains("m_TopMoneyLabel: 10000\n", s[0]);
		Assert.Contains("m_label: 莫辛纳甘狙击步枪\n", s[0]);
		Assert.Contains(StringManage.str_alert_hasBuyGun, s[1]);
		Assert.Contains("m_TopGoldLabel: 40\n", s[2]);
		Assert.Contains("m_label: UMP-40冲锋枪\n", s[2]);
		// Short of gold or silver, the game's message closes at once on the gold or the silver pop-up.
		Assert.Contains("m_ShowLabel: 500\n", s[3]);
		Assert.Contains("m_ShowLabel: 50000\n", s[4]);
		Assert.Contains("m_TopGoldLabel: 40\n", s[4]);
		Assert.Contains("m_TopMoneyLabel: 10000\n", s[4]);
		string again = Screens(user, ToGuns, new[] { "click ShowGunControl.doRight", "click ShowGunControl.buyGunUseMoney", "wait 1", "show" })[0];
		Assert.Contains(StringManage.str_alert_hasBuyGun, again);
	}

	[Fact]
	public void UpgradeWithSilverFinishWithGoldAndAllUpToTheMaximum()
	{
		string[] s = Screens(Player(2000, 200), ToUpgrade, new[] {
			"click ShowGunControl.updateGunAttr", "wait 1", "show",     // ammo 1: 500 silver, at once
			"click ShowGunControl.updateGunAttr", "wait 1", "show",     // ammo 2: 1000 silver, 60 s cool-down
			"click ShowGunControl.updateGunAttr", "wait 1", "show",     // the cool-down finished for 2 gold
			"click ShowGunControl.updateGunAttr", "wait 1", "show",     // ammo 3: 1500 silver, 500 left
			"click ShowGunControl.updateAllGunAttr", "wait 1", "show",  // all to level 5: 100 gold
			"click ShowGunControl.updateGunAttr", "wait 1", "show" });
		Assert.Contains("m_damageValue: 110.0\n", s[0]);
		Assert.Contains("m_TopMoneyLabel: 1500\n", s[0]);
		Assert.Contains("m_damageValue: 110.0\n", s[1]);
		Assert.Contains("m_leftTime: 剩余时间：01:00", s[1]);
		Assert.Contains("m_damageValue: 120.0\n", s[2]);
		Assert.Contains("m_TopGoldLabel: 198\n", s[2]);
		Assert.Contains("m_ShowLabel: 50000\n", s[3]);   // short of silver: the silver pop-up
		Assert.Contains("m_TopMoneyLabel: 500\n", s[3]);
		Assert.Contains("m_damageValue: 150.0\n", s[4]);   // the gun's maxaDamage
		Assert.Contains("m_TopGoldLabel: 98\n", s[4]);
		Assert.Contains(StringManage.str_alert_maxAttrGun, s[5]);
		Assert.Contains("m_damageValue: 150.0\n", s[5]);
		// Thermal is no part of a type 2 gun's full level, so raising it last counts the gun once.
		InProcessHub(HostRun.NewUserFolder());
		P.addCoin(1000);
		P.giveGun(enGunInfoType.Gun_Type_2, 1);
		Assert.Equal(1, P.fastUpdateGunAllLevel(enGunInfoType.Gun_Type_2, 1));
		Assert.Equal(1, P.getPlayerTotal(36));
	}

	[Fact]
	public void EquippedGunIsSavedAndTakenByTheNextBattle()
	{
		string user = Player(0, 60);
		string[] s = Screens(user, ToGuns, new[] { "click ShowGunControl.changeToChongfeng", "click ShowGunControl.buyGunUseCoin", "click ShowGunControl.equip_MainItem" }, ToBattle);
		Assert.Contains("m_CartridgeLabel: 30/30\n", s.Last());   // UMP-40's clip, not the sniper's 5
		Assert.Contains("m_CartridgeLabel: 30/30\n", Screens(user, ToHub, ToBattle).Last());
	}

	[Fact]
	public void TutorialLeadsANewPlayerOnceToTheFirstBattle()
	{
		string user = HostRun.NewUserFolder();
		string[] s = Screens(user, ToHub, new[] { "show", "click GuideMaskLayer.exit", "wait 1", "show", "click GuideGetGun.close", "wait 1", "show",
			"click GuideMaskLayer.exit", "wait 1", "click GuideMaskLayer.exit", "wait 1", "show", "click GuideMaskLayer.exit", "wait 1",
			"click GuideMaskLayer.exit", "click UISwitchInputControl.UIS_ShowAttrNotEnough", "wait 8", "show" });
		Assert.Contains(Guide1, s[0]);
		Assert.Contains("m_gunName: 九九式狙击步枪\n", s[1]);
		Assert.Contains(Guide2, s[2]);
		Assert.Contains(Guide3, s[3]);
		Assert.StartsWith("Scene_KillMap", s[4]);
		string again = Screens(user, ToHub, new[] { "show" })[0];
		Assert.DoesNotContain(Guide1, again);
		Assert.DoesNotContain(Guide2, again);
		Assert.DoesNotContain(Guide3, again);
	}

	// The mission requirements panel (opened from the gun screen once a requirement tip led there) offers the owned gun
	// of the mission's type when none is equipped: its row's main/other buttons equip it.
	[Fact]
	public void RequirementRowEquipsTheGunTheMissionNeeds()
	{
		InProcessHub(HostRun.NewUserFolder());
		P.addCoin(140);
		foreach (string c in new[] { "click UISwitchInputControl.UIS_Init", "click ShowGunControl.changeToChongfeng", "click ShowGunControl.buyGunUseCoin",
			"click ShowGunControl.changeToZhongji", "click ShowGunControl.buyGunUseCoin", "click ShowGunControl.equip_MainItem" })
			GameHost.Execute(c);
		Assert.Equal((3, 2), (P.getMainGun().GunType, P.getOhterGun().GunType));   // MG-34 and UMP-40: no sniper for 1-1
		EnterAttrUpdateManage panel = UnityEngine.Object.FindObjectOfType<ShowGunControl>().m_UpdateManage;
		panel.m_jud = true;
		GameHost.Execute("click EnterAttrUpdateManage.onClick");
		GameHost.Execute("click EnterAttrUpdateManage.LabelClick_0");
		UpdateAttrItem row = panel.m_items[0].GetComponent<UpdateAttrItem>();
		Assert.False(row.m_fullState);
		row.toMain();
		Assert.Equal((1, 2), (P.getMainGun().GunType, P.getOhterGun().GunType));
		row.toOther();
		Assert.Equal((2, 1), (P.getMainGun().GunType, P.getOhterGun().GunType));
	}

	// A cool-down ends by itself (GameDataManage.Update → shouldInUpdate, every 2 s) and, off the gun screen, the
	// upgrade-success pop-up tells; with the video upgrade on (ads and the upgrade counter, as the server's switches
	// set them) the next upgrade is free after the ad stand-in's video.
	[Fact]
	public void CoolDownEndsByItselfAndTheVideoUpgradeIsFree()
	{
		InProcessHub(HostRun.NewUserFolder());
		P.addMoney(1500);
		foreach (string c in ToUpgrade.Skip(3).Concat(new[] { "click ShowGunControl.updateGunAttr", "click ShowGunControl.updateGunAttr", "click UISwitchInputControl.UIS_StartItem" }))
			GameHost.Execute(c);
		PlayerGunStruct gun = P.getPlayerGunStruct(0, 0);
		Assert.Equal(110f, gun.Damage, 2);
		gun.setAttrButeTime(EnumUpdateAttribute.Ammo, gun.getAttrButeTime(EnumUpdateAttribute.Ammo) - 60000);   // its 60 s passed
		Thread.Sleep(2100);
		EngineHost.Run(1f);
		Assert.Equal(120f, gun.Damage, 2);
		Assert.Contains("m_info: 升级成功\n", GameHost.Show());
		GameHost.Execute("click UpdateSuccess.close");
		Assert.False(P.m_updateGun);
		Global.ShowAds = Global.isVideoUp = true;
		ulong money = P.Money;
		GameHost.Execute("click ShowGunControl.updateGunAttr");
		EngineHost.Run(1f);
		Assert.Equal(3, gun.getAttrButeLevel(EnumUpdateAttribute.Ammo));
		Assert.Equal(130f, gun.Damage, 2);
		Assert.Equal(money, P.Money);
		Assert.False(Global.isVideoUp);
		Global.ShowAds = false;
	}
}
