/*
 * Starts, tracks and settles missions, and grants store purchases and gift packs to the player.
 * startGame checks access and spends energy or a daily entry, then records the chosen type, region
 * and level in m_mapType, m_mapReg and m_mapLevel. The getters and lookups below read those three
 * fields to index 1-based jobs in MapManage, so they only give meaningful values after a
 * successful startGame. mapSuc and mapFail then log the result, pay rewards, move progress forward
 * and set the flags for the next alerts and gift prompts. buySuccess sends a paid goods id to the
 * matching grant, shows a reward popup, runs any pending callback and reports the order state.
 */
using System;
using System.Collections.Generic;
using LitJson;
using TZGlobal;
using UnityEngine;

public partial class JFPlayerData
{
    // 开始游戏
    public bool startGame(MapType type, int mapReg, int mapLevel, bool castSnip = false)
    {
        // Sniper and daily maps skip the checkMap access test; every other type needs a positive
        // checkMap result before any cost is read.
        if (type != MapType.SnipMap)
        {
            if (type != MapType.DailyMap)
            {
                if (checkMap(type, mapReg) <= 0)
                {
                    return false;
                }
            }
        }

        var cast = 0;
        // Regions are 1-based for callers, while m_map is a 0-based array, so region 1 reads
        // m_map[0].
        var mapIndex = mapReg - 1;
        switch (type)
        {
            case MapType.MainMap:
                cast = TSingleton<MapManage>.Instance.m_map[mapIndex].getMainCast();
                // A main mission can only be started at the player's current progress point:
                // region and level must equal MapRegion and MapPrimary. This keeps mapSuc's plain
                // MapPrimary++ in step with the level that was actually played.
                if (mapReg != MapRegion || mapLevel != MapPrimary)
                {
                    return false;
                }

                // Once MapPrimary is past the last main job of the current region, there is
                // nothing left to start. For example, with 20 main jobs, MapPrimary 21 is refused.
                if (mapLevel > TSingleton<MapManage>.Instance.m_map[MapRegion - 1].m_mainJob.Length)
                {
                    return false;
                }

                break;
            case MapType.MoneyMap:
                // Bounty maps stay closed until the MONEY_TASK_UNLOCK flag is set, which
                // buyMoneyTask does.
                if (getLockInfo((int)enLockType.MONEY_TASK_UNLOCK) == 0)
                {
                    return false;
                }

                cast = TSingleton<MapManage>.Instance.m_map[mapIndex].getMoneyCast();
                break;
            case MapType.KillMap:
                // Kill-map cost comes from MapManage itself rather than a region, so mapIndex is
                // not used for this type.
                cast = TSingleton<MapManage>.Instance.getKillCast();
                break;
            case MapType.SnipMap:
                cast = TSingleton<MapManage>.Instance.m_map[mapIndex].getSnipCast();
                // The sniper bound is checked against the stored MapBlackOps progress for the
                // current MapRegion, not against the mapLevel argument.
                if (MapBlackOps > TSingleton<MapManage>.Instance.m_map[MapRegion - 1].m_snipJob.Length)
                {
                    return false;
                }

                break;
            case MapType.DailyMap:
                cast = TSingleton<MapManage>.Instance.m_map[mapIndex].getDailyCast();
                // Without castSnip, a daily run is paid by castEnterDailyNum rather than by
                // energy. The selection is only recorded when that call returns true, and this
                // path returns before the energy spend below.
                if (!castSnip)
                {
                    if (castEnterDailyNum())
                    {
                        m_mapType = type;
                        m_mapReg = mapReg;
                        m_mapLevel = mapLevel;
                        m_showAlertPlayNum++;
                        return true;
                    }

                    return false;
                }

                break;
            default:
                return false;
        }

        // When castSnip is true, castEnergy is skipped and the run starts free. Otherwise the
        // selection is stored only if castEnergy accepts the cost, so a refused payment leaves the
        // previous selection untouched.
        if (castSnip || castEnergy(cast))
        {
            m_mapType = type;
            m_mapReg = mapReg;
            m_mapLevel = mapLevel;
            // Each started run counts toward the alert counter; mapSuc and mapFail reset it to
            // zero.
            m_showAlertPlayNum++;
            return true;
        }

        return false;
    }

    //测试是否能够直接进行目标狙击
    public bool testCastSnipEnergy()
    {
        // Reads the cost from the player's current region, MapRegion, not from the last started
        // m_mapReg. The method returns true only for a positive cost that fits in EnergyNum; for
        // example, cost 5 with EnergyNum 3 gives false.
        var cast = TSingleton<MapManage>.Instance.m_map[MapRegion - 1].getSnipCast();
        if (cast <= 0)
        {
            return false;
        }

        if (cast > EnergyNum)
        {
            return false;
        }

        return true;
    }

