using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// The data files, their load at the start, the save (keyed by the device id) and its fall-backs.
public class DataTests
{
	static JFPlayerData P => JFPlayerData.Instance;

	// Starts the game in process on this user folder and runs it to StartScene, which gets the device id and loads all.
	static void Start(string user)
	{
		HostRun.SavesWritten();   // the saves an earlier run started on their thread are written first
		HostRun.StartInProcess(user);
		EngineHost.Run(2f);
	}

	// A player with these values, written by the game's own save; the backups of the start's default save are gone first.
	static string Saved(string user)
	{
		Start(user);
		P.addMoney(12345);
		P.addCoin(67);
		P.Level = 3;
		P.MapPrimary = 5;
		P.giveGun(enGunInfoType.Gun_Type_2, 2);
		P.EnergyTime = Tools.currentTimeMillis();
		P.EnergyNum = 7;
		HostRun.SavesWritten();
		foreach (string f in Directory.GetFiles(user, "User_*")) File.Delete(f);
		GameDataManage.Instance.saveInfo();
		return user;
	}

	[Fact]
	public void StartLoadsEveryDataFile()
	{
		Start(HostRun.NewUserFolder());
		Assert.Equal("StartScene", Application.loadedLevelName);
		Assert.True(P.m_loadDataSuc);
		GunStruct gun = TSingleton<GunDataManage>.Instance.getGun(0, 1);
		Assert.Equal((20000, 100), (gun.getNeedMoney(), gun.getNeedCoin()));
		SmallMapStruct mission = TSingleton<MapManage>.Instance.m_map[0].m_mainJob[0];
		Assert.Equal(("击杀1名敌人，不要放走敌人", 110, 25), (mission.getPrompt(), mission.getBaseMoney(), mission.getExperces()));
		SevenDayItem day1 = TSingleton<SevenDayManage>.Instance.m_sevenDay[0];
		Assert.Equal((2, 7, 1000), (day1.m_count, day1.m_goods[0].getGoodsId(), day1.m_goods[0].getGoodsNum()));
		Iap silver = TSingleton<IapManage>.Instance.m_iapMoney[0];
		Assert.Equal((2, 2000), (silver.getRMB(), silver.gatValueData()));
		Assert.Equal(50, TSingleton<AchievementManage>.Instance.m_achievement.Count(a => a != null));
		KillTaskAwardStruct[] kills = TSingleton<KillTaskAwardManage>.Instance.m_killAward;
		Assert.Equal((21, 50, 3, 2), (kills.Length, kills[0].getLimitNum(), kills[0].m_award[0].getMapType(), kills[0].m_award[0].getMapValue()));
		Assert.Equal(1, P.getPlayerGunStruct(0, 0).GunId);
		string fresh = HostRun.NewUserFolder();   // a host run on an empty folder writes the player's save there, keyed by the device id
		HostRun.Run(fresh, "wait 3");
		Assert.Contains("<money>0</money>", DESC_.DecryptWithCheck(AndroidDevice.DeviceId, File.ReadAllText(Path.Combine(fresh, "User.bytes"))));
	}

	[Fact]
	public void SaveSurvivesANewStart()
	{
		string user = Saved(HostRun.NewUserFolder());
		Start(user);
		Assert.Equal((12345UL, 67UL, 3, 5, 7), (P.Money, P.Coin, P.Level, P.MapPrimary, P.EnergyNum));
		Assert.NotNull(P.getPlayerGunStruct(1, 1));
		// Past 48 backups a start deletes only the oldest backups, never the save itself.
		HostRun.SavesWritten();
		string backup = Directory.GetFiles(user, "User_*")[0];
		for (int i = 0; i < 49; i++) File.Copy(backup, backup + "_" + i);
		Start(user);
		Assert.True(File.Exists(Path.Combine(user, "User.bytes")));
		Assert.Equal(48, Directory.GetFiles(user, "User_*").Length);
	}

	// A save with a field that doesn't parse marks the load failed, so no later save overwrites it.
	[Fact]
	public void SaveThatFailsToLoadIsNotOverwritten()
	{
		string user = Saved(HostRun.NewUserFolder());
		HostRun.SavesWritten();
		DailyTests.Edit(user, "energy", "maxNum", "x");
		string stored = File.ReadAllText(Path.Combine(user, "User.bytes"));
		Start(user);
		Assert.False(P.m_loadDataSuc);
		P.addMoney(1);
		HostRun.SavesWritten();
		Assert.Equal(stored, File.ReadAllText(Path.Combine(user, "User.bytes")));
	}

	// The save is keyed by the device id: another device gets the default player; this one, whose save the other
	// overwrote, falls back to its backup.
	[Fact]
	public void SaveUnderAnotherDeviceIdIsNotTaken()
	{
		string user = Saved(HostRun.NewUserFolder());
		HostRun.SavesWritten();
		string other = HostRun.Run(new Dictionary<string, string> { { "GAME_DEVICE_ID", "868000000000002" } }, user,
			"click GameStart.Start_Item", "wait 5", "show");
		Assert.Contains("m_TopMoneyLabel: 0\n", other);
		Assert.Contains("m_TopLevelLabel: 等级：1\n", other);
		Assert.Null(DESC_.DecryptWithCheck(AndroidDevice.DeviceId, File.ReadAllText(Path.Combine(user, "User.bytes"))));   // the other's save
		Start(user);
		Assert.Equal((12345UL, 3), (P.Money, P.Level));
	}

	// A damaged save is not taken: the backup is; with the backups damaged too, the default player.
	[Fact]
	public void DamagedSaveFallsBackToBackupThenDefault()
	{
		string user = Saved(HostRun.NewUserFolder());
		HostRun.SavesWritten();
		Damage(Path.Combine(user, "User.bytes"));
		Start(user);
		Assert.Equal((12345UL, 3), (P.Money, P.Level));
		HostRun.SavesWritten();
		foreach (string f in Directory.GetFiles(user, "User*")) Damage(f);
		Start(user);
		Assert.Equal((0UL, 0UL, 1, 1), (P.Money, P.Coin, P.Level, P.MapPrimary));
		Assert.True(P.m_loadDataSuc);
	}

	// Cuts the file in half, as a write that stopped midway; a file cut twice stays damaged.
	static void Damage(string file)
	{
		string text = File.ReadAllText(file);
		File.WriteAllText(file, text.Substring(0, text.Length / 2));
	}
}
