/*
 * Loads and maintains the player's saved profile. loadData rebuilds currency, progress,
 * daily-challenge, energy and gun state from the user XML file, and the other methods change that
 * state and then persist it through SaveDataThread. Energy regenerates with elapsed time:
 * energyUpdate recalculates it at load, and the regen timer restarts when the count leaves or
 * reaches the cap. The daily challenge depends on a stored roll time. The first load on a new
 * calendar day rerolls through randDailyGun, and later loads that day rebuild the same gun from
 * the stored entry count. Gun upgrades check the level cap first, then cooldown and cost, and
 * return a code: negative on refusal, 1 when a cooldown started, 2 when applied at once.
 */
using LitJson;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
public partial class JFPlayerData
{
    /// <summary>
    /// Rebuilds the whole profile from the local user XML file. Each section is read only when
    /// exactly one matching tag exists, otherwise a default is applied. The whole body sits in one
    /// try block, so the first parse failure stops the load, leaves every later field as it was
    /// before the call and marks the load failed, so no save overwrites the stored file.
    /// </summary>
    public void loadData()
    {
        // Both clocks are read once, so every comparison in the load uses the same instant.
        // currentTime is in the units of Tools.currentTimeMillis; now is the local calendar time
        // used by the daily checks.
        long currentTime = Tools.currentTimeMillis();
        DateTime now = DateTime.Now;
        XmlDocument DataXML ;
        DataXML = FileManage.GetUserFile(StringManage.str_file_userInfo,m_newUserDevice);
        XmlElement root = DataXML.DocumentElement;
        // The three gun tables are replaced before the try, so guns from an earlier load never
        // carry over, even when parsing fails later.
        for (int i = 0; i < 3; i++){
            m_playerGuns[i]=new Dictionary<int, PlayerGunStruct>();
        }
        try{
            // The regen interval must be set before the energy section, because energyUpdate reads
            // it back through getEnergyNumAddTime.
            setEnergyNumAddTime(energyTimeAdd);
           XmlNodeList nodenum = root.GetElementsByTagName("startTime");
            if(nodenum != null && nodenum.Count == 1){
                // A stored start time earlier than now is raised to now. When the tag is absent,
                // StartTime keeps its previous value, unlike most sections below, which reset to a
                // default.
                StartTime = long.Parse(nodenum[0].InnerText);
                if(StartTime < currentTime)
                    StartTime = currentTime;
            }
            nodenum = root.GetElementsByTagName("endTime");
            if(nodenum != null && nodenum.Count == 1){
                // The end time gets the same raise-to-now rule and likewise stays unchanged when
                // its tag is missing.
                EndTime = long.Parse(nodenum[0].InnerText);
                if(EndTime < currentTime)
                    EndTime = currentTime;
            }
            nodenum = root.GetElementsByTagName("money");
            if(nodenum != null && nodenum.Count == 1){
                // ulong.Parse throws on negative or non-numeric text, which ends the load through
                // the catch at the bottom.
                Money = ulong.Parse(nodenum[0].InnerText);
            }else{
                Money = 0;
            }
            nodenum = root.GetElementsByTagName("coin");
            if(nodenum != null && nodenum.Count == 1){
                Coin = ulong.Parse(nodenum[0].InnerText);
            }else{
                Coin = 0;
            }
            nodenum = root.GetElementsByTagName("energyMedic");
            if(nodenum != null && nodenum.Count == 1){
                setEnergyMedic(nodenum[0].InnerText);
            }else{
                setEnergyMedic("0");
            }
            nodenum = root.GetElementsByTagName("RMB");
            if(nodenum != null && nodenum.Count == 1){
                setRMB(nodenum[0].InnerText);
            }else{
                setRMB("0");
            }
            nodenum = root.GetElementsByTagName("guide");
            if (nodenum != null && nodenum.Count == 1){
                setGuide(nodenum[0].InnerText);
            }else{
                setGuide("0");
            }
            nodenum = root.GetElementsByTagName("newGuide");
            if (nodenum != null && nodenum.Count == 1){
                BoolGuide= int.Parse(nodenum[0].InnerText);
            }else{
                BoolGuide=0;
            }
            // The small-guide flag is reset on every load, whatever the file holds.
            setSmallGuide("0");
            
            //强制更新
            nodenum = root.GetElementsByTagName("forbid");
            if(nodenum != null && nodenum.Count == 1){
                setForbid(nodenum[0].InnerText);
            }else{
                setForbid("0");
            }
            //更新背包数据
            nodenum = root.GetElementsByTagName("backdata");
            if(nodenum != null && nodenum.Count == 1){
                setBackData(nodenum[0].InnerText);
            }else{
                setBackData("0");
            }
            nodenum = root.GetElementsByTagName("showad");
            if(nodenum != null && nodenum.Count == 1){
                setShowAD(nodenum[0].InnerText);
            }else{
                setShowAD("0");
            }
            nodenum = root.GetElementsByTagName("libaoOpen");
            if(nodenum != null && nodenum.Count == 1){
                LiBaoOpen = int.Parse(nodenum[0].InnerText);
            }else{
                LiBaoOpen = 0;
            }
            nodenum = root.GetElementsByTagName("url");
            if(nodenum != null && nodenum.Count == 1){
                URL = nodenum[0].InnerText;
            }else{
                // A missing url gives null, not an empty string, so readers of URL must handle
                // null.
                URL = null;
            }
            nodenum = root.GetElementsByTagName("uid");
            if(nodenum != null && nodenum.Count == 1){
                UID = nodenum[0].InnerText;
            }else{
                UID = "0";
            }
            //User ID
            nodenum = root.GetElementsByTagName("userid");
            if(nodenum != null && nodenum.Count == 1){
                setUserID(nodenum[0].InnerText);
            }else{
                setUserID("0");
            }
            //更新User ID
            nodenum = root.GetElementsByTagName("updateUser");
            if(nodenum != null && nodenum.Count == 1){
                setUserDataUpdate(nodenum[0].InnerText);
            }else{
                // A missing updateUser tag defaults to 1, which sends LoginUserData down the
                // UpdateUserData path.
                setUserDataUpdate("1");
            }
            //狙击镜
            nodenum = root.GetElementsByTagName("targetFind");
            if(nodenum != null && nodenum.Count == 1){
                setTargetFind(nodenum[0].InnerText);
            }else{
                setTargetFind("0");
            }
            nodenum = root.GetElementsByTagName("bombNum");
            if(nodenum != null && nodenum.Count == 1){
                setBombNum(nodenum[0].InnerText);
            }else{
                setBombNum("0");
            }
            //慢动作
            nodenum = root.GetElementsByTagName("slowTime");
            if(nodenum != null && nodenum.Count == 1){
                setSlowTime(nodenum[0].InnerText);
            }else{
                setSlowTime("0");
            }
            //神器子弹
            nodenum = root.GetElementsByTagName("specialBullet");
            if(nodenum != null && nodenum.Count == 1){
                setSpecilalBullet(nodenum[0].InnerText);
            }else{
                setSpecilalBullet("0");
            }
            //邀请码
            nodenum = root.GetElementsByTagName("invite");
            if(nodenum != null && nodenum.Count == 1){
                XmlElement inviteData = (XmlElement)nodenum[0];
                // XmlElement.GetAttribute returns an empty string for an absent attribute, so when
                // the tag exists but lacks an attribute, the setter receives "" rather than null.
                setInviteCode(inviteData.GetAttribute("invitecode"));
                setInvitelevel(inviteData.GetAttribute("invitelevel"));
                setInvitenum(inviteData.GetAttribute("invitenum"));
                setBeinvited(inviteData.GetAttribute("beinvited"));
            }else{
                setInviteCode("0");
                // invitelevel defaults to -1, while the other invite fields default to 0.
                setInvitelevel("-1");
                setInvitenum("0");
                setBeinvited("0");
            }

            nodenum = root.GetElementsByTagName("lockInfo");
            if(nodenum != null && nodenum.Count == 1){
                string lockinfo = ((XmlElement)nodenum[0]).GetAttribute("info");
                if(!string.IsNullOrEmpty(lockinfo)){
                    // Padding appends three characters only once: a six-character value becomes
                    // nine, but a three-character value only reaches six.
                    if(lockinfo.Length < 9) lockinfo += "000"; 
                }else{
                    // An empty info attribute and a missing lockInfo tag fall back to the same
                    // nine-character default.
                    lockinfo = "001000000";
                }
                setLock(lockinfo);
            }else{
                setLock("001000000");
            }

            nodenum = root.GetElementsByTagName("sevenDay");
            if(nodenum != null && nodenum.Count == 1){
                XmlElement sevenData = (XmlElement)nodenum[0];
                setSevenDay(sevenData.GetAttribute("day"));
                setSevenDayState(sevenData.GetAttribute("state"));
            }else{
                setSevenDay("0");
                setSevenDayState("0000000");
            }
            
            nodenum = root.GetElementsByTagName("everyDay");
            if(nodenum != null && nodenum.Count == 1){
                XmlElement everydayData = (XmlElement)nodenum[0];
                // The four daily tasks are stored as numbered attribute pairs on one element and
                // passed with their slot number, 1 to 4.
                setEveryDay(everydayData.GetAttribute("task1"),everydayData.GetAttribute("get1"),1);
                setEveryDay(everydayData.GetAttribute("task2"),everydayData.GetAttribute("get2"),2);
                setEveryDay(everydayData.GetAttribute("task3"),everydayData.GetAttribute("get3"),3);
                setEveryDay(everydayData.GetAttribute("task4"),everydayData.GetAttribute("get4"),4);
            }else{
                setEveryDay("0","0",1);
                setEveryDay("0","0",2);
                setEveryDay("0","0",3);
                setEveryDay("0","0",4);
            }
            nodenum = root.GetElementsByTagName("todayInfo");
            if(nodenum != null && nodenum.Count == 1){
                XmlElement everydayData = (XmlElement)nodenum[0];
                setTodayHead(everydayData.GetAttribute("head"));
                setTodaySnip(everydayData.GetAttribute("snip"));
                setTodayKill(everydayData.GetAttribute("kill"));
            }else{
                setTodayHead("0");
                setTodaySnip("0");
                setTodayKill("0");
            }
            nodenum = root.GetElementsByTagName("energy");
            if(nodenum != null && nodenum.Count == 1){
                XmlElement energyData = (XmlElement)nodenum[0];
                string dayStart = energyData.GetAttribute("time");
                string energyNum = energyData.GetAttribute("num");
                // maxNum has no fallback: an absent attribute makes int.Parse throw on "" and
                // stops the load.
                int maxeNum = int.Parse(energyData.GetAttribute("maxNum"));
                
                long newenergyTime = long.Parse(dayStart);
                int newenergyNum = int.Parse(energyNum);

                // Only maxima from 1 to 19 are kept; any other value, such as 0 or 25, becomes 10.
                if(maxeNum > 0 && maxeNum < 20){
                    EnergyMaxNum = maxeNum;
                }else{
                    EnergyMaxNum = 10;
                }

                // The stored count is clamped to the maximum before regeneration; for example, num
                // 14 with max 10 becomes 10.
                if(newenergyNum > EnergyMaxNum){
                    EnergyNum = EnergyMaxNum;
                }else{
                    EnergyNum = newenergyNum;
                }
                EnergyTime = newenergyTime;
                // energyUpdate adds the units earned since the stored time, so EnergyNum,
                // EnergyMaxNum and EnergyTime must all be set before this call.
                energyUpdate();
            }else{
                // Without an energy tag only the count is reset; EnergyMaxNum and EnergyTime keep
                // their previous values.
                EnergyNum = 0;
            }
            nodenum = root.GetElementsByTagName("level");
            
            if(nodenum != null && nodenum.Count == 1){
                XmlElement levelData = (XmlElement)nodenum[0];
                Level = int.Parse(levelData.GetAttribute("value"));
                Experience = int.Parse(levelData.GetAttribute("experience"));
            }else{
                Level = 1;
                Experience = 0;
            }
            nodenum = root.GetElementsByTagName("moneyJob");
            if(nodenum != null && nodenum.Count == 1){
                XmlElement mapData = (XmlElement)nodenum[0];
                // One attribute is read per entry of m_MoneyMap, named level_1 upwards, and passed
                // to setMoneyMap with the same 1-based number.
                for(int i=0;i<m_MoneyMap.Length;i++){
                    setMoneyMap(i + 1,mapData.GetAttribute("level_" + (i+1)));
                }

            }else{
                for(int i=0;i<m_MoneyMap.Length;i++){
                    setMoneyMap(i + 1,"0");
                }
            }
            nodenum = root.GetElementsByTagName("zhongjiJob");
            if(nodenum != null && nodenum.Count == 1){
                XmlElement killData = (XmlElement)nodenum[0];
                MapZhongjiChallenge = int.Parse(killData.GetAttribute("level"));
                setKillTaskTotal(killData.GetAttribute("totalNum"));
                setKillAwardState(killData.GetAttribute("awardGet"));
                setLastLevelNum(killData.GetAttribute("lastLevelNum"));
                setLevelFinish(killData.GetAttribute("levelFinish"));
            }else{
                // When zhongjiJob is missing, only the challenge level is reset; the kill total,
                // award state and other counters keep their prior values.
                MapZhongjiChallenge = 1;
            }
            nodenum = root.GetElementsByTagName("map");
            if(nodenum != null && nodenum.Count == 1){
                XmlElement mapData = (XmlElement)nodenum[0];

                MapRegion = int.Parse(mapData.GetAttribute("region"));
                FightMapNum = int.Parse(mapData.GetAttribute("fightNum"));

                // The first mainJob and first snipJob child supply the two map levels.
                // MapDailyChallenge is not read here; the daily section below sets it.
                XmlNodeList mainJobData = mapData.GetElementsByTagName("mainJob");

                XmlElement mainmap = (XmlElement)mainJobData[0];
                MapPrimary = int.Parse(mainmap.GetAttribute("level"));

                XmlNodeList snipJobData = mapData.GetElementsByTagName("snipJob");
                XmlElement snipmap = (XmlElement)snipJobData[0];
                MapBlackOps = int.Parse(snipmap.GetAttribute("level"));
            }else{
                MapRegion = 1;
                MapPrimary = 1;
                MapBlackOps = 1;
                MapDailyChallenge = 1;
                FightMapNum = 0;
            }
            nodenum = root.GetElementsByTagName("guns");
            if (nodenum != null && nodenum.Count == 1){
                // GunNum changes only when the guns tag exists.
                GunNum =int.Parse(((XmlElement)nodenum[0]).GetAttribute("gunNum"));
            }

            nodenum = root.GetElementsByTagName("gun");
            // Every gun element in the document is read, whatever its parent.
            foreach (XmlNode node in nodenum){
                XmlElement gun = (XmlElement)node;
                int gunType = int.Parse(gun.GetAttribute("gunTtpe"));
                int gunID = int.Parse(gun.GetAttribute("gunId"));
                // Types above 3 are skipped before their other attributes are parsed, since only
                // tables 0 to 2 are created above.
                if(gunType > 3){
                    continue;
                }
                int attr1Level = int.Parse(gun.GetAttribute("attr1Level"));
                long attr1Time = long.Parse(gun.GetAttribute("attr1Time"));
                int attr2Level = int.Parse(gun.GetAttribute("attr2Level"));
                long attr2Time = long.Parse(gun.GetAttribute("attr2Time"));
                int attr3Level = int.Parse(gun.GetAttribute("attr3Level"));
                long attr3Time = long.Parse(gun.GetAttribute("attr3Time"));
                int attr4Level = int.Parse(gun.GetAttribute("attr4Level"));
                long attr4Time = long.Parse(gun.GetAttribute("attr4Time"));
                int attr5Level = int.Parse(gun.GetAttribute("attr5Level"));
                long attr5Time = long.Parse(gun.GetAttribute("attr5Time"));
                int attr6Level = int.Parse(gun.GetAttribute("attr6Level"));
                long attr6Time = long.Parse(gun.GetAttribute("attr6Time"));
                int attr7Level = int.Parse(gun.GetAttribute("attr7Level"));
                long attr7Time = long.Parse(gun.GetAttribute("attr7Time"));
                float gunDamage = float.Parse(gun.GetAttribute("damage"));
                float gunAccuracy = float.Parse(gun.GetAttribute("accuracy"));
                float gunZoom = float.Parse(gun.GetAttribute("zoom"));
                float gunClip = float.Parse(gun.GetAttribute("clip"));
                float gunThermal = float.Parse(gun.GetAttribute("thermal"));
                int gunEquipType = int.Parse(gun.GetAttribute("equipType"));
                string sgunAllUpdateCoin = gun.GetAttribute("allUpdateCoin");
                float gunAllUpdateCoin = 888;
                // Without a stored upgrade cost, the value comes from the static gun catalogue.
                // Type and id are raised to at least 1 before the 0-based lookup, so an id of 0
                // reads catalogue key 0, the same entry as id 1.
                if(!string.IsNullOrEmpty(sgunAllUpdateCoin)){
                    gunAllUpdateCoin = float.Parse(sgunAllUpdateCoin);
                }else{
                    int nGunType = gunType > 1 ? gunType :1;
                    Dictionary<int,GunStruct> guns = TSingleton<GunDataManage>.Instance.m_guns[nGunType -1];
                    if(guns != null && guns.Count != 0){
                        int nGunId = gunID  > 1 ? gunID :1;
                        GunStruct gs = guns[nGunId -1];
                        gunAllUpdateCoin = gs.getAllUpdateCoin();
                    }
                }
                PlayerGunStruct pgun = new PlayerGunStruct();
                pgun.GunType = gunType;
                pgun.GunId = gunID;
                // Attribute slots 1 to 7 map in order to Ammo, Barrel, Muzzle, Stock, Sights, Clip
                // and Thermal.
                pgun.setAttrButeLevel(EnumUpdateAttribute.Ammo,attr1Level);
                pgun.setAttrButeTime(EnumUpdateAttribute.Ammo,attr1Time);
                pgun.setAttrButeLevel(EnumUpdateAttribute.Barrel,attr2Level);
                pgun.setAttrButeTime(EnumUpdateAttribute.Barrel,attr2Time);
                pgun.setAttrButeLevel(EnumUpdateAttribute.Muzzle,attr3Level);
                pgun.setAttrButeTime(EnumUpdateAttribute.Muzzle,attr3Time);
                pgun.setAttrButeLevel(EnumUpdateAttribute.Stock,attr4Level);
                pgun.setAttrButeTime(EnumUpdateAttribute.Stock,attr4Time);
                pgun.setAttrButeLevel(EnumUpdateAttribute.Sights,attr5Level);
                pgun.setAttrButeTime(EnumUpdateAttribute.Sights,attr5Time);
                pgun.setAttrButeLevel(EnumUpdateAttribute.Clip,attr6Level);
                pgun.setAttrButeTime(EnumUpdateAttribute.Clip,attr6Time);
                pgun.setAttrButeLevel(EnumUpdateAttribute.Thermal,attr7Level);
                pgun.setAttrButeTime(EnumUpdateAttribute.Thermal,attr7Time);
                pgun.Damage = gunDamage;
                pgun.Accuracy = gunAccuracy;
                pgun.Zoom = gunZoom;
                pgun.Clip = gunClip;
                pgun.Thermal = gunThermal;
                pgun.UpdateAllCoin = gunAllUpdateCoin;
                // Keys are the id minus one. Dictionary.Add throws on a duplicate key, so two gun
                // elements with the same type and id end the load.
                m_playerGuns[gunType - 1].Add(gunID - 1,pgun);

                // Equip types 1 and 2 fill the matching equipped slot. A later gun with the same
                // equip type replaces an earlier one, and any other value leaves the gun
                // unequipped.
                if(gunEquipType == 1 || gunEquipType == 2){
                    m_playerEquipGun[gunEquipType] = pgun;
                }
            }
            
            
            nodenum = root.GetElementsByTagName("ach");
            if(nodenum != null && nodenum.Count == 1){
                XmlElement achdata = (XmlElement)nodenum[0];
                // Attributes are 1-based in the file and stored 0-based. Exactly 50 achievements
                // here and 38 totals below are read; missing ones arrive as empty strings.
                for(int i=1;i<=50;i++){
                    string achtype = achdata.GetAttribute("achType_" + i);
                    setAchievementType(i-1,achtype);
                }
            }
            nodenum = root.GetElementsByTagName("totalNum");
            if(nodenum != null && nodenum.Count == 1){
                XmlElement totaldata = (XmlElement)nodenum[0];

                for(int i=1;i<=38;i++){
                    string total = totaldata.GetAttribute("total_" + i);
                    setPlayerTotal(i-1,total);
                }
            }

            // nodenum keeps this dailyJob list through the checks below, up to the same-day
            // branch, so no other tag may be looked up in between.
            nodenum = root.GetElementsByTagName("dailyJob");
            if(nodenum != null && nodenum.Count == 1){
                XmlElement dailydata = (XmlElement)nodenum[0];

                setDailyRandTime(dailydata.GetAttribute("randTime"));
            }
            
            // This is a second read of the same dailyJob element. The roll index must be loaded
            // before the daily branch uses it as a table row.
            if(nodenum != null && nodenum.Count == 1){
                XmlElement dailydata = (XmlElement)nodenum[0];
            
                setDailyRandNum(dailydata.GetAttribute("randNum"));
            }

            // A roll time at or before today's midnight means the last roll was on an earlier day,
            // so the day-start reset runs. randDailyGun stores a fresh roll time, which stops the
            // reset from repeating on later loads that day.
            if(DateTime.Compare(getDailyRandTime(),new DateTime(now.Year,now.Month,now.Day,0,0,0)) <= 0){
                if(nodenum != null && nodenum.Count == 1){
                    XmlElement mapData = (XmlElement)nodenum[0];
                    // randDailyGun overwrites this level a few lines below.
                    MapDailyChallenge = int.Parse(mapData.GetAttribute("level"));
                }else{
                    MapDailyChallenge = 1;
                }
                if(getSevenDay() == 0){
                    setSevenDay("1");
                }else{
                    // The whole-day gap between the roll date and today is added to the seven-day
                    // counter. For example, last roll on day 3, today day 5 and counter 4: the
                    // absolute gap is 2, giving 6.
                    int day = (int)Mathf.Abs((float)((
                        new DateTime(getDailyRandTime().Year,getDailyRandTime().Month,getDailyRandTime().Day,0,0,0)
                        -new DateTime(now.Year,now.Month,now.Day,0,0,0)
                        ).TotalDays));
                    day+=getSevenDay();
                    setSevenDay(string.Empty + day);
                }
                // A new day always stores "111" and flags the user data for update; same-day loads
                // restore the worsip value from the file instead.
                setWorsip("111");
                setUserDataUpdate("1");

                setEveryDay("0","0",1);
                setEveryDay("0","0",2);
                setEveryDay("0","0",3);
                setEveryDay("0","0",4);
                setTodayHead("0");
                setTodaySnip("0");
                setTodayKill("0");
                randDailyGun();
                LiBaoOpen = 0;
            }else{
                if(nodenum != null && nodenum.Count == 1){
                    XmlElement gundata = (XmlElement)nodenum[0];
                    setEnterDailyNum(gundata.GetAttribute("enterNum"));
                    // Entry counts and roll indexes of 0 are treated as 1. The gun type is 4 minus
                    // the entries left and the table column is 3 minus them: enterNum 3 gives type
                    // 1 and column 0, while enterNum 1 gives type 3, column 2 and challenge level
                    // 2.
                    int enternum = (getEnterDailyNum() > 0 ? getEnterDailyNum() :1);
                    int daybgun = (getDailyRandNum() > 0 ? getDailyRandNum() :1);
                    int bGunType = 4 - enternum;
                    setDailyGunType(bGunType.ToString());
                    setDailyGunId(randGunID[daybgun-1,3-enternum].ToString());
                    if(bGunType == 3){
                        MapDailyChallenge = 2;
                    }else{
                        MapDailyChallenge = 1;
                    }
                }else{
                    // A same-day load without dailyJob falls back to type 1, id 1 and zero
                    // entries.
                    MapDailyChallenge = 1;
                    setDailyGunType("1");
                    setDailyGunId("1");
                    setEnterDailyNum("0");

                }
                nodenum = root.GetElementsByTagName("worsipInfo");
                if(nodenum != null && nodenum.Count == 1){
                    XmlElement worsip = (XmlElement)nodenum[0];
                    setWorsip(worsip.GetAttribute("info"));

                }else{
                    setWorsip("000");
                }
            }
            
            // This runs last, after the seven-day counter may have changed above.
            m_alertSevenDay = canGetSevenDay();
        }catch(Exception e){
            UnityEngine.Debug.Log(e.ToString());
            // The failure is only logged; this catch is the only place here that writes
            // m_loadDataSuc.
            m_loadDataSuc = false;
        }
    }
    public void LoginUserData(){
        UnityEngine.Debug.Log("-----------wjtest-----------:LoginUserData");
        // Update flag 1 routes to UpdateUserData; any other value fetches mail instead.
        if(getUserDataUpdate() == 1){

            //更新本地数据
            UpdateUserData();
        }else{
            getMailData();
        }
    }
    public int getRandGunID(int nGunType){
        // nGunType is used directly as the column, unlike the other lookups, which use 3 minus the
        // entry count. The row needs getDailyRandNum() to be at least 1.
        return randGunID[getDailyRandNum()-1,nGunType];
    }
    private void randDailyGun(){
        // A new roll starts with three entries, which loadData and randDailyGunLevel map to gun
        // type 1.
        setEnterDailyNum("3");
        int curGunIndex = getDailyRandNum();
        // The roll index cycles 1, 2, 3, 1; 0 becomes 1, and values of 3 or more wrap to 1.
        if(curGunIndex < 3){
            curGunIndex ++;
        }else{
            curGunIndex = 1;
        }
        setDailyRandNum(curGunIndex.ToString());
        // nGunType is fixed at 1, so column 0 is read and the switch sets MapDailyChallenge to 1.
        int nGunType = 1;
        int nGunID = randGunID[curGunIndex-1,nGunType-1];
        setDailyGunType(nGunType.ToString());
        setDailyGunId(nGunID.ToString());
        switch (nGunType) {
            case 1:
                MapDailyChallenge = 1;
                break;
            case 2:
                MapDailyChallenge = 1;
                break;
            case 3:
                MapDailyChallenge = 2;
                break;
            default:
                break;
        }

        // The roll time is stored as text and saved; loadData's day check compares against it on
        // the next load.
        setDailyRandTime(System.DateTime.Now.ToString());
        SaveDataThread();
    }
    public void randDailyGunLevel(bool bReStart = false){
        int enter = getEnterDailyNum();
        // bReStart adds one entry only to the local value used for the lookup; the stored count is
        // unchanged. For example, stored 2 with a restart becomes 3, giving type 1 and column 0.
        if(bReStart){
            enter ++;
        }
        // With zero entries and no restart, nothing changes.
        if(enter > 0){
            int curGunIndex = getDailyRandNum();
            int bGunType = 4 - enter;
            setDailyGunType(bGunType.ToString());
            setDailyGunId(randGunID[curGunIndex-1,3-enter].ToString());
            if(bGunType == 3){
                MapDailyChallenge = 2;
            }else{
                MapDailyChallenge = 1;
            }
        }
    }
    /// <summary>
    /// Brings energy up to date. At or above the cap, the timer is moved up to now. Below the cap,
    /// one unit is added per full step of getEnergyNumAddTime() times 1000 timestamp units since
    /// EnergyTime.
    /// </summary>
    private void energyUpdate(){
        long time = EnergyTime;
        int num = EnergyNum;
        long currentTime = Tools.currentTimeMillis();
        if(num >= EnergyMaxNum){
            EnergyNum = EnergyMaxNum;
            EnergyTime = time;
            if(EnergyTime < currentTime){
                EnergyTime = currentTime;
            }
        }else{
            // A stored time not yet reached, with the count below the cap, resets the count to 0
            // and keeps that time.
            if(time >= currentTime){
                EnergyNum = 0;
                EnergyTime = time;
            }else{
 
                // Example: an interval of 300 gives a step of 300000. An elapsed 750000 yields 2
                // units, so 4 becomes 6 and EnergyTime moves forward 600000, keeping the 150000
                // remainder toward the next unit.
                int addNum = (int)((currentTime-time)/(getEnergyNumAddTime() * 1000));
                int curNum = addNum + num;
                // Reaching the cap drops any remainder and starts the timer from now.
                if(curNum >= EnergyMaxNum){
                    EnergyNum = EnergyMaxNum;
                    EnergyTime = currentTime;
                }else{
                    EnergyNum = curNum;
                    EnergyTime = time + addNum*(getEnergyNumAddTime() * 1000);
                }
            }
        }
    }
    public void addMoney(int addNum){
        // Non-positive amounts are ignored, which also keeps the cast to ulong from wrapping a
        // negative int.
        if(addNum <= 0) return;

        // The balance saturates instead of overflowing, and the comparison never computes Money +
        // addNum. For example, with Money at MaxValue minus 3 and addNum 5, Money becomes
        // MaxValue.
        if (ulong.MaxValue - (ulong)addNum <= Money){
            Money = ulong.MaxValue; 
        }else{
            Money += (ulong)addNum;
        }
        SaveDataThread();
    }