    //花费体力进行目标狙击
    public bool castSnipEnergy()
    {
        // Spends the current region's snipe cost and passes castEnergy's result back to the
        // caller.
        var cast = TSingleton<MapManage>.Instance.m_map[MapRegion - 1].getSnipCast();
        return castEnergy(cast);
    }

    //花费体力进行每日试枪
    public bool castDailyEnergy()
    {
        // Same as castSnipEnergy, but uses the daily cost of the current region.
        var cast = TSingleton<MapManage>.Instance.m_map[MapRegion - 1].getDailyCast();
        return castEnergy(cast);
    }

    public MapType getStartGameType()
    {
        return m_mapType;
    }

    public int getStartGameLevel()
    {
        // For daily runs the reported level is MapDailyChallenge, whatever value m_mapLevel holds.
        if (m_mapType == MapType.DailyMap)
        {
            return MapDailyChallenge;
        }

        return m_mapLevel;
    }

    public int getStartGameReg()
    {
        return m_mapReg;
    }

    //获得敌人最大血量
    public float getMapBlood()
    {
        // Every lookup method below follows one pattern: kill jobs sit in a single list indexed by
        // level, and other types are indexed by region and then level, both 1-based. An unmatched
        // type returns the starting default, here 0.
        var blood = 0f;
        switch (m_mapType)
        {
            case MapType.DailyMap:
                blood = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getEnemyBlood();
                break;
            case MapType.KillMap:
                blood = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getEnemyBlood();
                break;
            case MapType.MainMap:
                blood = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getEnemyBlood();
                break;
            case MapType.MoneyMap:
                blood = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getEnemyBlood();
                break;
            case MapType.SnipMap:
                blood = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getEnemyBlood();
                break;
        }

        return blood;
    }

    //获得地图时间类型
    public int getMapTimeType()
    {
        var timeType = 0;
        switch (m_mapType)
        {
            case MapType.DailyMap:
                timeType = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getTimeType();
                break;
            case MapType.KillMap:
                timeType = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getTimeType();
                break;
            case MapType.MainMap:
                timeType = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getTimeType();
                break;
            case MapType.MoneyMap:
                timeType = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getTimeType();
                break;
            case MapType.SnipMap:
                timeType = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getTimeType();
                break;
        }

        return timeType;
    }

    //地图通关
    public void mapSuc(int moneyNum, int experce)
    {
        // The mission key has the form region-type-level. For example, main region 2, level 5
        // becomes "2-<type number>-5". Daily keys are region-4, and kill keys always use region 1.
        var strMapType = string.Empty;
        switch (m_mapType)
        {
            case MapType.MainMap:
                strMapType = getStartGameReg() + "-" + (int)getStartGameType() + "-" + getStartGameLevel();
                break;
            case MapType.DailyMap:
                strMapType = getStartGameReg() + "-" + 4;
                break;
            case MapType.MoneyMap:
                strMapType = getStartGameReg() + "-" + (int)getStartGameType() + "-" + getStartGameLevel();
                break;
            case MapType.KillMap:
                strMapType = 1 + "-" + (int)getStartGameType() + "-" + getStartGameLevel();
                break;
            case MapType.SnipMap:
                strMapType = getStartGameReg() + "-" + (int)getStartGameType() + "-" + getStartGameLevel();
                break;
        }

        // The completion event is sent before any progress changes, so the key describes the level
        // that was just played.
        TDGAMission.OnCompleted(strMapType);
        switch (m_mapType)
        {
            case MapType.MainMap:
                // Clearing the very first main stage, region 1 level 1, triggers guide step 4.
                if (MapPrimary == 1 && MapRegion == 1)
                {
                    setGuideByIndex(4);
                }

                MapPrimary++;
                break;
            case MapType.KillMap:
                // Only the kill level equal to MapZhongjiChallenge pays a bonus. The coin is added
                // only while getLevelFinish() is 0, and the flag is then set to "1", so repeat
                // clears give no coin.
                if (m_mapLevel == MapZhongjiChallenge)
                {
                    if (getLevelFinish() == 0)
                    {
                        addCoin(TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getCoin());
                    }

                    Instance.setLevelFinish("1");
                }

                break;
            case MapType.MoneyMap:
                // Clearing a bounty map rolls a new random bounty for the same region and stores
                // it as a string.
                setMoneyMap(m_mapReg, randMoneyMap(m_mapReg) + string.Empty);
                break;
            case MapType.SnipMap:
                MapBlackOps++;
                break;
            case MapType.DailyMap:
                randDailyGunLevel(false);
                break;
        }

        // A region counts as finished only when both main and sniper progress are past their job
        // counts. This check runs after every map type, not just main and sniper. For example,
        // with 10 main jobs and 5 sniper jobs, the player reaches region+1 once MapPrimary is 11
        // and MapBlackOps is 6, and both counters restart at 1.
        if (MapPrimary > TSingleton<MapManage>.Instance.m_map[MapRegion - 1].m_mainJob.Length &&
            MapBlackOps > TSingleton<MapManage>.Instance.m_map[MapRegion - 1].m_snipJob.Length)
        {
            MapRegion++;
            MapPrimary = 1;
            MapBlackOps = 1;
            m_showNewMap = true;
        }

        if (m_mapType == MapType.DailyMap)
        {
            m_showDailyBuy = true;
        }

        // Resets the per-run alert counter that startGame increments, and clears the goods-alert
        // and gift-pack prompts a failure would set.
        m_showAlertPlayNum = 0;
        m_showUseGoodsAlert = false;
        m_showLibao = false;

        addMoney(moneyNum);
        addExperience(experce);
        // Only bounty and main clears choose a gift-pack id; other types keep the previous
        // m_liBaoId.
        if (m_mapType == MapType.MoneyMap)
        {
            m_liBaoId = 7;
        }
        else if (m_mapType == MapType.MainMap)
        {
            m_liBaoId = 4;
        }
    }

