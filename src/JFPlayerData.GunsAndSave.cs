/*
 * Manages a player's owned guns, equip slots, energy checks, achievements and the save file, all
 * on one partial player-data object. Catalogue guns live in GunDataManage.m_guns and owned guns in
 * m_playerGuns; both are indexed by (int)gunType - 1 and keyed by gunId - 1, so public methods
 * take 1-based type and id values, except getPlayerGunStruct, which takes 0-based ones. Purchases,
 * upgrades and achievement changes end in SaveDataThread, which runs savePlayerData on a worker
 * thread and folds requests made during a running save into one follow-up save. m_lockThread
 * guards adding guns, reading the gun tables while saving, and the save-thread bookkeeping.
 * Ownership and upgrade changes also feed the player totals and checkAchievement.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Threading;
public partial class JFPlayerData {

	#region  枪械操作相关
	/// <summary>
	/// Buys a gun with Money. Result codes: -1 for a bad type or missing catalogue entry, -2 if
	/// already owned, -3 if the catalogue price is not positive, -6 if Money is short, and 1 if
	/// bought. gunType must be at least 1 and gunId must be a catalogue key plus one, because both
	/// are shifted down by one for the lookups. All checks run before anything changes, so every
	/// negative result leaves Money and the gun tables untouched.
	/// </summary>
	public int buyGunByMoney(enGunInfoType gunType,int gunId)//购买枪械，银币购买
	{
		if (gunType >= enGunInfoType.Gun_Max)
		{
			return -1;
		}
		Dictionary<int, GunStruct> gunStructs = TSingleton<GunDataManage>.Instance.m_guns [(int)gunType - 1];
		if (gunStructs == null||gunStructs.Count == 0)
		{
			return -1;
		}

		GunStruct gun = gunStructs[gunId-1];
		if (gun == null)
		{
			return -1;
		}
		
		// Ownership is keyed by gunId - 1, the same key used when the gun is added below, so a
		// second purchase of the same gun stops here before any charge.
		if (m_playerGuns [(int)gunType-1].ContainsKey (gunId-1))
		{
			return -2;//此种枪已拥有
		}

		int needMoney = gun.getNeedMoney();
		if (needMoney <= 0)
		{
			return -3;//------------------------------过渡赠送-------------数据问题
		}

		
		// needMoney is known to be positive here, so the ulong cast keeps its value and Money is
		// compared and charged in the same unit.
		if (Money < (ulong)needMoney)
		{
			return -6;//金钱不足
		}
		Dictionary<string,object> dic = new Dictionary<string, object>();
		dic.Add("buyGunByMoney_"+(int)gunType+"_"+gunId,"银币购买枪 "+gun.m_gunName);
		TalkingDataGA.OnEvent("Gun",dic);
		Money -= (ulong)needMoney;

		// The new owned gun starts with every upgrade attribute at level 0 and no running timer.
		// It copies its base stats and the full-upgrade price from the catalogue entry, which are
		// the same fields savePlayerData later writes.
		PlayerGunStruct playerGun = new PlayerGunStruct ();
		playerGun.GunType = (int)gunType;
		playerGun.GunId = gunId;
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Ammo,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Ammo,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Barrel,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Barrel,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Muzzle,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Muzzle,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Stock,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Stock,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Sights,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Sights,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Clip,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Clip,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Thermal,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Thermal,0);
		playerGun.Damage = gun.getDamage ();
		playerGun.Accuracy = gun.getAccuracy ();
		playerGun.Zoom = gun.getZoom ();
		playerGun.Clip = gun.getClip ();
		playerGun.Thermal = gun.getThermal ();
		playerGun.UpdateAllCoin = gun.getAllUpdateCoin ();

		// The lock covers only the Add statement, so the save thread never enumerates this
		// dictionary while it changes. The equip slot and the totals below are updated outside it.
		lock (m_lockThread)
		m_playerGuns [(int)gunType-1].Add (gunId-1, playerGun);
		// Slot 2 is the secondary slot returned by getOhterGun. A gun bought while it is empty is
		// equipped there automatically, and an occupied slot is left alone.
		if (m_playerEquipGun [2] == null)
		{
			m_playerEquipGun[2] = playerGun;
		}

		checkGunNum((enGunInfoType)playerGun.GunType);
		SaveDataThread();
		return 1;
	}

	/// <summary>
	/// Grants a gun for free, with the same validation and setup as buyGunByMoney but with no
	/// charge, no analytics event and no result code. An invalid or already-owned gun makes it
	/// return silently with nothing changed.
	/// </summary>
	public void giveGun(enGunInfoType gunType,int gunId)//赠送枪械
	{
		if (gunType >= enGunInfoType.Gun_Max)
		{
			return;
		}
		Dictionary<int, GunStruct> gunStructs = TSingleton<GunDataManage>.Instance.m_guns [(int)gunType - 1];
		if (gunStructs == null||gunStructs.Count == 0)
		{
			return;
		}
		
		GunStruct gun = gunStructs[gunId-1];
		if (gun == null)
		{
			return;
		}
		
		if (m_playerGuns [(int)gunType-1].ContainsKey (gunId-1))
		{
			return;
		}

		PlayerGunStruct playerGun = new PlayerGunStruct ();
		playerGun.GunType = (int)gunType;
		playerGun.GunId = gunId;
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Ammo,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Ammo,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Barrel,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Barrel,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Muzzle,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Muzzle,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Stock,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Stock,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Sights,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Sights,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Clip,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Clip,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Thermal,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Thermal,0);
		playerGun.Damage = gun.getDamage ();
		playerGun.Accuracy = gun.getAccuracy ();
		playerGun.Zoom = gun.getZoom ();
		playerGun.Clip = gun.getClip ();
		playerGun.Thermal = gun.getThermal ();
		playerGun.UpdateAllCoin = gun.getAllUpdateCoin ();

		lock (m_lockThread)
		m_playerGuns [(int)gunType-1].Add (gunId-1, playerGun);
		if (m_playerEquipGun [2] == null)
		{
			m_playerEquipGun[2] = playerGun;
		}
		checkGunNum((enGunInfoType)playerGun.GunType);
		SaveDataThread();
	}
	/// <summary>
	/// Follows the same flow and result codes as buyGunByMoney, but charges Coin at the catalogue's
	/// getNeedCoin price. Here the deduction comes before the analytics event; both still follow
	/// every check.
	/// </summary>
	public int buyGunByCoin(enGunInfoType gunType,int gunId)//购买枪械，金币购买
	{
		if (gunType >= enGunInfoType.Gun_Max)
		{
			return -1;
		}
		Dictionary<int, GunStruct> gunStructs = TSingleton<GunDataManage>.Instance.m_guns [(int)gunType - 1];
		if (gunStructs == null||gunStructs.Count == 0)
		{
			return -1;
		}
		
		GunStruct gun = gunStructs[gunId-1];
		if (gun == null)
		{
			return -1;
		}
		
		if (m_playerGuns [(int)gunType-1].ContainsKey (gunId-1))
		{
			return -2;//此种枪已拥有
		}

		int needCoin = gun.getNeedCoin();
		if (needCoin <= 0)
		{
			return -3;//------------------------------过渡赠送-------------数据问题
		}
		
		if (Coin < (ulong)needCoin)
		{
			return -6;//金钱不足
		}
		Coin -= (ulong)needCoin;
		Dictionary<string,object> dic = new Dictionary<string, object>();
		dic.Add("buyGunByCoin_"+(int)gunType+"_"+gunId,"金币购买枪 "+gun.m_gunName);
		TalkingDataGA.OnEvent("Gun",dic);
		PlayerGunStruct playerGun = new PlayerGunStruct ();
		playerGun.GunType = (int)gunType;
		playerGun.GunId = gunId;
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Ammo,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Ammo,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Barrel,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Barrel,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Muzzle,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Muzzle,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Stock,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Stock,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Sights,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Sights,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Clip,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Clip,0);
		playerGun.setAttrButeLevel(EnumUpdateAttribute.Thermal,0);
		playerGun.setAttrButeTime(EnumUpdateAttribute.Thermal,0);
		playerGun.Damage = gun.getDamage ();
		playerGun.Accuracy = gun.getAccuracy ();
		playerGun.Zoom = gun.getZoom ();
		playerGun.Clip = gun.getClip ();
		playerGun.Thermal = gun.getThermal ();
		playerGun.UpdateAllCoin = gun.getAllUpdateCoin ();

		lock (m_lockThread)
		m_playerGuns [(int)gunType-1].Add (gunId-1, playerGun);
		if (m_playerEquipGun [2] == null)
		{
			m_playerEquipGun[2] = playerGun;
		}
		checkGunNum((enGunInfoType)playerGun.GunType);
		SaveDataThread();
		return 1;
	}

	/// <summary>
	/// 快速升级所有
	/// </summary>
	/// <returns>The update gun all level.</returns>
	/// <param name="gunType">Gun type.</param>
	/// <param name="gunId">Gun identifier.</param>
	public int fastUpdateGunAllLevel(enGunInfoType gunType,int gunId)
	{
		// Raises every upgradable attribute of an owned gun to GunDataManage.GunMaxLevel for one
		// Coin charge of playerGun.UpdateAllCoin. It validates nothing first, so gunType, gunId
		// and ownership must already be valid for the indexers to find entries. Returns -6 when
		// Coin is 0 or below the price, and 1 otherwise. The float price is truncated by the ulong
		// cast, so 120.9 is charged as 120.
		Dictionary<int, GunStruct> gunStructs = TSingleton<GunDataManage>.Instance.m_guns [(int)gunType - 1];
		GunStruct gun = gunStructs [gunId - 1];
		PlayerGunStruct playerGun = m_playerGuns[(int)gunType-1][gunId-1];
		float needCoin = playerGun.UpdateAllCoin;
		if (Coin < (ulong)needCoin||Coin <= 0)
		{
			return -6;//金钱不足
		}
		Coin -= (ulong)needCoin;
		Dictionary<string,object> dic = new Dictionary<string, object>();
		dic.Add("updateGunByMoney_"+(int)gunType+"_"+gunId,"升级枪ALL "+gun.m_gunName);
		TalkingDataGA.OnEvent("Gun",dic);
		// Each attribute from index 0 to Attribute_Max - 1 is visited. checkIsMaxLevel skips
		// capped attributes, but for type 3 guns with id 4 or more it never reports a cap, so the
		// second test skips those attributes once they are already at GunMaxLevel.
		for(int i=0;i<(int)EnumUpdateAttribute.Attribute_Max;i++)
		{
			int ret = checkIsMaxLevel(gunType,gunId,(EnumUpdateAttribute)i);
			if (ret < 0)
			{
				continue;
			}
			if (gunId >=4 && gunType == enGunInfoType.Gun_Type_3 && playerGun.getAttrButeLevel((EnumUpdateAttribute)i) >= GunDataManage.GunMaxLevel)
			{
				continue;
			}
			// Every level still to reach adds its own row, a cooling-down level's too, as single upgrades
			// (and UpdateGunAttrLevel) do. checkGunA counts an attribute only when it has reached the cap.
			for (int lv = playerGun.getAttrButeLevel((EnumUpdateAttribute)i) - (playerGun.getAttrButeTime((EnumUpdateAttribute)i) > 0 ? 1 : 0); lv < GunDataManage.GunMaxLevel; lv++)
			{
				// Worked example with a cap of 5: level 3 with a running timer starts lv at 2, so
				// levels 3, 4 and 5 are each set and applied, which is three UpdateGun calls.
				// Level 3 with no timer starts at 3 and applies only 4 and 5.
				playerGun.setAttrButeLevel((EnumUpdateAttribute)i,lv + 1);
				playerGun.UpdateGun((EnumUpdateAttribute)i);
			}
			// After the loop the attribute stands at GunMaxLevel, so checkGunA adds it to the
			// capped-attribute total and may count the whole gun as fully upgraded. Attributes
			// skipped above are not counted again.
			checkGunA(gunType, gunId, (EnumUpdateAttribute)i);
		}
		// One save covers the charge and every level raised in this call.
		SaveDataThread();
		return 1;
	}

	/// <summary>
	/// 快速升级cd时间
	/// </summary>
	/// <returns>The update gun C dtime.</returns>
	/// <param name="gunType">Gun type.</param>
	/// <param name="gunId">Gun identifier.</param>
	/// <param name="gunAttribute">Gun attribute.</param>
	public int fastUpdateGunCDTime(enGunInfoType gunType,int gunId,EnumUpdateAttribute gunAttribute)
	{
		// Finishes the running upgrade timer of one attribute early, for Coin. The price comes
		// from getCDCoin, whose non-positive codes are passed straight back: -1 invalid, -2 not
		// owned, -3 no timer running. -4 means Coin is short, and 1 means the pending upgrade was
		// applied with UpdateGun.
		int needCoin = getCDCoin (gunType, gunId, gunAttribute);//枪冷却剩余时刻
		if (needCoin <= 0)
		{
			return needCoin;
		}
		if (Coin < (ulong)needCoin)
		{
			return -4;//金钱不足
		}
		Coin -= (ulong)needCoin;
		Dictionary<string,object> dic = new Dictionary<string, object>();
		dic.Add("fastUpdateGunCDTime_"+(int)gunType+"_"+gunId,"快速升级枪 "+(int)gunType+"_"+gunId);
		TalkingDataGA.OnEvent("Gun",dic);
		//直接快速升級
		PlayerGunStruct playerGun = m_playerGuns[(int)gunType-1][gunId-1];
		playerGun.UpdateGun(gunAttribute);
		SaveDataThread();
		return 1;
	} 
	/// <summary>
	/// 获取完成枪的cd消耗金币
	/// </summary>
	/// <returns>The CD coin.</returns>
	/// <param name="gunType">Gun type.</param>
	/// <param name="gunId">Gun identifier.</param>
	/// <param name="gunAttribute">Gun attribute.</param>
	public int getCDCoin(enGunInfoType gunType,int gunId,EnumUpdateAttribute gunAttribute)
	{
		// Prices skipping the rest of an attribute's upgrade timer, pro rata to its configured
		// cost. Returns -1 for invalid input or config, -2 if the gun is not owned, -3 if no timer
		// runs (stored time 0 or less), and otherwise a price of at least 1. The stored time is
		// the timer's start in milliseconds and the stored level is the level being upgraded to,
		// so the config row is [attribute, level - 1] and level must be at least 1.
		if (gunType >= enGunInfoType.Gun_Max)
		{
			return -1;
		}
		if (gunAttribute >= EnumUpdateAttribute.Attribute_Max)
		{
			return -1;
		}
		Dictionary<int, GunStruct> gunStructs = TSingleton<GunDataManage>.Instance.m_guns [(int)gunType - 1];
		if (gunStructs == null||gunStructs.Count == 0)
		{
			return -1;
		}
		
		GunStruct gun = gunStructs[gunId-1];
		if (gun == null)
		{
			return -1;
		}
		
		
		if (!m_playerGuns [(int)gunType-1].ContainsKey (gunId-1))
		{
			return -2;
		}
		PlayerGunStruct playerGun = m_playerGuns[(int)gunType-1][gunId-1];
		long updateTime = playerGun.getAttrButeTime (gunAttribute);//升级属性时间
		if (updateTime <= 0)
		{
			return -3;//不在升级中
		}
		int updateLevel = playerGun.getAttrButeLevel (gunAttribute);//升级属性等级
		if (updateLevel > GunDataManage.GunMaxLevel)
		{
			return -1;//升级级别错误
		}
		GunAttributeManage gunAttrManage = gun.m_gunAttribute [(int)gunAttribute, updateLevel - 1];//要升级到的attr属性
		if (gunAttrManage == null)
		{
			return -1;
		}
		int needCoin = gunAttrManage.getCdCoin ();
		if (needCoin <= 0)
		{
			return -1;
		}
		// Remaining seconds are the configured CD seconds minus the elapsed seconds; the elapsed
		// milliseconds are cast to int before the division by 1000.
		int needTime = gunAttrManage.getCdTime () - (int)(Tools.currentTimeMillis() - updateTime)/1000;
		// Example: a cost of 100 over a 600 s CD with 150 s elapsed leaves 450 s, so the price is
		// 100 / 600 * 450 = 75 Coin. Float math keeps the per-second rate from rounding to 0 when
		// the cost is below the CD length.
		float coin = (float)needCoin / (float)gunAttrManage.getCdTime () * needTime;
		needCoin = (int)coin;
		// Once the timer has overrun, needTime and the price go negative or round to 0. The floor
		// of 1 keeps the result positive, so callers never read it as an error code.
		if (needCoin <= 0)
		{
			needCoin = 1;
		}
		return needCoin;
	} 
	/// <summary>
	/// 判断手枪是否满级
	/// </summary>
	/// <returns>The is max level.</returns>
	/// <param name="gunType">Gun type.</param>
	/// <param name="gunId">Gun identifier.</param>
	/// <param name="gunAttribute">Gun attribute.</param>
	public int checkIsMaxLevel(enGunInfoType gunType,int gunId,EnumUpdateAttribute gunAttribute)
	{
		// Tells whether one attribute can still be upgraded: 1 means yes, -3 means already at
		// GunMaxLevel, -1 means invalid input or catalogue entry, and -2 means not owned. Type 3
		// guns with id 4 or above get 1 even at or past the cap, so callers that must stop there
		// check the level themselves, as fastUpdateGunAllLevel does.
		if (gunType >= enGunInfoType.Gun_Max)
		{
			return -1;
		}
		if (gunAttribute >= EnumUpdateAttribute.Attribute_Max)
		{
			return -1;
		}
		Dictionary<int, GunStruct> gunStructs = TSingleton<GunDataManage>.Instance.m_guns [(int)gunType - 1];
		if (gunStructs == null||gunStructs.Count == 0)
		{
			return -1;
		}
		
		GunStruct gun = gunStructs[gunId-1];
		if (gun == null)
		{
			return -1;
		}
		
		
		if (!m_playerGuns [(int)gunType-1].ContainsKey (gunId-1))
		{
			return -2;
		}
		PlayerGunStruct playerGun = m_playerGuns[(int)gunType-1][gunId-1];
		int level = playerGun.getAttrButeLevel (gunAttribute);
		if (level >= GunDataManage.GunMaxLevel)
		{
			if (gunId < 4 || gunType != enGunInfoType.Gun_Type_3)
			{
				return -3;//已满级
			}
		}
		return 1;
	}

	void checkGunA(enGunInfoType gunType, int gunId, EnumUpdateAttribute gunAttribute)
	{
		// Records the effects of an attribute reaching GunMaxLevel: it adds to player total 34,
		// may mark the whole gun as fully upgraded, and re-checks achievements. It validates like
		// checkIsMaxLevel and does nothing for invalid, unowned or below-cap attributes. It keeps
		// no record of earlier calls, so each call at the cap counts again.
		if (gunType >= enGunInfoType.Gun_Max)
		{
			return;
		}
		if (gunAttribute >= EnumUpdateAttribute.Attribute_Max)
		{
			return ;
		}
		Dictionary<int, GunStruct> gunStructs = TSingleton<GunDataManage>.Instance.m_guns [(int)gunType - 1];
		if (gunStructs == null||gunStructs.Count == 0)
		{
			return ;
		}
		
		GunStruct gun = gunStructs[gunId-1];
		if (gun == null)
		{
			return ;
		}
		
		
		if (!m_playerGuns [(int)gunType-1].ContainsKey (gunId-1))
		{
			return ;
		}
		PlayerGunStruct playerGun = m_playerGuns[(int)gunType-1][gunId-1];
		int level = playerGun.getAttrButeLevel (gunAttribute);
		if (level >= GunDataManage.GunMaxLevel)
		{
			addPlayerTotal(34,1);
			// Types other than 1 ignore Thermal for the full-level check, so capping it never
			// makes a new full-level gun.
			if (playerGun.GunType == 1 || gunAttribute != EnumUpdateAttribute.Thermal)
			{
				checkMaxLevelGun(playerGun);
			}
			checkAchievement();
		}
	}

	/// <summary>
	/// 判断总体拥有枪的世界
	/// </summary>
	void checkGunNum(enGunInfoType gunType)
	{
		// Counts one more owned gun in player total 33 and re-checks achievements; the buy and
		// give methods call it once per gun added. The type argument is only range-checked.
		if (gunType >= enGunInfoType.Gun_Max)
		{
			return;
		}
		addPlayerTotal(33,1);
		checkAchievement();
	}
	void checkMaxLevelGun (PlayerGunStruct playerGun)
	{
		// Decides whether all attributes of a gun are at GunMaxLevel and, if so, adds 1 to the
		// total for its type: 35 for type 1, 36 for type 2, 37 for type 3, and nothing for other
		// types. Type 1 guns need every attribute capped, while other types skip Thermal, so a
		// type 2 gun with everything but Thermal capped still counts.
		bool isMax = true;
		for (int i=0; i<(int)EnumUpdateAttribute.Attribute_Max; i++) {
			int level = playerGun.getAttrButeLevel((EnumUpdateAttribute)i);
			if(level < GunDataManage.GunMaxLevel)
			{
				if(playerGun.GunType == 1)
				{
					isMax = false;
					break;
				}else
				{
					if(i == (int)EnumUpdateAttribute.Thermal)
					{
						continue;
					}
					isMax = false;
					break;
				}
			}
		}
		if (isMax)
		{
			if(playerGun.GunType == 1)
			{
				addPlayerTotal(35,1);
			}else if(playerGun.GunType == 2)
			{
				addPlayerTotal(36,1);
			}else if(playerGun.GunType == 3)
			{
				addPlayerTotal(37,1);
			}
		}
	}
	/// <summary>
	/// 获取玩家武器，最为最近已拥有的武器
	/// </summary>
	/// <returns>The player gun struct.</returns>
	/// <param name="gunType">Gun type.</param>
	/// <param name="gunId">Gun identifier.</param>
	public PlayerGunStruct getPlayerGunStruct(int gunType,int gunId)
	{
		// gunType and gunId are used here as raw 0-based indexes into m_playerGuns and its keys,
		// so a caller holding 1-based values must subtract 1 from each. Returns null when the type
		// is out of range, the table is missing or empty, or the gun is not owned.
		if (gunType >= (int)enGunInfoType.Gun_Max)
		{
			return null;
		}
		Dictionary<int, PlayerGunStruct> gunStructs = m_playerGuns [gunType];
		
		if (gunStructs == null||gunStructs.Count <= 0)
		{
			return null;
		}
		if (!gunStructs.ContainsKey (gunId))
		{
			return null;
		}
		return m_playerGuns [gunType] [gunId];
	}
	#endregion
	#region 玩家存储相关
	public void savePlayerData()//玩家数据存储
	{
		// Serialises the whole player state into one XML string and writes it with
		// FileManage.SaveUserFile. It runs on the thread started by SaveDataThread. When done it
		// clears m_thread and, if more saves were asked for meanwhile, starts exactly one more, so
		// the last write reflects the latest state.
		StringBuilder sb = new StringBuilder ();
		sb.AppendLine ("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>");
		sb.AppendLine ("<user>");
		sb.AppendLine ("<startTime>"+StartTime+"</startTime>");
		// endTime is the later of now and the stored EndTime, so a device clock set backwards
		// never moves the saved end time earlier.
		long currentTimeMillis = Tools.currentTimeMillis ();
		if (currentTimeMillis < EndTime)
		{
			currentTimeMillis = EndTime;
		}
		sb.AppendLine ("<endTime>"+currentTimeMillis+"</endTime>");
		sb.AppendLine ("<money>"+Money+"</money>");
		sb.AppendLine ("<coin>"+Coin+"</coin>");
		sb.AppendLine ("<RMB>"+getRMB()+"</RMB>");
		sb.AppendLine ("<guide>"+getGuide()+"</guide>");
		sb.AppendLine ("<smallGuide>"+getSmallGuide()+"</smallGuide>");
		sb.AppendLine ("<newGuide>"+BoolGuide+"</newGuide>");
		sb.AppendLine ("<targetFind>"+getTargetFind()+"</targetFind>");
		sb.AppendLine ("<libaoOpen>"+LiBaoOpen+"</libaoOpen>");
		sb.AppendLine ("<url>"+URL+"</url>");
		sb.AppendLine ("<energyMedic>"+getEnergyMedic()+"</energyMedic>");
		sb.AppendLine ("<forbid>"+getForbid ()+"</forbid>");
		sb.AppendLine ("<backdata>"+getBackData()+"</backdata>");
		sb.AppendLine ("<showad>"+getShowAD ()+"</showad>");
		sb.AppendLine ("<uid>"+UID+"</uid>");
		sb.AppendLine ("<userid>"+getUserID()+"</userid>");
		sb.AppendLine ("<updateUser>"+getUserDataUpdate()+"</updateUser>");
		sb.AppendLine ("<bombNum>"+getBombNum()+"</bombNum>");
		sb.AppendLine ("<slowTime>"+getSlowTime()+"</slowTime>");
		sb.AppendLine ("<specialBullet>"+getSpecilalBullet()+"</specialBullet>");
		sb.AppendLine ("<invite invitecode=\""+getInviteCode()+"\" invitelevel=\""+getInvitelevel()+"\" invitenum=\""+getInvitenum()+"\" beinvited=\""+getBeinvited()+"\"/>");
		sb.AppendLine ("<lockInfo info=\""+getLock()+"\"/>");
		sb.AppendLine ("<sevenDay day=\""+getSevenDay()+"\" state=\""+getSevenDayState()+"\"/>");
		sb.AppendLine ("<everyDay task1=\""+getEveryDayTaskNum(1)+"\" get1=\""+getEveryDayGetNum(1)+"\" task2=\""+getEveryDayTaskNum(2)+"\" get2=\""+getEveryDayGetNum(2)+"\" task3=\""+getEveryDayTaskNum(3)+"\" get3=\""+getEveryDayGetNum(3)+"\" task4=\""+getEveryDayTaskNum(4)+"\" get4=\""+getEveryDayGetNum(4)+"\"/>");
		sb.AppendLine ("<todayInfo head=\""+getTodayHead()+"\" snip=\""+getTodaySnip()+"\" kill=\""+getTodayKill()+"\"/>");

		//武器信息
		StringBuilder sbGun = new StringBuilder ();
		// Gun elements go into a separate builder because the gunNum attribute on the guns element
		// must hold their count before they are written.
		int gunNums = 0;
		// The lock guards only this loop, so no gun is added to a table while it is enumerated.
		// Table indexes 0 to Gun_Max - 2 correspond to gunType 1 to Gun_Max - 1.
		lock (m_lockThread)
		for (int i=0; i<(int)enGunInfoType.Gun_Max - 1; i++)
		{
			Dictionary<int, PlayerGunStruct> gunStructs = m_playerGuns[i];
			if (gunStructs != null)
			{
				foreach (PlayerGunStruct gunStruct in gunStructs.Values)
				{
					gunNums ++;
					// attr1 to attr7 hold the level and timer for Ammo, Barrel, Muzzle, Stock,
					// Sights, Clip and Thermal, in that order. Stats use two decimals (f2), and
					// equipType is checkEquip's code: 1 main, 2 secondary, 0 unequipped.
					sbGun.AppendLine("<gun gunTtpe=\""+gunStruct.GunType+"\" gunId=\""+gunStruct.GunId+"\" damage=\""+gunStruct.Damage.ToString("f2")+"\" accuracy=\""+gunStruct.Accuracy.ToString("f2")+"\" zoom=\""+gunStruct.Zoom.ToString("f2")+"\" clip=\""+gunStruct.Clip.ToString("f2")+"\" thermal=\""+gunStruct.Thermal.ToString("f2")+"\" attr1Level=\""+gunStruct.getAttrButeLevel(EnumUpdateAttribute.Ammo)+"\" attr1Time=\""+gunStruct.getAttrButeTime(EnumUpdateAttribute.Ammo)+"\" attr2Level=\""+gunStruct.getAttrButeLevel(EnumUpdateAttribute.Barrel)+"\" attr2Time=\""+gunStruct.getAttrButeTime(EnumUpdateAttribute.Barrel)+"\" attr3Level=\""+gunStruct.getAttrButeLevel(EnumUpdateAttribute.Muzzle)+"\" attr3Time=\""+gunStruct.getAttrButeTime(EnumUpdateAttribute.Muzzle)+"\" attr4Level=\""+gunStruct.getAttrButeLevel(EnumUpdateAttribute.Stock)+"\" attr4Time=\""+gunStruct.getAttrButeTime(EnumUpdateAttribute.Stock)+"\" attr5Level=\""+gunStruct.getAttrButeLevel(EnumUpdateAttribute.Sights)+"\" attr5Time=\""+gunStruct.getAttrButeTime(EnumUpdateAttribute.Sights)+"\" attr6Level=\""+gunStruct.getAttrButeLevel(EnumUpdateAttribute.Clip)+"\" attr6Time=\""+gunStruct.getAttrButeTime(EnumUpdateAttribute.Clip)+"\" attr7Level=\""+gunStruct.getAttrButeLevel(EnumUpdateAttribute.Thermal)+"\" attr7Time=\""+gunStruct.getAttrButeTime(EnumUpdateAttribute.Thermal)+"\" equipType=\""+checkEquip((enGunInfoType)gunStruct.GunType,gunStruct.GunId)+"\" allUpdateCoin=\""+gunStruct.UpdateAllCoin.ToString("f2")+"\"/>");
				}
			}
		}
		sb.AppendLine ("<guns gunNum=\""+gunNums+"\">");
		sb.Append (sbGun.ToString());
		sb.AppendLine ("</guns>");

		//能量
		sb.AppendLine ("<energy time=\""+EnergyTime+"\" num=\""+EnergyNum+"\" maxNum=\""+EnergyMaxNum+"\" />");
		sb.AppendLine ("<level value=\""+Level+"\" experience=\""+Experience+"\"/>");
		sb.AppendLine ("<map region=\""+MapRegion+"\" fightNum=\""+FightMapNum+"\" >");
		sb.AppendLine ("<mainJob level=\""+MapPrimary+"\"  />");
		sb.AppendLine ("<snipJob level=\""+MapBlackOps+"\"  />");
		sb.AppendLine ("<dailyJob level=\""+MapDailyChallenge+"\" gunType=\""+getDailyGunType() +"\" gunId=\""+getDailyGunId()+"\" enterNum=\""+getEnterDailyNum()+"\" randNum=\""+getDailyRandNum()+"\" randTime=\""+getDailyRandTime()+"\" />");
		sb.AppendLine ("</map>");
		sb.AppendLine ("<worsipInfo info=\""+getWorsip()+"\"/>");
		sb.AppendLine ("<zhongjiJob level=\""+MapZhongjiChallenge+"\"  totalNum=\""+getKillTaskTotal ()+"\" awardGet=\""+getKillAwardState()+"\" lastLevelNum=\""+getLastLevelNum()+"\" levelFinish=\""+getLevelFinish()+"\" />");
		// Each money-map value is written one below getMoneyMap's result; randMoneyMap applies the
		// same -1 before stepping.
		sb.AppendLine ("<moneyJob level_1=\""+(getMoneyMap(1)-1)+"\" level_2=\""+(getMoneyMap(2)-1)+"\" level_3=\""+(getMoneyMap(3)-1)+"\" level_4=\""+(getMoneyMap(4)-1)+"\" level_5=\""+(getMoneyMap(5)-1)+"\" />");

		//成就保存
		StringBuilder achieve = new StringBuilder ();
		// Achievement and total attributes are numbered from 1 (achType_1, total_1), while the
		// arrays are 0-based.
		for (int i=0; i<m_playerAchievement.Length; i++)
		{
			achieve.Append(" achType_"+(i+1)+"= \""+getAchievementType(i)+"\" "); 
		}
		sb.AppendLine ("<ach"+achieve.ToString()+"/>");

		achieve = new StringBuilder();
		for (int i=0; i< m_playerTotal.Length; i++)
		{
			achieve.Append(" total_"+(i+1)+"= \""+getPlayerTotal(i)+"\" "); 
		}
		sb.AppendLine ("<totalNum"+achieve.ToString()+"/>");
		sb.AppendLine ("</user>");
		FileManage.SaveUserFile (StringManage.str_file_userInfo,sb.ToString(),NewUserDevice);
		// The lock is reentrant, so calling SaveDataThread here, which takes the same lock, is
		// allowed. Because m_thread was just cleared, it starts a fresh thread for the pending
		// request.
		lock (m_lockThread)
		{
			m_thread = null;
			if (m_saveCount>0)
			{
				m_saveCount = 0;
				SaveDataThread();
			}
		}
	}
	public void SaveDataThread()
	{
		// Asks for a background save, and saves nothing until m_loadDataSuc is set. If a save
		// thread is running, the request is only counted in m_saveCount and savePlayerData repeats
		// itself once when done. Otherwise a thread is started, with a new Thread object created
		// when the old one has already run, because a Thread can be started only once.
		if (!m_loadDataSuc)
		{
			return ;
		}
		lock (m_lockThread)
		{
			if (m_thread == null)
			{
				m_thread = new Thread(new ThreadStart(savePlayerData));
			}
			if (m_thread.IsAlive)
			{
				m_saveCount ++;
			}else
			{
				if (m_thread.ThreadState != System.Threading.ThreadState.Unstarted)
				{
					m_thread = new Thread(new ThreadStart(savePlayerData));
				}
				m_thread.Start();
			}
		}
	}

	public void shouldInUpdate()
	{
		// Assigns each property to itself, which runs its setter again with the current value. It
		// then refreshes energy and calls shouldInUpdate on every owned gun, over the same type
		// range the save walks.
		Money = Money;
		Coin = Coin;
		Level = Level;
		Experience = Experience;
		MapRegion = MapRegion;
		MapPrimary = MapPrimary;
		MapBlackOps = MapBlackOps;
		MapDailyChallenge = MapDailyChallenge;
		MapZhongjiChallenge = MapZhongjiChallenge;
		energyUpdate ();
		for (int i=0; i<(int)enGunInfoType.Gun_Max - 1; i++)
		{
			Dictionary<int, PlayerGunStruct> gunStructs = m_playerGuns[i];
			if (gunStructs != null)
			{
				foreach (PlayerGunStruct gunStruct in gunStructs.Values)
				{
					gunStruct.shouldInUpdate();
				}
			}
		}

	}
	#endregion
	#region 玩家体力相关
	/// <summary>
	/// 获取剩余时间
	/// </summary>
	/// <returns>The energy left time.</returns>
	public string getEnergyLeftTime()
	{
		// Formats the time until the next energy point with m_timeFormat, as minutes and seconds.
		// Full energy shows 0 and 0, and a start time at or after now shows the full interval from
		// getEnergyNumAddTime. Otherwise the remaining time is the interval minus the elapsed
		// seconds: an interval of 300 with 130 s elapsed gives 170, shown as 2 and 50.
		long startTime = EnergyTime;
		int energyNum = EnergyNum;
		long currentTimeMillis = Tools.currentTimeMillis ();
		string strTime = string.Empty;
		if (energyNum >= EnergyMaxNum)
		{
			strTime = string.Format(m_timeFormat,0,0d);
		}else if(startTime >= currentTimeMillis)
		{
			int minute = getEnergyNumAddTime()/60;
			float second = getEnergyNumAddTime() - minute*60;
			strTime = string.Format(m_timeFormat,minute,second);
		}else
		{
			int energyAddTime = getEnergyNumAddTime() - (int)((currentTimeMillis - startTime)/1000);
			int minute = energyAddTime/60;
			float second = energyAddTime - minute*60;
			// An overdue timer gives a negative remainder, so the seconds part is floored at 0.
			if (second < 0)
			{
				second = 0;
			}
			strTime = string.Format(m_timeFormat,minute,second);
		}
		return strTime;
	}
	#endregion
	#region  成就相关
	public void checkAchievement ()		//检查成就
	{
		// Unlocks each achievement whose state is 0 or below once its value reaches its target,
		// setting the state to 1. Positive states are left alone, so collected rewards are never
		// reset. It saves on every call, even when nothing changed.
		AchievementManage achievement = TSingleton<AchievementManage>.Instance;
		for (int i=0;i<(int)EnumAchievement.Achievement_enMax; i++) {
			if(getAchievementType(i) <= 0)
			{
				if (getAchievementValue(i) >= getAchievementMaxValue(i))//成功点亮
				{
					setAchievementType(i,"1");
				}
			}
		}
		SaveDataThread();
	}

	public void getAchievement (int id)
	{
		// Pays out the rewards of an unlocked achievement (state 1) and marks it 2, so a second
		// call for the same id pays nothing. Ids outside 0 to Achievement_enMax - 1, and
		// achievements in any other state, are ignored.
		if (id < 0 || id >= (int)EnumAchievement.Achievement_enMax)
		{
			return ;
		}
		if (getAchievementType (id) == 1)
		{
			AchievementManage achievement = TSingleton<AchievementManage>.Instance;
			addBombNum (achievement.m_achievement [id].getBombNum ());
			addCoin (achievement.m_achievement [id].getCoin ());
			addSlowTime (achievement.m_achievement [id].getTimeNum ());
			addSpecilalBullet (achievement.m_achievement [id].getSpecialNum ());
			addTargetFind (achievement.m_achievement [id].getTargetFind ());
			addEnergyMedic (achievement.m_achievement [id].getEnergy ());
			addMoney (achievement.m_achievement [id].getMoneyNum ());
			setAchievementType (id, "2");
			SaveDataThread ();
		}
	}
	#endregion
	#region 体力药膏
	public int useEnergyMedic()
	{
		// Spends one energy medicine for one energy point. Returns -1 with none held, -2 when
		// energy is already full, -3 if castEnergyMedic refuses, and 1 on use. The analytics event
		// and the energy gain happen only after the medicine was taken.
		if (getEnergyMedic () <= 0)
		{
			return -1;
		}
		if (EnergyNum >= EnergyMaxNum)
		{
			return -2;
		}
		if (castEnergyMedic (1))
		{
			Dictionary<string,object> dic = new Dictionary<string, object>();
			dic.Add("useEnergyMedic","使用体力药膏");
			TalkingDataGA.OnEvent("UseProps",dic);
			addEnergy(1);
			return 1;
		}
		return -3;
	}
	#endregion
	#region 装备相关
	public PlayerGunStruct getMainGun()
	{
		// Slot 1 holds the main gun and slot 2 the secondary one; equipGun and checkEquip use the
		// same numbering.
		return m_playerEquipGun [1];
	}
	public PlayerGunStruct getOhterGun()
	{
		return m_playerEquipGun [2];
	}
	/// <summary>
	/// 装备枪，主枪，副枪
	/// </summary>
	/// <returns><c>true</c> if this instance equip gun the specified gunType gunId; otherwise, <c>false</c>.</returns>
	/// <param name="gunType">Gun type.</param>
	/// <param name="gunId">Gun identifier.</param>
	/// <param name="equipType">enPlayerEquipType.Player_Gun_Main,enPlayerEquipType.Pngier_Gun_Other.</param>
	public bool equipGun(enGunInfoType gunType, int gunId, int equipType)
	{
		// Puts an owned gun into slot equipType (1 main, 2 secondary), returning false for any
		// other slot, an invalid type or an unowned gun. A gun never ends up in both slots: if it
		// already sits in slot 3 - equipType, the guns swap, so with main A and secondary B,
		// equipping B as main gives main B and secondary A. If the target slot was empty, the gun
		// stays where it was and the target slot stays empty.
		if (equipType <= 0 || equipType > 2)
		{
			return false;
		}
		if (gunType >= enGunInfoType.Gun_Max)
		{
			return false;
		}
		PlayerGunStruct gun = null;
		if (!m_playerGuns [(int)gunType - 1].ContainsKey (gunId - 1))
		{
			return false;
		}
		gun = m_playerGuns [(int)gunType - 1] [gunId - 1];
		PlayerGunStruct oldGun = m_playerEquipGun [equipType];
		m_playerEquipGun[equipType] = gun;
		if (gun == m_playerEquipGun[3 - equipType])
		{
			if (oldGun == null)
			{
				m_playerEquipGun[3-equipType] = gun;
				m_playerEquipGun[equipType] = null;
			}else
			{
				m_playerEquipGun[3-equipType] = oldGun;
			}
		}
		return true;
	}
	public int checkEquip(enGunInfoType gunType, int gunId)
	{
		// Returns -1 for an invalid type or unowned gun, 1 or 2 for the slot that holds the gun,
		// and 0 when it is owned but not equipped. Slots are matched by GunType and GunId, not by
		// reference, and the main slot is tested first.
		if (gunType >= enGunInfoType.Gun_Max)
		{
			return -1;
		}
		if (!m_playerGuns [(int)gunType - 1].ContainsKey (gunId - 1))
		{
			return -1;
		}
		if (m_playerEquipGun [1] != null && m_playerEquipGun [1].GunType == (int)gunType && m_playerEquipGun [1].GunId == gunId)
		{
			return 1;
		}
		if (m_playerEquipGun[2] != null && m_playerEquipGun[2].GunType == (int)gunType && m_playerEquipGun[2].GunId == gunId)
		{
			return 2;
		}
		return 0;
	}
	#endregion
	#region 体力检验
	public int checkEnergy(int num)
	{
		// Compares energy with a cost num, counting medicines as backup: -2 when even energy plus
		// medicines fall short, -1 when only medicines can cover it, and 1 when energy alone
		// suffices. Example with 3 energy and 2 medicines: cost 3 gives 1, cost 5 gives -1, and
		// cost 6 gives -2.
		int medic = getEnergyMedic();
		if (EnergyNum < num && EnergyNum + medic < num)
		{
			return -2;
		}else if(EnergyNum < num && EnergyNum + medic >= num)
		{
			return -1;
		}else
		{
			if (EnergyNum >= num)
			{
				return 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// 地图关卡体力检查
	/// </summary>
	/// <returns>The map.</returns>
	/// <param name="type">Type.</param>
	/// <param name="mapReg">Map reg.</param>
	public int checkMap(MapType type,int mapReg)
	{

		// Looks up the energy cost of entering a map type in region mapReg (1-based) and returns
		// checkEnergy's code for it. It returns -3 when MapPrimary exceeds the region's main job
		// count or the region has no money jobs. Kill maps use one cost from MapManage rather than
		// the region's, and any other map type costs 0.
		int needEnergy = 0;
		int regIndex = mapReg - 1;
		int code = 0;

		switch (type) {
		case MapType.MainMap:
			needEnergy = TSingleton<MapManage>.Instance.m_map [regIndex].getMainCast ();
			if(MapPrimary > TSingleton<MapManage>.Instance.m_map[regIndex].m_mainJob.Length)
			{
				code = -1;//主线任务出错
			}
			break;
		case MapType.MoneyMap:
			needEnergy = TSingleton<MapManage>.Instance.m_map [regIndex].getMoneyCast ();
			if(TSingleton<MapManage>.Instance.m_map[regIndex].m_moneyJob.Length <= 0)
			{
				code = -1;
			}
			break;
		case MapType.KillMap:
			needEnergy = TSingleton<MapManage>.Instance.getKillCast ();
			break;
		case MapType.SnipMap:
			needEnergy = TSingleton<MapManage>.Instance.m_map [regIndex].getSnipCast ();
			break;
		case MapType.DailyMap:
			needEnergy = TSingleton<MapManage>.Instance.m_map [regIndex].getDailyCast ();
			break;
		}
		if (code < 0)
		{
			return -3;
		}
		return checkEnergy (needEnergy);
	}

	public int randMoneyMap(int reg)
	{
		// Steps a region's money map on by one, wrapping to 0 after the last job, and returns -1
		// if the region has none. The -1 and the ++ cancel, so with 3 jobs a getMoneyMap value of
		// 1 gives 1, 2 gives 2 and 3 gives 0. Nothing is stored here.
		int curMoney = getMoneyMap (reg) - 1;
		curMoney ++;
		int regIndex = reg - 1;
		int moneyNum = TSingleton<MapManage>.Instance.m_map [regIndex].m_moneyJob.Length;
		if (moneyNum <= 0)
		{
			return -1;
		}
		if (curMoney >= moneyNum)
		{
			curMoney = 0;
		}
		return curMoney;
	}
	/// <summary>
	/// 验证道具使用条件
	/// </summary>
	/// <returns><c>true</c> if this instance test energy the specified type mapReg mapLevel castSnip; otherwise, <c>false</c>.</returns>
	/// <param name="type">Type.</param>
	/// <param name="mapReg">Map reg.</param>
	/// <param name="mapLevel">Map level.</param>
	/// <param name="castSnip">If set to <c>true</c> cast snip.</param>
	public bool testEnergy(MapType type,int mapReg,int mapLevel,bool castSnip = false)
	{

		// Final check before entering a map. checkMap must return 1, meaning energy on hand covers
		// the cost; a case that needs medicines (-1) fails. Main maps allow only the player's
		// current region and main level, money maps need lock entry 3 unlocked, snip maps fail
		// once MapBlackOps exceeds the current region's snip jobs, and unknown types fail.
		if (checkMap (type, mapReg) <= 0)
		{
			return false;
		}
		int needEnergy = 0;
		int regIndex = mapReg - 1;
		switch (type) {
		case MapType.MainMap:
			needEnergy = TSingleton<MapManage>.Instance.m_map [regIndex].getMainCast ();
			if (mapReg != MapRegion || mapLevel != MapPrimary)
			{
				return false;
			}
			if(mapLevel > TSingleton<MapManage>.Instance.m_map[MapRegion-1].m_mainJob.Length)
			{
				return false;
			}
			break;
		case MapType.MoneyMap:
			if (getLockInfo(3) == 0)
			{
				return false;
			}
			needEnergy = TSingleton<MapManage>.Instance.m_map [regIndex].getMoneyCast();
			break;
		case MapType.KillMap:
			needEnergy = TSingleton<MapManage>.Instance.getKillCast ();
			break;
		case MapType.SnipMap:
			needEnergy = TSingleton<MapManage>.Instance.m_map [regIndex].getSnipCast();
			if (MapBlackOps > TSingleton<MapManage>.Instance.m_map[MapRegion-1].m_snipJob.Length)
			{
				return false;
			}
			break;
		case MapType.DailyMap:
			needEnergy = TSingleton<MapManage>.Instance.m_map [regIndex].getDailyCast ();
			break;
		default:
			return false;
		}
		// castSnip true skips the cost checks below. Otherwise a cost of 0 or less fails here,
		// even though checkMap accepts it.
		if (castSnip)
		{
			return true;
		}
		else if (needEnergy <= 0)
			{
				return false;
			}
			if (needEnergy > EnergyNum)
			{
				return false;
			}
		
		return true;
	}
	#endregion
}