    public void addCoin(int addNum){
        if(addNum <= 0) return;

        // Same saturating rule as addMoney, applied to Coin.
        if (ulong.MaxValue - (ulong)addNum <= Coin){
            Coin = ulong.MaxValue; 
        }else{
            Coin += (ulong)addNum;
        }
        SaveDataThread();
    }

    public void addEnergy(int addNum){
        if(addNum <= 0)return;
        // Energy already at the cap is not raised, so granted energy never pushes the count past
        // EnergyMaxNum.
        if(EnergyNum >= EnergyMaxNum)return;
        // Example: max 10, count 7, add 5 gives 5 <= 7, so the count becomes 10 and the timer
        // restarts now. Adding 2 instead gives 8 > 7, so the count becomes 9 and the timer is
        // unchanged.
        if(EnergyMaxNum - addNum <= EnergyNum){
            long currentTime = Tools.currentTimeMillis();
            EnergyNum = EnergyMaxNum;
            EnergyTime = currentTime;
        }else{
            EnergyNum += addNum;
        }
        SaveDataThread();
    }
    public bool castEnergy(int castNum)
    {
        if(castNum <= 0)return false;
        if(castNum > EnergyNum)return false;
        // Regeneration counts from when the count leaves the cap, so spending from full restarts
        // the timer now.
        if(EnergyNum >= EnergyMaxNum)
        {
            EnergyTime = Tools.currentTimeMillis();
        }
        EnergyNum -= castNum;
        if(EnergyNum < 0)EnergyNum = 0;
        SaveDataThread ();
        return true;
    }
    /// <summary>
    /// Returns -1 for a non-positive price, -2 when energy is already full, -3 when castCoin
    /// refuses, and 1 after charging coins and filling energy.
    /// </summary>
    public int buyEnergy(int moneyNum)
    {
        if(moneyNum <= 0)return -1;
        if(EnergyNum >= EnergyMaxNum)return -2;
        if (castCoin (moneyNum))
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("buyEnergy", "购买体力");
            TalkingDataGA.OnEvent("buyProps", param);

            // Passing EnergyMaxNum always reaches the cap through addEnergy's clamp, so one
            // purchase refills fully; castCoin and addEnergy each save.
            addEnergy (EnergyMaxNum);
            return 1;
        }
        else
            return -3;
    }
    public bool castMoney(int castNum)
    {
        if(castNum <= 0)return false;
        // Refusing amounts above the balance keeps the unsigned subtraction from wrapping.
        if((ulong)castNum > Money)return false;
        Money -= (ulong)castNum;
        if(Money < 0)Money = 0;
        SaveDataThread ();
        return true;
    }
    public bool castCoin(int castNum)
    {
        if(castNum <= 0)return false;
        // Same balance check as castMoney, applied to Coin.
        if((ulong)castNum > Coin)return false;
        Coin -= (ulong)castNum;
        if(Coin < 0)Coin = 0;
        SaveDataThread ();
        return true;
    }
    /// <summary>
    /// Paid upgrade of one gun attribute. Returns checkIsMaxLevel's negative code unchanged, -4
    /// while a cooldown is pending, -5 when the catalogue row has no price, -6 when the balance is
    /// short, 1 when a cooldown started and 2 when the upgrade applied at once.
    /// </summary>
    public int updateGunByMoney(enGunInfoType gunType,int gunId,EnumUpdateAttribute gunAttribute)
    {
        //1.钱够不够
        //2.是否到达cd时间
        //3.快速更新的CD
        int nRes = checkIsMaxLevel(gunType,gunId,gunAttribute);
        if(nRes < 0) return nRes;
        Dictionary<int, GunStruct> guns = TSingleton<GunDataManage>.Instance.m_guns[(int)gunType-1];
        GunStruct gs = guns[gunId-1];
        PlayerGunStruct pgs = m_playerGuns[(int)gunType-1][gunId-1];
        int nCurLevel = pgs.getAttrButeLevel(gunAttribute);
        //特殊处理-放在这里、升级弹夹是按照数量扣钱
        if(gunId >= 4 && gunType == enGunInfoType.Gun_Type_3
           && nCurLevel >= GunDataManage.GunMaxLevel && gunAttribute == EnumUpdateAttribute.Clip)
        {
            // For Gun_Type_3 guns with id 4 or more, a Clip upgrade at or past GunMaxLevel charges
            // Coin, not Money, equal to the current level; level 12 costs 12 coins. No cooldown
            // applies, and UpdateGunClip applies the upgrade at once.
            if(Coin < (ulong)nCurLevel)
            {
                return - 6;
            }
            Coin -= (ulong)nCurLevel;
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("updateGunByMoney_" + (int)gunType +"_"+gunId, "升级枪 " + gs.m_gunName);
            TalkingDataGA.OnEvent("Gun", param);
            pgs.setAttrButeLevel(gunAttribute,nCurLevel + 1);
            pgs.UpdateGunClip(gunAttribute);
            SaveDataThread();
            return 2;
        }
        
        //是否在cd中
        if(pgs.getAttrButeTime(gunAttribute) != 0)
        {
            return -4;
        }
        
        //钱够不够
        GunAttributeManage gam = gs.m_gunAttribute[(int)gunAttribute,nCurLevel];
        int moneyNum = gam.getNeedMoney();
        if(moneyNum <= 0)
        {
            return -5;
        }
        if(Money < (ulong)moneyNum)
        {
            return -6;
        }
        // Money is charged and the level raised before the cooldown decision, so both paths below
        // keep the new level.
        Money -= (ulong)moneyNum;
        Dictionary<string, object> param1 = new Dictionary<string, object>();
        param1.Add("updateGunByMoney_" + (int)gunType +"_"+gunId, "升级枪 " + gs.m_gunName);
        TalkingDataGA.OnEvent("Gun", param1);
        pgs.setAttrButeLevel(gunAttribute,nCurLevel + 1);
        checkGunA(gunType,gunId,gunAttribute);
        //是否需要cd时间
        if(gam.getCdTime() > 0)
        {
            // With a cooldown, UpdateGun is not called here; only the start time is stored, and 1
            // tells the caller a cooldown began.
            pgs.setAttrButeTime(gunAttribute,Tools.currentTimeMillis());
            SaveDataThread();
            return 1;
        }
        else
        {
            pgs.UpdateGun(gunAttribute);
            SaveDataThread();
            return 2;
        }
    }

    /// <summary>
    /// Ad-reward upgrade. It skips cooldown and cost and applies at once: the level's own row, or
    /// past the cap (heavy guns' clip) the clip-style update, as the paid upgrade does.
    /// </summary>
    public int updateGunByVideo(enGunInfoType gunType,int gunId,EnumUpdateAttribute gunAttribute)
    {
        int nRes = checkIsMaxLevel(gunType,gunId,gunAttribute);
        if(nRes < 0) return nRes;
        Dictionary<int, GunStruct> guns = TSingleton<GunDataManage>.Instance.m_guns[(int)gunType-1];
        GunStruct gs = guns[gunId-1];
        PlayerGunStruct pgs = m_playerGuns[(int)gunType-1][gunId-1];
        int nCurLevel = pgs.getAttrButeLevel(gunAttribute);
        
        // The analytics event reuses the paid-upgrade key format, so ad and paid upgrades are
        // logged under the same name.
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("updateGunByMoney_" + (int)gunType +"_"+gunId, "升级枪 " + gs.m_gunName);
        TalkingDataGA.OnEvent("Gun", param);
        pgs.setAttrButeLevel(gunAttribute,nCurLevel + 1);
        // The branch depends only on nCurLevel, for every gun type and attribute.
        if (nCurLevel >= GunDataManage.GunMaxLevel) pgs.UpdateGunClip(gunAttribute); else pgs.UpdateGun(gunAttribute);
        SaveDataThread();
        return 2;
    }

    /// <summary>
    /// Restores a profile from a UserData backup and saves it. Returns false on null or on any
    /// parse failure; in that case fields already assigned stay changed and nothing is saved.
    /// </summary>
    public bool backUserData(UserData user)
    {
        if (user == null) return false;
        try
        {
            int guideState = 65535;
            setGuide((guideState) + "");

            setRMB(user.m_rmb);
            ulong iCoin = ulong.Parse(user.m_coin);
            // Round-trip check: a value that parses but is not in canonical form, such as "0012",
            // which prints as "12", sets the balance to 0.
            if (iCoin.ToString().Equals(user.m_coin))
            {
                Coin = iCoin;
            }
            else
            {
                Coin = 0;
            }
            ulong iMoney = ulong.Parse(user.m_money);
            if (iMoney.ToString().Equals(user.m_money))
            {
                Money = iMoney;
            }
            else
            {
                Money = 0;
            }
            Level = int.Parse(user.m_level);
            setTargetFind(user.m_targetfind);
            setBombNum(user.m_bombNum);
            setSlowTime(user.m_slowTime);
            setSpecilalBullet(user.m_specialBullet);
            MapRegion = int.Parse(user.m_region);
            MapPrimary = int.Parse(user.m_mainJob);
            MapBlackOps = int.Parse(user.m_snipJob);
            MapZhongjiChallenge = int.Parse(user.m_killJob);
            // The kill total is refreshed only when the restored level is below the table length,
            // reading the entry at level minus one.
            if (MapZhongjiChallenge < TSingleton<MapManage>.Instance.m_killJob.Length)
            {
                setKillTaskTotal(string.Empty + TSingleton<MapManage>.Instance.m_killJob[MapZhongjiChallenge - 1].getKillTaskShowNum());
            }
            int killTask = getKillTaskTotal();
            // Awards still in state 0 whose limit the total already meets are set to state 2.
            for (int i = 0; i < TSingleton<KillTaskAwardManage>.Instance.m_killAward.Length; i++)
            {
                int state = getKillAwardStateById(i);
                KillTaskAwardStruct kas = TSingleton<KillTaskAwardManage>.Instance.m_killAward[i];
                if (kas != null && state == 0 && kas.getLimitNum() <= killTask)
                {
                    setKillAwardStateById(i, 2);
                }
            }
            for (int i = 0; i < user.m_GunList.Count; i++)
            {
                UserData.UserGunInfo gunInfo = user.m_GunList[i];
                int gunType = int.Parse(gunInfo.m_gunType);
                int gunId = int.Parse(gunInfo.m_gunId);
                string gunLevels = gunInfo.m_gunLevel;
                // giveGun runs first so the table entry exists before it is indexed, and
                // BackDataInitGun runs before the levels are reapplied.
                giveGun((enGunInfoType)gunType, gunId);
                PlayerGunStruct pgs = m_playerGuns[gunType - 1][gunId - 1];
                pgs.BackDataInitGun();
                // Levels are comma-separated in EnumUpdateAttribute order, with position j passed
                // as attribute j; "3,1,0" sets the first three attributes to 3, 1 and 0.
                string[] gunLevel = gunLevels.Split(',');
                for (int j = 0; j < gunLevel.Length; j++)
                {
                    int level = int.Parse(gunLevel[j]);
                    pgs.UpdateGunAttrLevel((EnumUpdateAttribute)j, level);
                }
            }
            // Both backup flags are cleared before the save.
            setBackData("0");
            setShowAD("0");
            SaveDataThread();
            return true;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log("backdata" + e.ToString());
        }
        return false;
    }

    /// <summary>
    /// Same flow and return codes as updateGunByMoney, but charges Coin using getNeedCoin, with no
    /// over-cap clip branch and no analytics event.
    /// </summary>
    public int updateGunByCoin(enGunInfoType gunType,int gunId,EnumUpdateAttribute gunAttribute)
    {
        //1.钱够不够
        //2.是否到达cd时间
        //3.快速更新的CD
        int nRes = checkIsMaxLevel(gunType,gunId,gunAttribute);
        if(nRes < 0) return nRes;
        
        Dictionary<int, GunStruct> guns = TSingleton<GunDataManage>.Instance.m_guns[(int)gunType-1];
        GunStruct gs = guns[gunId-1];
        PlayerGunStruct pgs = m_playerGuns[(int)gunType-1][gunId-1];
        int nCurLevel = pgs.getAttrButeLevel(gunAttribute);
        
        //是否在cd中
        if(pgs.getAttrButeTime(gunAttribute) != 0)
        {
            return -4;
        }
        
        //钱够不够
        GunAttributeManage gam = gs.m_gunAttribute[(int)gunAttribute,nCurLevel];
        int moneyNum = gam.getNeedCoin();
        if(moneyNum <= 0)
        {
            return -5;
        }
        if(Coin < (ulong)moneyNum)
        {
            return -6;
        }
        Coin -= (ulong)moneyNum;
        pgs.setAttrButeLevel(gunAttribute,nCurLevel + 1);
        checkGunA(gunType,gunId,gunAttribute);
        //是否需要cd时间
        if(gam.getCdTime() > 0)
        {
            pgs.setAttrButeTime(gunAttribute,Tools.currentTimeMillis());
            SaveDataThread();
            return 1;
        }
        else
        {
            pgs.UpdateGun(gunAttribute);
            SaveDataThread();
            return 2;
        }
    }
}