    //地图失败
    public void mapFail(int moneyNum, int experce)
    {
        // Failure pays its money and experience first, before any logging or prompt logic.
        addMoney(moneyNum);
        addExperience(experce);
        var strMapType = string.Empty;
        var strMapType1 = string.Empty;
        switch (m_mapType)
        {
            case MapType.MainMap:
                strMapType = getStartGameReg() + "-" + (int)getStartGameType() + "-" + getStartGameLevel();
                // A second, labelled description is built next to the mission key for each type.
                strMapType1 = "0主线任务 " + getStartGameReg() + "-" + getStartGameLevel();
                break;
            case MapType.DailyMap:
                strMapType = getStartGameReg() + "-" + 4;
                strMapType1 = "1每日试枪 " + getStartGameReg();
                // A failed daily run also rolls a new daily gun level, as a daily clear does in
                // mapSuc.
                randDailyGunLevel(false);
                break;
            case MapType.MoneyMap:
                strMapType = getStartGameReg() + "-" + (int)getStartGameType() + "-" + getStartGameLevel();
                strMapType1 = "2悬赏任务 " + getStartGameReg() + "-" + getStartGameLevel();
                break;
            case MapType.KillMap:
                strMapType = 1 + "-" + (int)getStartGameType() + "-" + getStartGameLevel();
                strMapType1 = "3狂暴任务 " + getStartGameLevel();
                break;
            case MapType.SnipMap:
                strMapType = getStartGameReg() + "-" + (int)getStartGameType() + "-" + getStartGameLevel();
                strMapType1 = "4暗杀任务 " + getStartGameReg() + "-" + getStartGameLevel();
                break;
        }

        // Failures are reported with the fixed reason "death".
        TDGAMission.OnFailed(strMapType, "death");

        if (m_mapType == MapType.DailyMap)
        {
            m_showDailyBuy = true;
        }

        m_showLibao = true;
        if (m_showLibao)
        {
            switch (m_mapType)
            {
                case MapType.MainMap:
                    {
                        if (getStartGameReg() == 1 && getStartGameLevel() < 10)
                        {
                            m_showLibao = false;
                        }
                        else if (getStartGameReg() == 1 && getStartGameLevel() >= 10)
                        {
                            if (getLockInfo(4) == 1)
                            {
                                m_liBaoId = 7;
                            }
                            else
                            {
                                m_liBaoId = 3;
                            }
                        }
                        else if (getStartGameReg() == 2 && getStartGameLevel() <= 25)
                        {
                            if (getLockInfo((int)enLockType.SNIPER_TASK_UNLOCK) == 1)
                            {
                                m_liBaoId = 7;
                            }

                            m_liBaoId = 5;
                        }
                        else
                        {
                            m_liBaoId = 7;
                        }

                        break;
                    }
                case MapType.DailyMap:
                    m_showLibao = false;
                    break;
                case MapType.MoneyMap:
                    if (getLockInfo((int)enLockType.NOVICE_GIFT) == 0)
                    {
                        m_liBaoId = 1;
                    }
                    else
                    {
                        m_showLibao = false;
                    }

                    break;
                case MapType.KillMap:
                    if (getStartGameLevel() <= 12)
                    {
                        if (getLockInfo((int)enLockType.BASIC_SERVICE) == 1)
                        {
                            m_showLibao = false;
                        }

                        m_liBaoId = 2;
                    }
                    else if (getStartGameLevel() <= 20)
                    {
                        if (getLockInfo(5) == 1)
                        {
                            m_showLibao = false;
                        }

                        m_liBaoId = 4;
                    }
                    else
                    {
                        m_liBaoId = 4;
                        m_showLibao = false;
                    }

                    break;
                case MapType.SnipMap:
                    m_showLibao = false;
                    break;
            }
            m_liBaoId = 7;
            m_showLibao = true;
        }

        // After a failure the goods-use alert is turned on and the play counter is reset, the
        // reverse of mapSuc's goods-alert setting.
        m_showUseGoodsAlert = true;
        m_showAlertPlayNum = 0;
    }

    //地图通关基本金钱
    public int MapSucBaseMoney()
    {
        // Success money for the last started job; 0 if the type matches no case.
        var money = 0;
        switch (m_mapType)
        {
            case MapType.DailyMap:
                money = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getBaseMoney();
                break;
            case MapType.KillMap:
                money = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getBaseMoney();
                break;
            case MapType.MainMap:
                money = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getBaseMoney();
                break;
            case MapType.MoneyMap:
                money = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getBaseMoney();
                break;
            case MapType.SnipMap:
                money = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getBaseMoney();
                break;
        }

        return money;
    }

    //地图失败基本金钱
    public int MapFailBaseMoney()
    {
        // Money paid on failure for the last started job, looked up the same way as the success
        // amount.
        var money = 0;
        switch (m_mapType)
        {
            case MapType.DailyMap:
                money = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getFailMoney();
                break;
            case MapType.KillMap:
                money = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getFailMoney();
                break;
            case MapType.MainMap:
                money = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getFailMoney();
                break;
            case MapType.MoneyMap:
                money = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getFailMoney();
                break;
            case MapType.SnipMap:
                money = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getFailMoney();
                break;
        }

        return money;
    }

    //地图通关基本经验
    public int MapSucExperces()
    {
        // Success experience for the last started job, using the same indexing as the money
        // lookups.
        var experces = 0;
        switch (m_mapType)
        {
            case MapType.DailyMap:
                experces =
                    TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getExperces();
                break;
            case MapType.KillMap:
                experces = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getExperces();
                break;
            case MapType.MainMap:
                experces = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getExperces();
                break;
            case MapType.MoneyMap:
                experces =
                    TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getExperces();
                break;
            case MapType.SnipMap:
                experces = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getExperces();
                break;
        }

        return experces;
    }

    //地图失败基本经验
    public int MapFailExperces()
    {
        // Failure experience for the last started job; 0 for an unmatched type.
        var experces = 0;
        switch (m_mapType)
        {
            case MapType.DailyMap:
                experces =
                    TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getFailExperces();
                break;
            case MapType.KillMap:
                experces = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getFailExperces();
                break;
            case MapType.MainMap:
                experces =
                    TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getFailExperces();
                break;
            case MapType.MoneyMap:
                experces =
                    TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getFailExperces();
                break;
            case MapType.SnipMap:
                experces =
                    TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getFailExperces();
                break;
        }

        return experces;
    }

    //获得当前地图简介
    public string getMapInfo()
    {
        var info = string.Empty;
        switch (m_mapType)
        {
            case MapType.DailyMap:
                // For daily maps this overwrites m_mapLevel with MapDailyChallenge as a side
                // effect. Lookups that read m_mapLevel directly, such as getMapBlood or
                // MapSucBaseMoney, see the new value only after one of the four text getters has
                // run.
                m_mapLevel = MapDailyChallenge;
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getInfo();
                break;
            case MapType.KillMap:
                // Kill jobs supply their description through getSnipDes rather than getInfo.
                info = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getSnipDes();
                break;
            case MapType.MainMap:
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getInfo();
                break;
            case MapType.MoneyMap:
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getInfo();
                break;
            case MapType.SnipMap:
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getInfo();
                break;
        }

        return info;
    }

    //地图简要提示
    public string getPromptInfo()
    {
        var info = string.Empty;
        switch (m_mapType)
        {
            case MapType.DailyMap:
                // Same daily side effect on m_mapLevel as in getMapInfo.
                m_mapLevel = MapDailyChallenge;
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getPrompt();
                break;
            case MapType.KillMap:
                info = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getPrompt();
                break;
            case MapType.MainMap:
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getPrompt();
                break;
            case MapType.MoneyMap:
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getPrompt();
                break;
            case MapType.SnipMap:
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getPrompt();
                break;
        }

        return info;
    }

    //地图胜利提示
    public string getWinInfo()
    {
        var info = string.Empty;
        switch (m_mapType)
        {
            case MapType.DailyMap:
                // Same daily side effect on m_mapLevel as in getMapInfo.
                m_mapLevel = MapDailyChallenge;
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getWinInfo();
                break;
            case MapType.KillMap:
                info = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getWinInfo();
                break;
            case MapType.MainMap:
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getWinInfo();
                break;
            case MapType.MoneyMap:
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getWinInfo();
                break;
            case MapType.SnipMap:
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getWinInfo();
                break;
        }

        return info;
    }

    //地图失败提示
    public string getLoseInfo()
    {
        var info = string.Empty;
        switch (m_mapType)
        {
            case MapType.DailyMap:
                // Same daily side effect on m_mapLevel as in getMapInfo.
                m_mapLevel = MapDailyChallenge;
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getLoseInfo();
                break;
            case MapType.KillMap:
                info = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getLoseInfo();
                break;
            case MapType.MainMap:
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getLoseInfo();
                break;
            case MapType.MoneyMap:
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getLoseInfo();
                break;
            case MapType.SnipMap:
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getLoseInfo();
                break;
        }

        return info;
    }

    //地图出生无敌时间
    public int getProtectNum()
    {
        // Spawn-protection value of the last started job; 0 for an unmatched type.
        var protectTime = 0;
        switch (m_mapType)
        {
            case MapType.DailyMap:
                protectTime =
                    TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getProtectNum();
                break;
            case MapType.KillMap:
                protectTime = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getProtectNum();
                break;
            case MapType.MainMap:
                protectTime = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getProtectNum();
                break;
            case MapType.MoneyMap:
                protectTime =
                    TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getProtectNum();
                break;
            case MapType.SnipMap:
                protectTime =
                    TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getProtectNum();
                break;
        }

        return protectTime;
    }

    public int getStartMapAlertType()
    {
        // Unlike the other lookups, the default here is 1, so an unmatched type reports alert type
        // 1 rather than 0.
        var alertType = 1;
        switch (m_mapType)
        {
            case MapType.DailyMap:
                alertType = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getAlertType();
                break;
            case MapType.KillMap:
                alertType = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getAlertType();
                break;
            case MapType.MainMap:
                alertType = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getAlertType();
                break;
            case MapType.MoneyMap:
                alertType = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getAlertType();
                break;
            case MapType.SnipMap:
                alertType = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getAlertType();
                break;
        }

        return alertType;
    }

    #region 商品

    //购买道具商品
    public void getBuyGoods(int id)
    {
        // Goods ids are 1-based into m_goods. The single item is added through addBuyGoods with
        // the configured count, and the item's money value is passed to addRMB.
        addBuyGoods(id, TSingleton<GoodsManage>.Instance.m_goods[id - 1].getItem1Num());
        addRMB(TSingleton<GoodsManage>.Instance.m_goods[id - 1].getItem1Money(), false);
    }

    //购买道具商品套装
    public void getBuyGoodsList(int id)
    {
        // A bundle grants each entry in m_goodsList: getMapType is used as the item id and
        // getMapValue as the count. The bundle's own money value is then passed to addRMB once,
        // not per entry.
        for (var i = 0; i < TSingleton<GoodsManage>.Instance.m_goods[id - 1].m_goodsList.Length; i++)
        {
            var goodsInfo = TSingleton<GoodsManage>.Instance.m_goods[id - 1].m_goodsList[i];
            addBuyGoods(goodsInfo.getMapType(), goodsInfo.getMapValue());
        }

        addRMB(TSingleton<GoodsManage>.Instance.m_goods[id - 1].getItem2Money(), false);
    }

    /// <summary>
    /// Maps item ids 1 to 4 onto the four consumable counters. Any other id, and any count of zero
    /// or below, adds nothing.
    /// </summary>
    private void addBuyGoods(int id, int num)
    {
        if (num <= 0)
        {
            return;
        }

        try
        {
            switch (id)
            {
                case 1:
                    addBombNum(num);
                    break;
                case 2:
                    addSpecilalBullet(num);
                    break;
                case 3:
                    addSlowTime(num);
                    break;
                case 4:
                    addTargetFind(num);
                    break;
            }
        }
        catch (Exception e)
        {
            // A failure inside an add call is only logged, so the purchase flow that called this
            // keeps going.
            Debug.Log("addBuyGoods " + e);
        }
    }

    #endregion

    #region 进游戏提示礼包

    //获得礼包
    public bool getLiBao(int id)
    {
        // Gift ids are mapped to lock-info slots: 1 and 2 stay as they are, 3 and 4 move up one to
        // 4 and 5, and 5 and above move up three, so 5 becomes 8 and 6 becomes 9.
        var lockInfoId = id;
        if (lockInfoId > 2 && lockInfoId < 5)
        {
            lockInfoId++;
        }
        else if (lockInfoId > 4)
        {
            lockInfoId += 3;
        }

        // A pack whose lock slot is already set is refused, except slot 8 (gift 5), which can be
        // claimed again.
        if (getLockInfo(lockInfoId) != 0 && lockInfoId != 8)
        {
            return false;
        }

        m_isBuyLiBao = true;
        // Slot 1 is never marked, so gift 1 is never blocked by this check.
        if (lockInfoId != 1)
        {
            setLockInfo(lockInfoId);
        }

        // Gift 5 adds one gun grant of its own before the table-driven rewards below.
        if (id == 5)
        {
            giveGun(enGunInfoType.Gun_Type_2, 3);
        }

        // Gift data is 1-based by the original id, not by the remapped lock slot.
        var liBaoDataTmp = TSingleton<LiBaoDataManage>.Instance.m_liBaoData[id - 1];
        addMoney(liBaoDataTmp.getMoney());
        addCoin(liBaoDataTmp.getCoin());
        addBombNum(liBaoDataTmp.getBomb());
        addSpecilalBullet(liBaoDataTmp.getBullt());
        addSlowTime(liBaoDataTmp.getTime());
        addTargetFind(liBaoDataTmp.getTarget());
        addEnergyMedic(liBaoDataTmp.getEnergy());
        addRMB(liBaoDataTmp.getRMB(), false);
        if (liBaoDataTmp.getGiveGun())
        {
            giveGun((enGunInfoType)liBaoDataTmp.getGunType(), liBaoDataTmp.getGunId());
        }

        return true;
    }

    #endregion

    #region 月卡

    //获得月卡
    private bool getCard(int id)
    {
        // Only ids 1 and 2 are accepted; anything else returns false and grants nothing.
        if (id > 2 || id < 1)
        {
            return false;
        }

        if (id == 1)
        {
            addCoin(50);
            addRMB(3, false);
        }
        else if (id == 2)
        {
            addCoin(450);
            addRMB(30, false);
            getGoods(8, 3, string.Empty);
            // Card id 2 stores its type and remaining day count both on the player and in
            // PlayerPrefs, resets RewardDay to 0 and records today's date in a year-month-day
            // format.
            VIPCard = "2";
            VIPDay = "29";
            PlayerPrefs.SetString("jfCardLeftday", "29");
            PlayerPrefs.SetString("jfCard", "2");
            PlayerPrefs.SetInt("RewardDay", 0);
            var cardTime = DateTime.Now;
            PlayerPrefs.SetString("CardDateTime", cardTime.ToString("yyyy年M月d日"));
            // The VIP display is updated only when the switch UI instance exists.
            if (UISwitchInputControl.getInstance != null)
            {
                UISwitchInputControl.getInstance.VIPShow("2", "29");
            }
        }
        // For the Dian Xin channel, an expiry 30 days from now is stored using DateTime's default
        // string format. This happens for both card ids.
        if (TZDefine.channel.Equals(TZDefine.Channel_Dian_Xin))
        {
            PlayerPrefs.SetString("DianXinCard", DateTime.Now.AddDays(30).ToString());
        }
        return true;
    }

    #endregion

    //分享礼包
    public void getShareLibao()
    {
        // Coin and money are added directly, and the two reward strings are passed to GiveReward
        // as well.
        addCoin(20);
        addMoney(1888);
        string[] rewardList =
        {
            "6-1888",
            "5-20"
        };
        Instance.GiveReward(rewardList);
        var shareTime = DateTime.Now;
        // ShareDate is written only once, so it keeps the date of the first share.
        if (!PlayerPrefs.HasKey("ShareDate"))
        {
            PlayerPrefs.SetString("ShareDate", shareTime.ToString("yyyy年M月d日"));
        }
    }

    //新手礼包
    public void getXinShouLIbao()
    {
        addMoney(2000);
        addSlowTime(3);
        // Setting NOVICE_GIFT makes mapFail stop offering gift 1 after a bounty-map failure.
        setLockInfo((int)enLockType.NOVICE_GIFT);
    }

    //基础服务
    public void getChuJi()
    {
        addCoin(20);
        addSpecilalBullet(3);
        addRMB(2, false);
        addMoney(1000);
        // Setting BASIC_SERVICE is the flag mapFail checks for kill levels up to 12.
        setLockInfo((int)enLockType.BASIC_SERVICE);
    }

    //开启悬赏任务
    public void buyMoneyTask()
    {
        addMoney(2000);
        // This unlock is what startGame requires before any bounty map can begin.
        setLockInfo((int)enLockType.MONEY_TASK_UNLOCK);
        giveGun(enGunInfoType.Gun_Type_2, 1);
        // Data is saved before m_showNewTask is raised.
        SaveDataThread();
        m_showNewTask = true;
    }

    //根据类型获得拥有的克拉最大ID
    public int getPlayerGunIdByType(int type)
    {
        // m_playerGuns[type] must exist for the given type; an empty collection returns -1
        // straight away.
        if (m_playerGuns[type].Count <= 0)
        {
            return -1;
        }

        var maxId = -1;
        foreach (var playerGun in m_playerGuns[type].Values)
        {
            // Gun ids are 1-based and are returned 0-based. For example, owning guns 2 and 5
            // returns 4.
            var gunId = playerGun.GunId - 1;
            if (gunId > maxId)
            {
                maxId = gunId;
            }
        }

        return maxId;
    }

    //购买成功
    public void buySuccess(int goodsId, string code)
    {
        // The prop-success flag is cleared first, so only cases 14 to 18 leave it true.
        m_isBuyPropSuccess = false;
        var dicEvent = new Dictionary<string, object>();
        // Analytics receive the goods id shifted to 1-based, so goodsId 0 is logged as goodsId_1.
        dicEvent.Add("goodsId_" + (goodsId + 1), "购买成功" + (goodsId + 1));
        TalkingDataGA.OnEvent("RMBBuy", dicEvent);
        var bIsSucessBuyOK = false;
        switch (goodsId)
        {
            // Ids 0 to 5 buy coin packs with the same index, and 6 to 11 buy money packs at index
            // goodsId-6. Each is priced from its own IAP entry.
            case 0:
                bIsSucessBuyOK = TSingleton<IapManage>.Instance.buyCoin(string.Empty, 0,
                    TSingleton<IapManage>.Instance.m_iapCoin[0].getRMB());
                break;
            case 1:
                bIsSucessBuyOK = TSingleton<IapManage>.Instance.buyCoin(string.Empty, 1,
                    TSingleton<IapManage>.Instance.m_iapCoin[1].getRMB());
                break;
            case 2:
                bIsSucessBuyOK = TSingleton<IapManage>.Instance.buyCoin(string.Empty, 2,
                    TSingleton<IapManage>.Instance.m_iapCoin[2].getRMB());
                break;
            case 3:
                bIsSucessBuyOK = TSingleton<IapManage>.Instance.buyCoin(string.Empty, 3,
                    TSingleton<IapManage>.Instance.m_iapCoin[3].getRMB());
                break;
            case 4:
                bIsSucessBuyOK = TSingleton<IapManage>.Instance.buyCoin(string.Empty, 4,
                    TSingleton<IapManage>.Instance.m_iapCoin[4].getRMB());
                break;
            case 5:
                bIsSucessBuyOK = TSingleton<IapManage>.Instance.buyCoin(string.Empty, 5,
                    TSingleton<IapManage>.Instance.m_iapCoin[5].getRMB());
                break;
            case 6:
                bIsSucessBuyOK = TSingleton<IapManage>.Instance.buyMoney(string.Empty, 0,
                    TSingleton<IapManage>.Instance.m_iapMoney[0].getRMB());
                break;
            case 7:
                bIsSucessBuyOK = TSingleton<IapManage>.Instance.buyMoney(string.Empty, 1,
                    TSingleton<IapManage>.Instance.m_iapMoney[1].getRMB());
                break;
            case 8:
                bIsSucessBuyOK = TSingleton<IapManage>.Instance.buyMoney(string.Empty, 2,
                    TSingleton<IapManage>.Instance.m_iapMoney[2].getRMB());
                break;
            case 9:
                bIsSucessBuyOK = TSingleton<IapManage>.Instance.buyMoney(string.Empty, 3,
                    TSingleton<IapManage>.Instance.m_iapMoney[3].getRMB());
                break;
            case 10:
                bIsSucessBuyOK = TSingleton<IapManage>.Instance.buyMoney(string.Empty, 4,
                    TSingleton<IapManage>.Instance.m_iapMoney[4].getRMB());
                break;
            case 11:
                bIsSucessBuyOK = TSingleton<IapManage>.Instance.buyMoney(string.Empty, 5,
                    TSingleton<IapManage>.Instance.m_iapMoney[5].getRMB());
                break;
            case 12:
                // Ids 12 and 13 claim gifts 1 and 2. The result is false if getLiBao refuses an
                // already-claimed pack.
                bIsSucessBuyOK = getLiBao(1);
                break;
            case 13:
                bIsSucessBuyOK = getLiBao(2);
                break;
            case 14:
                // Id 14 grants a fixed bundle directly, and sets the BuyRongyu key only the first
                // time.
                addMoney(18888);
                addCoin(30);
                addBombNum(3);
                addSpecilalBullet(9);
                addSlowTime(9);
                addTargetFind(9);
                m_isBuyPropId = 5;
                m_isBuyPropSuccess = true;
                bIsSucessBuyOK = true;
                if (!PlayerPrefs.HasKey("BuyRongyu"))
                {
                    PlayerPrefs.SetInt("BuyRongyu", 1);
                }

                break;
            case 15:
                // Ids 15 to 18 grant single goods 3, 2, 4 and 1, and record the same number in
                // m_isBuyPropId.
                getBuyGoods(3);
                m_isBuyPropId = 3;
                m_isBuyPropSuccess = true;
                break;
            case 16:
                getBuyGoods(2);
                m_isBuyPropId = 2;
                m_isBuyPropSuccess = true;
                break;
            case 17:
                getBuyGoods(4);
                m_isBuyPropId = 4;
                m_isBuyPropSuccess = true;
                break;
            case 18:
                getBuyGoods(1);
                m_isBuyPropId = 1;
                m_isBuyPropSuccess = true;
                break;
            case 19:
                buyMoneyTask();
                break;
            case 20:
                bIsSucessBuyOK = false;
                break;
            case 21:
                bIsSucessBuyOK = getLiBao(4);
                break;
            case 22:
                bIsSucessBuyOK = getLiBao(3);
                break;
            case 24:
                bIsSucessBuyOK = false;
                break;
            case 25:
                bIsSucessBuyOK = getCard(2);
                break;
            case 26:
                break;
            case 27:
                bIsSucessBuyOK = getLiBao(5);
                break;
            case 28:
                bIsSucessBuyOK = getLiBao(6);
                break;
            default:
                break;
        }
        // UI界面动画提示
        string scene_name = Application.loadedLevelName;
        Debug.Log("Scene name ==="+scene_name);
        bool ui_scene = true;
        // The popup is shown only in the scene named SwitchUIScene.
        if (scene_name == "SwitchUIScene")
            ui_scene = true;
        else
            ui_scene = false;
        if (ui_scene && bIsSucessBuyOK && UISwitchInputControl.getInstance != null)
        {
            Debug.Log("uiswitch");
            int[] nObjNum = new int[1];
            int[] nObjId = new int[1];
            int nType = -1;
            Texture text = null;
            // Coin packs show item 6, with the total coin from get_total_coin(2, index) and the
            // matching coin image.
            if (goodsId >= 0 && goodsId <= 5)
            {
                nObjId[0] = 6;
                nObjNum[0] = TSingleton<IapManage>.Instance.get_total_coin(2, goodsId);
                nType = 0;
                text = GoodsList.getInstance.m_CoinImage[goodsId];
            }
            else if (goodsId >= 6 && goodsId <= 11)
            {
                nObjId[0] = 5;
                nObjNum[0] = TSingleton<IapManage>.Instance.get_total_coin(1, goodsId - 6);
                nType = 0;
                text = GoodsList.getInstance.m_MoneyImage[goodsId - 6];
            }
            else if (goodsId >= 12 && goodsId <= 13)
            {
                // Gift packs use nType 1, with id and count both set to a value derived from
                // goodsId. For example, 12 gives 0, 21 gives 3, 27 gives 6 and 28 gives 8.
                nObjId[0] = goodsId - 12;
                nObjNum[0] = nObjId[0];
                nType = 1;
            }
            else if (goodsId == 14)
            {
                nObjId[0] = 7;
                nObjNum[0] = nObjId[0];
                nType = 1;
            }
            else if (goodsId >= 20 && goodsId <= 22)
            {
                nObjId[0] = goodsId - 18;
                nObjNum[0] = nObjId[0];
                nType = 1;
            }
            else if (goodsId == 24)
            {
                nObjId[0] = goodsId - 19;
                nObjNum[0] = nObjId[0];
                nType = 1;
            }
            else if (goodsId == 27)
            {
                nObjId[0] = goodsId - 21;
                nObjNum[0] = nObjId[0];
                nType = 1;
            }
            else if (goodsId == 28)
            {
                nObjId[0] = goodsId - 20;
                nObjNum[0] = nObjId[0];
                nType = 1;
            }
            else if (goodsId == 25) //月卡
            {
                // The card popup needs two entries, so both arrays are replaced with length 2. The
                // amounts 450 and 3 are the same numbers getCard(2) passes to addCoin and
                // getGoods.
                nObjNum = new int[2];
                nObjId = new int[2];
                nObjId[0] = 6;
                nObjNum[0] = 450;
                nObjId[1] = 7;
                nObjNum[1] = 3;
                nType = 0;
                text = GoodsList.getInstance.m_CoinImage[0];
            }
            else if (goodsId == 26)
            {
                nObjId[0] = 5;
                nObjNum[0] = 200;
                nType = 0;
                text = GoodsList.getInstance.m_CoinImage[1];
            }
            // nType stays -1 for ids with no branch above, such as 15 to 19, and no popup is shown
            // for them.
            if (nType != -1)
            {
                UISwitchInputControl.getInstance.showGetGoods(nObjId, nObjNum, nType, text);
            }
        }
        Debug.Log("buyok");
        if (m_rmbCallBack != null)
        {
            // The pending callback runs once whatever the outcome, and is then cleared so a later
            // purchase cannot run it again.
            m_rmbCallBack();
            m_rmbCallBack = null;
        }

        // The lost order is reported with state 10 when the grant succeeded, and LastOrder is
        // cleared only then. Otherwise the order is reported with state 12.
        if (bIsSucessBuyOK)
        {
            NetWorkManage.Instance.JF_SetOrderState(Instance.GetLostOrderId(), 10);
            PlayerPrefs.SetString("LastOrder", string.Empty);
        }
        else
        {
            NetWorkManage.Instance.JF_SetOrderState(Instance.GetLostOrderId(), 12);
        }
    }
}
