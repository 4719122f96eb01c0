/*
 * Holds one player's saved progress as a single lazily created instance: counters, items, guide
 * flags, daily tasks, kill-task awards, spending and device identity. Most numbers are kept in one
 * of two forms. Hot values are stored as value plus a fresh random offset under a lock, and every
 * getter subtracts the offset again. The rest are stored as strings passed through
 * DESC_.EncryptStaticData and read back through DESC_ or Tools decrypt helpers. Mutators that
 * grant or spend things usually end with SaveDataThread, so a change is written out right after it
 * is made.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;


public partial class JFPlayerData {
	
	#region 关卡总数
	
	/// <summary>
	/// Count of fight maps, stored as value plus offset. A write of 12 with offset -40 keeps -28,
	/// and the read gives -28 - (-40) = 12.
	/// </summary>
	public int FightMapNum {
		
		get {
			
			lock(m_fightMapNumObj){
				
				return m_fightMapNum - m_fightMapNumOffset;
				
			}
			
		}
		
		set {
			
			// Negative writes are dropped silently, so the stored pair keeps its previous value.
			if(value >= 0) {
				
				// Next(-1000, 1000) yields -1000 to 999, and a new offset is drawn on every write.
				// The offset is assigned before the lock is taken, while the sum is assigned
				// inside it.
				this.m_fightMapNumOffset = m_rand.Next(-1000, 1000);
				
				lock(m_fightMapNumObj){
					
					m_fightMapNum = this.m_fightMapNumOffset + value;
					
				}
				
			}
			
		}
		
	}
	
	#endregion

	
	#region 能量
	
	/// <summary>
	/// Plain long with no offset or lock; it is read and written as stored.
	/// </summary>
	public long EnergyTime {
		
		get {
			
			return m_energyTime;
			
		}
		
		set {
			
			m_energyTime = value;
			
		}
		
	}	
	
	
	/// <summary>
	/// Current energy, stored as value plus offset under its own lock, separate from the lock that
	/// guards Money and the level fields.
	/// </summary>
	public int EnergyNum {
		
		get {
			
			lock(m_energyNumObj){
				
				return m_energyNum - m_energyNumOffset;
				
			}
			
		}
		
		set {
			
			// Writes below 0 or above the current EnergyMaxNum are ignored. A cap must therefore
			// be raised before energy above the old cap can be stored. With a cap of 10, a write
			// of 11 leaves the value unchanged.
			if(value >= 0 && value <= EnergyMaxNum) {
				
				// The plain copy is recorded first, and the stored sum is built from it and the
				// new offset.
				this.m_energyNumFake = value;
						
				this.m_energyNumOffset = m_rand.Next(-1000, 1000);
				
				lock(m_energyNumObj){
					
					this.m_energyNum = this.m_energyNumFake + this.m_energyNumOffset;
					
				}				
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Energy cap, using the same offset scheme. The constructor sets it to 10, and addRMB can
	/// raise it to 11, 12 or 13.
	/// </summary>
	public int EnergyMaxNum {
		
		get {
			
			lock(m_energyMaxNumObj){
				
				return m_energyMaxNum - m_energyMaxNumOffset;
				
			}
			
		}
		
		set {
			
			if(value >= 0) {
				
				this.m_energyMaxNumFake = value;
				
				this.m_energyMaxNumOffset = m_rand.Next(-1000, 1000);
				
				lock(m_energyMaxNumObj){
					
					this.m_energyMaxNum = this.m_energyMaxNumFake + this.m_energyMaxNumOffset;
					
				}
				
			}
			
		}
		
	}
	
	#endregion
	
	#region 英雄解锁
	
	public int GunNum {
		
		get {
			
			return m_gunNum;
			
		}
		
		set {
			
			m_gunNum = value;
			
		}
		
	}
	
	#endregion
	
	#region 炸弹
	
	/// <summary>
	/// Item counts are kept as encrypted decimal strings, and the add and cast methods convert them
	/// to int and back. The same set/get/add/cast pattern repeats for the target find, slow time,
	/// special bullet and energy medic items below.
	/// </summary>
	public void setBombNum(string num)
	{
		m_bombNum = DESC_.EncryptStaticData(num);
	}
	
	public int getBombNum()
	{
		// How an empty or unreadable string decodes depends on Tools.getDecryptNumIntDefaultMin,
		// so callers should not assume a specific default.
		return Tools.getDecryptNumIntDefaultMin(m_bombNum);		
	}	      
	
	public void addBombNum(int num)
	{		
		// Zero or negative amounts are ignored, so an add can never lower the count.
		if(num <=0)
			return;
		
		int iNum = getBombNum() + num;
			
		setBombNum(iNum + "");
		
		// Each successful add persists right away.
		SaveDataThread();
	}
	public bool castBombNum(int num)
	{
		// Returns false without any change for a non-positive amount, or when the stock is too
		// small. With 2 bombs, cast(3) computes -1 and returns false.
		if(num <=0)
			return false;
		
		int iNum = getBombNum() - num;
		if(iNum<0)
			return false;
		
		// A "UseProps" analytics event is sent only after the stock check passes, just before the
		// new count is stored.
		Dictionary<string, object> use = new Dictionary<string, object> ();
			use.Add ("useBomb", "使用火炮");
			TalkingDataGA.OnEvent ("UseProps", use);
		
		setBombNum(iNum+"");
		SaveDataThread();
		return true;
	}
	
	#endregion
	
	#region 目标指引
	
	public void setTargetFind(string num)
	{
		m_targetFind = DESC_.EncryptStaticData(num);
	}
	
	public int getTargetFind()
	{
		return Tools.getDecryptNumIntDefaultMin(m_targetFind);
	}
	
	/// <summary>
	/// Same pattern as addBombNum: ignores non-positive amounts, adds, stores encrypted and saves.
	/// </summary>
	public void addTargetFind(int num)
	{
		if(num <=0)
			return;
		
		int iNum = getTargetFind() + num;
			
		setTargetFind(iNum + "");
		
		SaveDataThread();
	}
	
	/// <summary>
	/// Same checks as castBombNum; it logs the "useTargetFind" use event before storing and saving.
	/// </summary>
	public bool castTargetFind(int num)
	{
		if(num <=0)
			return false;
		
		int iNum = getTargetFind() - num;
		if(iNum<0)
			return false;
		
		Dictionary<string, object> use = new Dictionary<string, object> ();
			use.Add ("useTargetFind", "使用目标指引");
			TalkingDataGA.OnEvent ("UseProps", use);
		
		setTargetFind(iNum+"");
		
		SaveDataThread();
		return true;
	}
	
	#endregion
	
	#region 时间凝固
	
	public void setSlowTime(string num)
	{
		m_slowTime = DESC_.EncryptStaticData(num);
	}
	
	public int getSlowTime()
	{
		return Tools.getDecryptNumIntDefaultMin(m_slowTime);
	}
	
	/// <summary>
	/// Same add pattern as the bomb item, applied to the slow-time count.
	/// </summary>
	public void addSlowTime(int num)
	{
		if(num <=0)
			return;
		
		int iNum = getSlowTime() + num;
			
		setSlowTime(iNum + "");
		
		SaveDataThread();
	}
	
	/// <summary>
	/// Same checks as castBombNum, with the "useSlowTime" analytics key.
	/// </summary>
	public bool castSlowTime(int num)
	{
		if(num <=0)
			return false;
		
		int iNum = getSlowTime() - num;
		if(iNum<0)
			return false;
		
		Dictionary<string, object> use = new Dictionary<string, object> ();
			use.Add ("useSlowTime", "使用时间凝聚");
			TalkingDataGA.OnEvent ("UseProps", use);
		
		setSlowTime(iNum+"");
		
		SaveDataThread();
		return true;
	}
	
	#endregion
	
	#region 穿甲
	
	public void setSpecilalBullet(string num)
	{
		m_specialBullet = DESC_.EncryptStaticData(num);
	}
	
	public int getSpecilalBullet()
	{
		return Tools.getDecryptNumIntDefaultMin(m_specialBullet);
	}
	
	/// <summary>
	/// Same add pattern as the bomb item, applied to the special bullet count.
	/// </summary>
	public void addSpecilalBullet(int num)
	{
		if(num <=0)
			return;
		
		int iNum = getSpecilalBullet() + num;
			
		setSpecilalBullet(iNum + "");
		
		SaveDataThread();
	}
	
	/// <summary>
	/// Same checks as castBombNum, with the "useSpecilalBullet" analytics key.
	/// </summary>
	public bool castSpecilalBullet(int num)
	{
		if(num <=0)
			return false;
		
		int iNum = getSpecilalBullet() - num;
		if(iNum<0)
			return false;
		
		Dictionary<string, object> use = new Dictionary<string, object> ();
			use.Add ("useSpecilalBullet", "使用穿甲子弹");
			TalkingDataGA.OnEvent ("UseProps", use);
		
		setSpecilalBullet(iNum+"");
		
		SaveDataThread();
		return true;
	}
	
	#endregion
	
	#region 医疗箱使用
	
	public void setEnergyMedic(string num)
	{
		m_energyMedic = DESC_.EncryptStaticData(num);
	}
	
	public int getEnergyMedic()
	{
		return Tools.getDecryptNumIntDefaultMin(m_energyMedic);
	}
	
	public void addEnergyMedic(int num)
	{
		if(num <=0)
			return;
		
		int iNum = getEnergyMedic() + num;
			
		setEnergyMedic(iNum + "");
		
		SaveDataThread();
	}
	
	/// <summary>
	/// Same checks as the other cast methods, but sends no analytics event.
	/// </summary>
	public bool castEnergyMedic(int num)
	{
		if(num <=0)
			return false;
		
		int iNum = getEnergyMedic() - num;

		if(iNum<0)
			return false;
		
		setEnergyMedic(iNum+"");
		
		SaveDataThread();
		return true;
	}
	#endregion
	
	#region 玩家成就
	
	/// <summary>
	/// Valid ids are 0 to 50, matching the 51 slots of m_playerAchievement. Other ids are ignored.
	/// </summary>
	public void setAchievementType(int id, string type)
	{
		if(id < 0 || id > 50)
			return;

		m_playerAchievement[id] = DESC_.EncryptStaticData(type);
	}
	
	public int getAchievementType(int id)
	{
		// Out-of-range ids return -1 rather than throwing.
		if(id < 0 || id > 50)
			return -1;
		
		return Tools.getDecryptNumIntDefaultMin(m_playerAchievement[id]);	
	}
	
	/// <summary>
	/// Progress toward an achievement. Its configured type minus 1 selects a player-total counter,
	/// and the result is capped at the goal. With a goal of 100 and a total of 130 it returns 100.
	/// A type outside 1 to 39 makes getPlayerTotal return -1.
	/// </summary>
	public int getAchievementValue(int id)
	{
		if(id < 0 || id > 50)
			return -1;
		
		int types = TSingleton<AchievementManage>.Instance.m_achievement[id].type-1;
		int max = getAchievementMaxValue(id);
		
		int total = this.getPlayerTotal(types);
		
		return ((total >= max)?max:total);
	}
	
	public int getAchievementMaxValue(int id)
	{
		if(id < 0 || id > 50)
			return -1;
		
		// The goal comes from the AchievementManage table, not from stored player data.
		return TSingleton<AchievementManage>.Instance.m_achievement[id].getValue();	
	}
	#endregion
	
	#region 玩家统计
	
	/// <summary>
	/// Valid ids are 0 to 38, matching the 39 slots of m_playerTotal.
	/// </summary>
	public void setPlayerTotal(int id, string type)
	{
		if(id < 0 || id > 38)
			return;

		m_playerTotal[id] = DESC_.EncryptStaticData(type);
	}
	
	public int getPlayerTotal(int id)
	{
		if(id < 0 || id > 38)
			return -1;
		
		return Tools.getDecryptNumIntDefaultMin(m_playerTotal[id]);	
	}
	
	/// <summary>
	/// Adds to a counter without calling SaveDataThread. Non-positive amounts and bad ids are
	/// ignored.
	/// </summary>
	public void addPlayerTotal(int id, int num)
	{
		if(id < 0 || id > 38 || num <= 0)
			return;
		
		int value = getPlayerTotal(id);
		
		value += num;
		
		setPlayerTotal(id, ((value)+string.Empty));
	}
	
	#endregion
	
	#region 小步引导
	
	#region GS
	
	/// <summary>
	/// The small-guide steps are a bit mask stored as an encrypted decimal string. Step id n maps
	/// to bit n-1.
	/// </summary>
	public void setSmallGuide(string smallGuide)
	{
		m_smallGuide = DESC_.EncryptStaticData(smallGuide);
	}
	
	public int getSmallGuide()
	{
		return Tools.getDecryptNumIntDefaultMin(m_smallGuide);
	}
	
	public void castSmallGuideByIndex(int id)
	{
		int iGuideMin = getSmallGuide();
		
		// Clears bit id-1. For id 2 on a mask of 7 (binary 111), the result is 5 (binary 101).
		iGuideMin  &= ~(1 << (id - 1));
		
		setSmallGuide((iGuideMin)+"");
	}
	
	/// <summary>
	/// Returns 1 when step id is marked, otherwise 0.
	/// </summary>
	public int getSmallGuideByIndex(int id)
	{
		int iGuideMin = getSmallGuide();
		return (iGuideMin >> (id - 1)) & 0x01;
	}
	
	/// <summary>
	/// Sets bit id-1 without saving. For id 3 on a mask of 0, the result is 4.
	/// </summary>
	public void setSmallGuideByIndex(int id)
	{
		int iGuideMin = getSmallGuide();
		
		iGuideMin  |= (1 << (id - 1));
		
		setSmallGuide((iGuideMin)+"");
	}
	
	// 获取没有完成的小步引导ID，如果小步引导全部完成，则返回-1
	public int getSmallGuideId()
	{
		int iGuide = getSmallGuide();
		// Only the low 30 bits are scanned. With a mask of 7 the first clear bit is bit 3, so the
		// result is 4. With all 30 bits set the result is -1.
		for(int i=0;i<30;i++)
		{
			int iRet = (iGuide >> i) & 0x01;
			if(iRet == 0)
				return i+1;
		}
		return -1;
	}
	
	#endregion
	#region Guide
		
	/// <summary>
	/// Plain int with no offset or encryption.
	/// </summary>
	public int BoolGuide {
		
		get {
			
			return m_boolGuide;
			
		}
		
		set {
			
			m_boolGuide = value;
			
		}
		
	}
	
	/// <summary>
	/// The main guide steps use the same bit-mask form as the small guide.
	/// </summary>
	public void setGuide(string guide)
	{
		m_guide = DESC_.EncryptStaticData( guide);
	}
	
	public int getGuide()
	{
		return Tools.getDecryptNumIntDefaultMin(m_guide);
	}
	
	public int getGuideByIndex(int id)
	{
		int iGuideMin = getGuide();
		return (iGuideMin >> (id - 1)) & 0x01;
	}
	
	/// <summary>
	/// Marks main step id and resets every small-guide bit to 0, so sub-steps start over, then
	/// saves.
	/// </summary>
	public void setGuideByIndex(int id)
	{
		int iGuideMin = getGuide();
		
		iGuideMin  |= (1 << (id - 1));
		
		setGuide((iGuideMin)+"");
		
		setSmallGuide("0");
		
		SaveDataThread();
	}
	
	/// <summary>
	/// Clears main step id, also resets the small-guide mask and saves.
	/// </summary>
	public void castGuidByIndex(int id)
	{
		int iGuideMin = getGuide();
		
		iGuideMin  &= ~(1 << (id - 1));
		
		setGuide((iGuideMin)+"");
		
		setSmallGuide("0");
		
		SaveDataThread();
	}
	/// <summary>
	/// First main step not yet marked, scanning bits 0 to 29. It returns -1 when all 30 are set.
	/// </summary>
	public int getGuideId()
	{
		int iGuide = getGuide();
		for(int i=0;i<30;i++)
		{
			int iRet = (iGuide >> i) & 0x01;
			if(iRet == 0)
				return i+1;
		}
		return -1;
	}
	#endregion
	#endregion
	#region 封包
	/// <summary>
	/// Encrypted flag stored and read back as an int.
	/// </summary>
	public void setForbid(string forbid)
	{
		m_Forbid = DESC_.EncryptStaticData(forbid);
	}
	
	public int getForbid()
	{			
		 return Tools.getDecryptNumIntDefaultMin(m_Forbid);
	}
	
	public string URL
	{
		get
		{
			return m_Url;
		}
		
		set 
		{
			m_Url = value;
		}
	}

	/// <summary>
	/// These setters are private, so only other parts of this class can change these values.
	/// </summary>
	private void setBackData(string backdata)
	{
		m_BackData = DESC_.EncryptStaticData(backdata);
	}
	
	private int getBackData()
	{			
		 return Tools.getDecryptNumIntDefaultMin(m_BackData);
	}
		
	private void setShowAD(string bShowAD)
	{
		m_bShowAD = DESC_.EncryptStaticData(bShowAD);
	}
	
	public int getShowAD()
	{			
		 return Tools.getDecryptNumIntDefaultMin(m_bShowAD);
	}
	
	/// <summary>
	/// Stored as given, without encryption.
	/// </summary>
	private void setShowADURL(string strADURL)
	{
		m_ShowADURL = strADURL;
	}
	
	public string getShowADURL()
	{			
		 return m_ShowADURL;
	}

	#endregion
	
	#region 游戏推广分享
	/// <summary>
	/// The invite fields are read back as decrypted strings, not ints.
	/// </summary>
	private void setInviteCode(string invitecode)
	{
		m_Invitecode = DESC_.EncryptStaticData(invitecode);
	}
	
	public string getInviteCode()
	{			
		 return DESC_.DecryptStaticData(m_Invitecode);
	}
	
	private void setInvitelevel(string invitelevel)
	{
		m_Invitelevel = DESC_.EncryptStaticData(invitelevel);
	}
	
	private string getInvitelevel()
	{			
		 return DESC_.DecryptStaticData(m_Invitelevel);
	}
	
	private void setInvitenum(string invitenum)
	{
		m_Invitenum = DESC_.EncryptStaticData(invitenum);
	}
	
	public string getInvitenum()
	{			
		 return DESC_.DecryptStaticData(m_Invitenum);
	}
	
	private void setBeinvited(string beinvited)
	{
		m_Beinvited = DESC_.EncryptStaticData(beinvited);
	}
	
	private string getBeinvited()
	{			
		 return DESC_.DecryptStaticData(m_Beinvited);
	}
	
	/// <summary>
	/// Plain string with no encryption, unlike the numeric user id below.
	/// </summary>
	public string UID
	{
		get
		{
			return m_UID;
		}
		
		set 
		{
			m_UID = value;
		}
	}
	
	public void setUserID(string userid)
	{
		m_UserID = DESC_.EncryptStaticData(userid);
	}
	
	public int getUserID()
	{			
		 return Tools.getDecryptNumIntDefaultMin(m_UserID);
	}
	
	public void setUserDataUpdate(string userUpdate)
	{
		m_UserDataUpdate = DESC_.EncryptStaticData(userUpdate);
	}
	
	public int getUserDataUpdate()
	{			
		 return Tools.getDecryptNumIntDefaultMin(m_UserDataUpdate);
	}
	#endregion
	
	#region 累计消费
	/// <summary>
	/// An unparsable or negative amount is stored as "0". For example, "abc" or "-5" both become
	/// "0".
	/// </summary>
	public void setRMB(string RMB)
	{
		try {
		
			int rmb = int.Parse(RMB);
			
			if(rmb < 0)
				RMB = "0";
		}
		catch(Exception ex) {
			RMB = "0";
		}

		m_RMB = DESC_.EncryptStaticData(RMB);
	}
	
	public int getRMB()
	{			
		 // A negative decoded value is reported as 0.
		 int ret = Tools.getDecryptNumIntDefaultMin(m_RMB);
		
		if(ret < 0)
			ret = 0;
		
		return ret;
	}
	
	/// <summary>
	/// Adds to total spending and may raise the energy cap. Totals 2 to 4 raise a cap of 10 or less
	/// to 11, totals 5 to 9 raise a cap of 11 or less to 12, and totals of 10 or more raise a cap
	/// of 12 or less to 13. Going from 1 to 6 with a cap of 10 lands directly on 12. A higher cap
	/// is never lowered.
	/// </summary>
	public void addRMB(int num, bool bCard = false)
	{	
		if(num <= 0)
			return;
		
		int iTotal = num + this.getRMB();
		
		this.setRMB(iTotal+string.Empty);

		if(iTotal >= 2 && iTotal < 5 && this.EnergyMaxNum <= 10) {
			
			this.EnergyMaxNum = 11;
			
		}
		else if(iTotal >= 5 && iTotal < 10 && this.EnergyMaxNum <= 11) {
			
			this.EnergyMaxNum = 12;
			
		}
		else if(iTotal >= 10 && this.EnergyMaxNum <= 12) {
			
			this.EnergyMaxNum = 13;
			
		}
		
		this.SaveDataThread();
	}
	#endregion
	
	#region 枪记录
	/// <summary>
	/// The gun lock record is a string of digits, where character id-1 describes gun id 1 to 9.
	/// </summary>
	public void setLock(string info)
	{
		m_lockInfo = DESC_.EncryptStaticData(info);
	}
	
	public string getLock()
	{			
		 return DESC_.DecryptStaticData(m_lockInfo);
	}
	
	public int getLockInfo(int id)
	{
		// Ids outside 1 to 9, or a record that decrypts to null, return 0.
		if(id < 1 || id > 9)
			return 0;
		
		string sSave = this.getLock();
		
		if(sSave == null)
			return 0;
		
		char[] chArray = sSave.ToCharArray();
		
		// int.Parse throws if that position is not a digit or lies past the string's end.
		int ret = int.Parse(chArray[id-1].ToString());
		
		return ret;
	}
	
	/// <summary>
	/// Sets character id-1 to '1', then stores and saves. The record must already be at least id
	/// characters long.
	/// </summary>
	public void setLockInfo(int id)
	{
		if(id < 1 || id > 9)
			return;
		
		string sSave = this.getLock();
		
		char[] chArray = sSave.ToCharArray();
				
		chArray[id-1] = '1';
		
		string sNewSave = new string(chArray);
		
		this.setLock(sNewSave);
		
		this.SaveDataThread();
	}
	
	/// <summary>
	/// Returns the id of the first gun marked '0', skipping the third position (id 3). For "1101"
	/// it returns 4. When no eligible position is '0' it returns 1.
	/// </summary>
	public int getNotBuyId()
	{
		string sSave = this.getLock();
		
		char[] chArray = sSave.ToCharArray();
		
		for(int i=0; i<chArray.Length; ++i) {
			
			int num = int.Parse(chArray[i]+string.Empty);
			
			if(num == 0 && i != 2) {
				
				return (i+1);
				
			}	
			
		}
		
		return 1;
	}
	
	#endregion
	
	#region 体力上涨时间节点
	public void setEnergyNumAddTime(int time)
	{
		m_eneryNumAddTime = DESC_.EncryptStaticData(time+ "");
	}
	
	/// <summary>
	/// Decodes with the DefaultMax helper, unlike most getters here, which use DefaultMin.
	/// </summary>
	public int getEnergyNumAddTime()
	{
		return Tools.getDecryptNumIntDefaultMax(m_eneryNumAddTime);
	}
	#endregion
	
	
	/// <summary>
	/// Reads device id, phone number and app signature through the Android activity. If any of
	/// these calls throws, the error is logged and a fixed device string is used instead.
	/// </summary>
	public void getMac()
	{
		try {	
			
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			
			m_userMac = jo.Call<string>("getDeviceId");
			
			m_userMac = m_userMac.Replace("-",string.Empty);
			
			m_userPhoneNum = jo.Call<string>("getPhoneNum");
			
			m_appNum = getSignatureValue();
			
		}
		catch(Exception ex) {
			
			Debug.Log(ex.ToString());
			
			m_userMac = "AB1284CDEF";
		}
		
		// After the try block, the Unity device identifier with dashes removed always becomes
		// m_newUserDevice and the analytics account. The same string is the key for the
		// pay-purchase file.
		string uniqueIdentifier=SystemInfo.deviceUniqueIdentifier;
		
		uniqueIdentifier = uniqueIdentifier.Replace("-",string.Empty);

		
		m_newUserDevice = uniqueIdentifier;
		
		account = TDGAAccount.SetAccount(m_newUserDevice);
	}
	
	
	#region 单例与数据
	
	private static JFPlayerData m_instance;
	
	/// <summary>
	/// The first access creates the instance, and later accesses return the same object.
	/// </summary>
	public static JFPlayerData Instance {
		
		get {
			
			if(m_instance == null) {
				
				m_instance = new JFPlayerData();
				
			}
			
			return m_instance;
			
		}
		
	}
	
	/// <summary>
	/// Field initializers run before this body, so m_rand and the lock objects already exist when
	/// the offset setters below use them.
	/// </summary>
	public JFPlayerData()
	{
		for(int i = 0; i < m_playerGuns.Length; i++) {
			m_playerGuns[i] = new Dictionary<int, PlayerGunStruct>();
		}
		// Setting the cap first matters only for EnergyNum writes, which are checked against it.
		// The other starting values are 1 through the offset setters.
		EnergyMaxNum = 10;
		Level = 1;
		MapRegion = 1;
		MapPrimary = 1;
		MapBlackOps = 1;
		MapDailyChallenge = 1;
		MapZhongjiChallenge = 1;
	}
	
	/// <summary>
	/// Source of every offset drawn in this class.
	/// </summary>
	private System.Random m_rand = new System.Random();
	/// <summary>
	/// Single lock shared by Money, Coin and every property routed through
	/// getOffsetValue/setOffsetValue.
	/// </summary>
	private object m_valueObj = new object();
	
	private ulong m_money;
	private long m_moneyOffset;
	private ulong m_coin;
	private long m_coinOffset;
	private int m_level;
	private int m_levelOffset;
	private int m_experience;
	private int m_experienceOffset;
	private int m_mapRegion;
	private int m_mapRegionOffset;
	private int m_mapPrimary;
	private int m_mapPrimaryOffset;
	private int m_mapBlackOps;
	private int m_mapBlackOpsOffset;
	private int m_mapDaily;
	private int m_mapDailyOffset;
	private int m_mapZhongji;
	private int m_mapZhongjiOffset;
	
	private int m_fightMapNum;
	private int m_fightMapNumOffset;
	private object m_fightMapNumObj = new object();
	private long m_energyTime;
	private int m_energyNum;
	/// <summary>
	/// Plain copy of the last accepted energy value, used to build the stored sum.
	/// </summary>
	private int m_energyNumFake;
	private int m_energyNumOffset;
	private object m_energyNumObj = new object();
	private int m_energyMaxNum;
	private int m_energyMaxNumFake;
	private int m_energyMaxNumOffset;
	private object m_energyMaxNumObj = new object();
	private int m_gunNum;
	private int m_boolGuide;
	
	/// <summary>
	/// The string fields below hold encrypted text, except m_Url, m_ShowADURL and m_UID, which are
	/// stored as given.
	/// </summary>
	private string m_bombNum;
	private string m_targetFind;
	private string m_slowTime;
	private string m_specialBullet;
	private string m_energyMedic;
	private string m_smallGuide;
	private string m_guide;
	private string m_Forbid;
	private string m_Url;
	private string m_BackData;
	private string m_bShowAD;
	private string m_ShowADURL;
	private string m_Invitecode;
	private string m_Invitelevel;
	private string m_Invitenum;
	private string m_Beinvited;
	private string m_UID;
	private string m_UserID;
	private string m_UserDataUpdate;
	private string m_RMB;
	private string m_lockInfo;
	private string m_eneryNumAddTime;
	/// <summary>
	/// 51 slots for achievement ids 0 to 50, 39 for counters 0 to 38, and 5 bounty regions 1 to 5.
	/// </summary>
	private string[] m_playerAchievement = new string[51];
	private string[] m_playerTotal = new string[39];
	private string[] m_MoneyMap = new string[5];
	
	private string m_sevenDay;
	private string m_sevenDayState;
	/// <summary>
	/// Four daily task types, 1 to 4. Each keeps a progress count and a claim count.
	/// </summary>
	private string[] m_everyDayTask = new string[4];
	private string[] m_everyDayGet = new string[4];
	private string m_todayHead;
	private string m_todaySnip;
	private string m_todayKill;
	private string m_worsip;
	private string m_dailyGunId;
	private string m_dailyGunType;
	private string m_dailyRandNum;
	private string m_dailyRandTime;
	private string m_enterDailyNum;
	private string m_killTaskTotal;
	private string m_killAwardState;
	private string m_lastLevelNum;
	private string m_levelFinish;
	
	// 每日试枪的枪：行为轮换序号(1~3)，列为枪类型-1，值为枪id
	private int[,] randGunID = new int[3, 3] { {2, 1, 1}, {3, 2, 2}, {4, 3, 3} };
	// 体力恢复间隔(秒)
	private int energyTimeAdd = 300;
	/// <summary>
	/// Formats two numbers as two-digit pairs; 5 and 7 give "05:07".
	/// </summary>
	private string m_timeFormat = "{0:00}:{1:00}";
	
	public long StartTime;
	public long EndTime;
	public int LiBaoOpen;
	
	/// <summary>
	/// One gun dictionary per category, three in all, filled in the constructor.
	/// </summary>
	private Dictionary<int, PlayerGunStruct>[] m_playerGuns = new Dictionary<int, PlayerGunStruct>[3];
	private PlayerGunStruct[] m_playerEquipGun = new PlayerGunStruct[3];
	
	private MapType m_mapType;
	private int m_mapReg;
	private int m_mapLevel;
	
	public bool m_loadDataSuc = true;
	private object m_lockThread = new object();
	private System.Threading.Thread m_thread;
	private int m_saveCount;
	
	private string m_userMac;
	private string m_userPhoneNum;
	public string m_appNum;
	private string m_newUserDevice;
	private TDGAAccount account;
	
	public GameScene m_playerInScene;
	public int m_gameOverType;
	public bool m_isLevelUp;
	public bool m_updateGun;
	public int m_updateGunType;
	public int m_updateGunId;
	public bool m_isTestAdd;
	public int PhoneType;
	public bool m_alertSevenDay;
	public int m_lastDailyGunTypeForShow = 1;
	public int m_lastDailyGunIdForShow = 1;
	public bool HasNotEnough_Gun;
	public bool HasNotEnough_Gun_SnipMap;
	public bool HasNotEnoughSliver;
	
	public int m_liBaoId;
	public bool m_showLibao;
	public bool m_showDailyBuy;
	public bool m_showNewMap;
	public bool m_showNewTask;
	public bool m_showUseGoodsAlert;
	private int m_showAlertPlayNum;
	private bool m_isBuyLiBao;
	public int m_isBuyPropId;
	public bool m_isBuyPropSuccess;
	
	public string VIPCard = "0";
	public string VIPDay = "0";
	public string m_orderId;
	public int buyingID;
	private bool m_RMBBuying;
	public PayCallBack m_payCallBack;
	public RMBCallBack m_rmbCallBack;
	private int _nPayID = -1;
	private int _tmpPayID = -1;
	private string _strPayID;
	private string _strCardType;
	private string _strCardCode;
	private string _strCardPwd;
	private string _strXiaoMiOreder;
	private string _strReceipt;
	private int nChminiCardFNum;
	private bool bGettingStatus;
	private string lostGoodsId;
	private bool m_isFirstEnterGame = true;
	
	private RankingTotalList m_RankingList;
	public UserDataGet m_UserDataGet = new UserDataGet();
	private int _nInviteAwardLevel = -1;
	private ShareItem shareItem;
	public Dictionary<string, NoticeItemInfo> NoticeItems = new Dictionary<string, NoticeItemInfo>();
	private bool bNoticeFirst;
	private string tmpNoticeKey;
	private string tmpNoticeGetKey;
	private int m_NoticeLeftID;
	public bool FouceLogin;
	public bool FouceServiceTime;
	
	#endregion
	
	#region 核心数值
	
	// Money and Coin are held as value plus a random offset, like FightMapNum. The ulong sum wraps
	// and unwraps the same way.
	public ulong Money {
		
		get {
			
			lock(m_valueObj){
				
				// Unchecked arithmetic lets the cast offset wrap. For a value of 50 with offset
				// -200, the stored sum wraps to 2^64 - 150, and subtracting the same wrapped
				// offset returns 50.
				return unchecked(m_money - (ulong)m_moneyOffset);
				
			}
			
		}
		
		set {
			
			lock(m_valueObj){
				
				// Unlike the int setters, the offset is drawn inside the lock, and no value is
				// rejected.
				m_moneyOffset = m_rand.Next(-1000, 1000);
				
				m_money = unchecked(value + (ulong)m_moneyOffset);
				
			}
			
		}
		
	}
	
	public ulong Coin {
		
		get {
			
			lock(m_valueObj){
				
				return unchecked(m_coin - (ulong)m_coinOffset);
				
			}
			
		}
		
		set {
			
			lock(m_valueObj){
				
				m_coinOffset = m_rand.Next(-1000, 1000);
				
				m_coin = unchecked(value + (ulong)m_coinOffset);
				
			}
			
		}
		
	}
	
	// Negative values are ignored, as in FightMapNum.
	private int getOffsetValue(ref int sum, ref int offset)
	{
		// The ref parameters let one helper read any of the paired sum and offset fields, all
		// under m_valueObj.
		lock(m_valueObj){
			return sum - offset;
		}
	}
	
	private void setOffsetValue(ref int sum, ref int offset, int value)
	{
		if(value < 0)
			return;
		
		lock(m_valueObj){
			// Offset and sum are replaced together inside the lock, so a reader never sees a new
			// offset with an old sum.
			offset = m_rand.Next(-1000, 1000);
			sum = offset + value;
		}
	}
	
	public int Level {
		get { return getOffsetValue(ref m_level, ref m_levelOffset); }
		set { setOffsetValue(ref m_level, ref m_levelOffset, value); }
	}
	
	public int Experience {
		get { return getOffsetValue(ref m_experience, ref m_experienceOffset); }
		set { setOffsetValue(ref m_experience, ref m_experienceOffset, value); }
	}
	
	public int MapRegion {
		get { return getOffsetValue(ref m_mapRegion, ref m_mapRegionOffset); }
		set { setOffsetValue(ref m_mapRegion, ref m_mapRegionOffset, value); }
	}
	
	public int MapPrimary {
		get { return getOffsetValue(ref m_mapPrimary, ref m_mapPrimaryOffset); }
		set { setOffsetValue(ref m_mapPrimary, ref m_mapPrimaryOffset, value); }
	}
	
	public int MapBlackOps {
		get { return getOffsetValue(ref m_mapBlackOps, ref m_mapBlackOpsOffset); }
		set { setOffsetValue(ref m_mapBlackOps, ref m_mapBlackOpsOffset, value); }
	}
	
	public int MapDailyChallenge {
		get { return getOffsetValue(ref m_mapDaily, ref m_mapDailyOffset); }
		set { setOffsetValue(ref m_mapDaily, ref m_mapDailyOffset, value); }
	}
	
	public int MapZhongjiChallenge {
		get { return getOffsetValue(ref m_mapZhongji, ref m_mapZhongjiOffset); }
		set { setOffsetValue(ref m_mapZhongji, ref m_mapZhongjiOffset, value); }
	}
	
	public string NewUserDevice {
		get { return m_newUserDevice; }
		set { m_newUserDevice = value; }
	}
	
	/// <summary>
	/// The level bar holds 100 points. Each full bar raises the level and pays the reward the
	/// level-up screen shows for it.
	/// </summary>
	public void addExperience(int e)
	{
		if(e <= 0)
			return;
		
		// The excess carries over, and the loop handles several level-ups from one gain. At level
		// 3 with 80 points, gaining 150 gives 230. The player reaches level 4 (5 target finds),
		// then level 5 (2 slow times), and ends with 30 points.
		int exp = Experience + e;
		int level = Level;
		
		while(exp >= 100) {
			
			exp -= 100;
			level ++;
			// Level is written on each pass, so a reward method that saves mid-loop stores the
			// level already reached.
			Level = level;
			m_isLevelUp = true;
			
			// Levels 4 to 7 grant items. Levels up to 3 grant 5 coins, and level 8 and above grant
			// 3.
			if(level == 4)
				addTargetFind(5);
			else if(level == 5)
				addSlowTime(2);
			else if(level == 6)
				addSpecilalBullet(2);
			else if(level == 7)
				addBombNum(1);
			else
				addCoin((level <= 3) ? 5 : 3);
		}
		
		Experience = exp;
		SaveDataThread();
	}
	
	#endregion
	
	#region 物品发放
	
	/// <summary>
	/// Goods ids: 1 bomb, 2 AP bullet, 3 slow time, 4 target find, 6 coin, 7 money, 8 energy medic,
	/// 9 gift pack (num is its id), 10 gun (extra is "type,id").
	/// </summary>
	public void getGoods(int id, int num, string extra)
	{
		// Non-positive amounts and ids not listed, such as 5, do nothing.
		if(num <= 0)
			return;
		
		switch(id) {
		case 1:
		case 2:
		case 3:
		case 4:
			addBuyGoods(id, num);
			break;
		case 6:
			addCoin(num);
			break;
		case 7:
			addMoney(num);
			break;
		case 8:
			addEnergyMedic(num);
			break;
		case 9:
			LiBaoData[] libao = TSingleton<LiBaoDataManage>.Instance.m_liBaoData;
			// num is at least 1 here, so num-1 is a valid index whenever num does not exceed the
			// table length.
			if(num <= libao.Length && libao[num-1] != null)
				getLiBao(num);
			break;
		case 10:
			if(string.IsNullOrEmpty(extra))
				return;
			string[] gun = extra.Split(',');
			if(gun.Length < 2)
				return;
			// int.Parse throws to the caller if either part of extra is not a number.
			giveGun((enGunInfoType)int.Parse(gun[0]), int.Parse(gun[1]));
			SaveDataThread();
			break;
		}
	}
	
	#endregion
	
	#region 七天登录
	
	public void setSevenDay(string s)
	{
		m_sevenDay = DESC_.EncryptStaticData(s);
	}
	
	public int getSevenDay()
	{
		return Tools.getDecryptNumIntDefaultMin(m_sevenDay);
	}
	
	public void setSevenDayState(string s)
	{
		m_sevenDayState = DESC_.EncryptStaticData(s);
	}
	
	public string getSevenDayState()
	{
		return DESC_.DecryptStaticData(m_sevenDayState);
	}
	
	// Day 1 to 7 reads one digit of the state, '1' meaning claimed. Other days count as claimed.
	public int getSevenDayStateById(int d)
	{
		string state = getSevenDayState();
		
		// A null state or a day past the string's length counts as claimed, so the day cannot be
		// claimed again.
		if(state == null || d < 1 || d > state.Length)
			return 1;
		
		return (state[d-1] == '1') ? 1 : 0;
	}
	
	public void setSevenDayStateById(int day)
	{
		// A missing state becomes "0000000", and a short one is padded. "101" becomes "1010000",
		// and claiming day 4 gives "1011000".
		char[] state = (getSevenDayState() ?? "0000000").PadRight(7, '0').ToCharArray();
		
		if(day < 1 || day > state.Length)
			return;
		
		state[day-1] = '1';
		setSevenDayState(new string(state));
		SaveDataThread();
	}
	
	#endregion
	
	#region 每日任务
	
	public void setEveryDay(string task, string get, int type)
	{
		// Type must be 1 to 4, and both counters are overwritten together.
		if(type < 1 || type > m_everyDayTask.Length)
			return;
		
		m_everyDayTask[type-1] = DESC_.EncryptStaticData(task);
		m_everyDayGet[type-1] = DESC_.EncryptStaticData(get);
	}
	
	public int getEveryDayTaskNum(int t)
	{
		if(t < 1 || t > m_everyDayTask.Length)
			return 0;
		
		return Tools.getDecryptNumIntDefaultMin(m_everyDayTask[t-1]);
	}
	
	public int getEveryDayGetNum(int t)
	{
		if(t < 1 || t > m_everyDayGet.Length)
			return 0;
		
		return Tools.getDecryptNumIntDefaultMin(m_everyDayGet[t-1]);
	}
	
	// The tier shown is the one after the claims already made.
	public EveryDayTask getEveryDayTask(int t)
	{
		return TSingleton<EveryDayManage>.Instance.getEveryDayTask(t, getEveryDayGetNum(t));
	}
	
	public int getEveryDayMoney(EveryDayTask t)
	{
		return (t == null) ? 0 : t.getTaskAward();
	}
	
	public bool bEveryDayGetFinished(int t)
	{
		// Finished once the claim count reaches the manager's m_TaskMax.
		return getEveryDayGetNum(t) >= TSingleton<EveryDayManage>.Instance.m_TaskMax;
	}
	
	public bool bEveryDayTaskFinished(int t)
	{
		EveryDayTask task = getEveryDayTask(t);
		
		// False when no tier exists for the current claim count.
		return task != null && getEveryDayTaskNum(t) >= task.getTaskNum();
	}
	
	/// <summary>
	/// Claims the current tier. Returns the money paid, or 0 when the tier is not reached or
	/// every tier is already claimed.
	/// </summary>
	public int castEveryDay(int t)
	{
		EveryDayTask task = getEveryDayTask(t);
		
		if(task == null || bEveryDayGetFinished(t) || !bEveryDayTaskFinished(t))
			return 0;
		
		// The reward is read before the claim count changes, because the count selects the tier.
		int money = getEveryDayMoney(task);
		
		// Progress is kept and only the claim count goes up by one.
		setEveryDay(getEveryDayTaskNum(t) + string.Empty, (getEveryDayGetNum(t) + 1) + string.Empty, t);
		addMoney(money);
		SaveDataThread();
		return money;
	}
	
	#endregion
	
	#region 今日战绩
	
	public void setTodayHead(string s)
	{
		m_todayHead = DESC_.EncryptStaticData(s);
	}
	
	public int getTodayHead()
	{
		return Tools.getDecryptNumIntDefaultMin(m_todayHead);
	}
	
	public void setTodaySnip(string s)
	{
		m_todaySnip = DESC_.EncryptStaticData(s);
	}
	
	public int getTodaySnip()
	{
		return Tools.getDecryptNumIntDefaultMin(m_todaySnip);
	}
	
	public void setTodayKill(string s)
	{
		m_todayKill = DESC_.EncryptStaticData(s);
	}
	
	public int getTodayKill()
	{
		return Tools.getDecryptNumIntDefaultMin(m_todayKill);
	}
	
	// 一局结束：本局狙杀、爆头、杀戮人数计入今日战绩并上传排行榜
	public void addTodayData(int snip, int head, int kill)
	{
		// Each counter is decoded, added to and re-encrypted in turn. The ranking upload comes
		// last, after all three are stored.
		setTodaySnip((getTodaySnip() + snip).ToString());
		setTodayHead((getTodayHead() + head).ToString());
		setTodayKill((getTodayKill() + kill).ToString());
		UpdateTodayData();
	}
	
	#endregion
	
	#region 膜拜
	
	public void setWorsip(string s)
	{
		m_worsip = DESC_.EncryptStaticData(s);
	}
	
	public string getWorsip()
	{
		return DESC_.DecryptStaticData(m_worsip);
	}
	
	// One digit per board type 1 to 3; '1' means today's worsip is still open.
	public bool getWorsipEnable(int t)
	{
		string worsip = getWorsip();
		
		// A null string, a type outside 1 to 3 or a type past the string's end gives false.
		return worsip != null && t >= 1 && t <= worsip.Length && worsip[t-1] == '1';
	}
	
	/// <summary>
	/// Returns the money paid, or 0 when this board was already worsipped today.
	/// </summary>
	public int castWorsip(int t)
	{
		if(!getWorsipEnable(t))
			return 0;
		
		// The digit is cleared before paying, so a second call the same day returns 0. This method
		// does not save.
		char[] worsip = getWorsip().ToCharArray();
		worsip[t-1] = '0';
		setWorsip(new string(worsip));
		
		int money = 500;
		addMoney(money);
		return money;
	}
	
	#endregion
	
	#region 每日试枪
	
	public void setDailyGunId(string s)
	{
		m_dailyGunId = DESC_.EncryptStaticData(s);
	}
	
	public int getDailyGunId()
	{
		return Tools.getDecryptNumIntDefaultMin(m_dailyGunId);
	}
	
	public void setDailyGunType(string s)
	{
		m_dailyGunType = DESC_.EncryptStaticData(s);
	}
	
	public int getDailyGunType()
	{
		return Tools.getDecryptNumIntDefaultMin(m_dailyGunType);
	}
	
	public void setDailyRandNum(string s)
	{
		m_dailyRandNum = DESC_.EncryptStaticData(s);
	}
	
	public int getDailyRandNum()
	{
		return Tools.getDecryptNumIntDefaultMin(m_dailyRandNum);
	}
	
	public void setDailyRandTime(string s)
	{
		m_dailyRandTime = DESC_.EncryptStaticData(s);
	}
	
	// An unreadable time gives MinValue, so the next load treats it as a new day.
	public DateTime getDailyRandTime()
	{
		DateTime time;
		
		if(DateTime.TryParse(DESC_.DecryptStaticData(m_dailyRandTime), out time))
			return time;
		
		return DateTime.MinValue;
	}
	
	public void setEnterDailyNum(string s)
	{
		m_enterDailyNum = DESC_.EncryptStaticData(s);
	}
	
	public int getEnterDailyNum()
	{
		return Tools.getDecryptNumIntDefaultMin(m_enterDailyNum);
	}
	
	/// <summary>
	/// Uses one daily entry. The gun being tried is kept for the recommendation shown afterwards.
	/// </summary>
	public bool castEnterDailyNum()
	{
		int enter = getEnterDailyNum();
		
		// Returns false when no entries remain, leaving the last-shown gun unchanged.
		if(enter <= 0)
			return false;
		
		m_lastDailyGunTypeForShow = getDailyGunType();
		m_lastDailyGunIdForShow = getDailyGunId();
		setEnterDailyNum((enter - 1) + string.Empty);
		SaveDataThread();
		return true;
	}
	
	public GunStruct getDailyGun()
	{
		// Type and id are stored 1-based, and the gun table is indexed from 0.
		return TSingleton<GunDataManage>.Instance.getGun(getDailyGunType() - 1, getDailyGunId() - 1);
	}
	
	public GunStruct getLastDailyGun()
	{
		return TSingleton<GunDataManage>.Instance.getGun(m_lastDailyGunTypeForShow - 1, m_lastDailyGunIdForShow - 1);
	}
	
	#endregion
	
	#region 悬赏任务
	
	// The stored level is 0-based; getMoneyMap returns it 1-based.
	public void setMoneyMap(int reg, string level)
	{
		if(reg < 1 || reg > m_MoneyMap.Length)
			return;
		
		m_MoneyMap[reg-1] = DESC_.EncryptStaticData(level);
	}
	
	public int getMoneyMap(int reg)
	{
		// A region outside 1 to 5 reports level 1.
		if(reg < 1 || reg > m_MoneyMap.Length)
			return 1;
		
		return Tools.getDecryptNumIntDefaultMin(m_MoneyMap[reg-1]) + 1;
	}
	
	#endregion
	
	#region 狂暴任务
	
	public void setKillTaskTotal(string s)
	{
		m_killTaskTotal = DESC_.EncryptStaticData(s);
	}
	
	public int getKillTaskTotal()
	{
		return Tools.getDecryptNumIntDefaultMin(m_killTaskTotal);
	}
	
	public void setKillAwardState(string s)
	{
		m_killAwardState = DESC_.EncryptStaticData(s);
	}
	
	public string getKillAwardState()
	{
		// Never returns null, so the per-award helpers can index it directly.
		return DESC_.DecryptStaticData(m_killAwardState) ?? string.Empty;
	}
	
	/// <summary>
	/// One digit per award: 0 locked, 1 claimable, 2 claimed. A locked award whose kill
	/// threshold is reached reads as claimable.
	/// </summary>
	public int getKillAwardStateById(int i)
	{
		string state = getKillAwardState();
		// Positions past the string read as 0. A non-digit character reads as -1 and is clamped to
		// 0 on return.
		int ret = (i >= 0 && i < state.Length) ? (int)char.GetNumericValue(state[i]) : 0;
		
		KillTaskAwardStruct[] awards = TSingleton<KillTaskAwardManage>.Instance.m_killAward;
		
		// The kill total can upgrade a 0 to 1 but never touches a stored 2. With state "21" and
		// the third award's threshold met, index 2 returns 1.
		if(ret <= 0 && awards != null && i >= 0 && i < awards.Length && awards[i] != null
			&& awards[i].getLimitNum() <= getKillTaskTotal())
			ret = 1;
		
		return (ret < 0) ? 0 : ret;
	}
	
	public void setKillAwardStateById(int id, int state)
	{
		if(id < 0)
			return;
		
		// Pads with '0' up to the index. For an empty state with id 2, it gives "000", and state 2
		// then makes "002". Nothing is saved here.
		char[] states = getKillAwardState().PadRight(id + 1, '0').ToCharArray();
		states[id] = (char)('0' + state);
		setKillAwardState(new string(states));
	}
	
	public int getKillAwardNotGetNum()
	{
		KillTaskAwardStruct[] awards = TSingleton<KillTaskAwardManage>.Instance.m_killAward;
		int num = 0;
		
		// Counts only indexes that exist in the award table, so extra state digits are ignored.
		for(int i = 0; awards != null && i < awards.Length; i++) {
			if(getKillAwardStateById(i) == 1)
				num ++;
		}
		
		return num;
	}
	
	public bool getKillTaskAward(int i)
	{
		if(getKillAwardStateById(i) != 1)
			return false;
		
		KillTaskAwardStruct award = TSingleton<KillTaskAwardManage>.Instance.m_killAward[i];
		
		// The award is marked claimed before its goods are granted, and each good passes through
		// getGoods. An empty extra string means gun goods (id 10) grant nothing here.
		setKillAwardStateById(i, 2);
		
		for(int j = 0; j < award.getGoodsNum() && j < award.m_award.Length; j++) {
			getGoods(award.m_award[j].getMapType(), award.m_award[j].getMapValue(), string.Empty);
		}
		
		SaveDataThread();
		return true;
	}
	
	public void setLastLevelNum(string s)
	{
		m_lastLevelNum = DESC_.EncryptStaticData(s);
	}
	
	public int getLastLevelNum()
	{
		return Tools.getDecryptNumIntDefaultMin(m_lastLevelNum);
	}
	
	public void setLevelFinish(string s)
	{
		m_levelFinish = DESC_.EncryptStaticData(s);
	}
	
	public int getLevelFinish()
	{
		return Tools.getDecryptNumIntDefaultMin(m_levelFinish);
	}
	
	// Mission l (0-based) is finished once the challenge has moved past it, or it is the current
	// one and its finish flag is set.
	public bool checkKillTaskFinish(int l)
	{
		// MapZhongjiChallenge starts at 1, so cur is a 0-based mission index. With a challenge
		// value of 3, mission 1 is finished. Mission 2 is finished only when getLevelFinish is at
		// least 1, and mission 3 is not.
		int cur = MapZhongjiChallenge - 1;
		
		return l < cur || (l == cur && getLevelFinish() >= 1);
	}
	
	public bool checkKillTaskTotal(int l)
	{
		SmallMapStruct[] jobs = TSingleton<MapManage>.Instance.m_killJob;
		
		// An index that is out of range or missing from the job table counts as not reached.
		if(jobs == null || l < 0 || l >= jobs.Length || jobs[l] == null)
			return false;
		
		return getKillTaskTotal() >= jobs[l].getKillTaskShowNum();
	}
	
	#endregion
	
	#region 礼包
	
	// The gift icon shows its badge until the gift panel is opened once today.
	public bool isShowLiBaoStatus()
	{
		return LiBaoOpen == 0;
	}
	
	public void openLiBao()
	{
		// Marks the gift panel as opened and saves. Nothing shown here resets LiBaoOpen to 0.
		LiBaoOpen = 1;
		SaveDataThread();
	}
	
	#endregion
	
	#region 支付记录
	
	// The pending purchase list ("0" when empty) has its own file beside the save, with the same key.
	public string getAndroidPayPurcharse()
	{
		// The file is decrypted with m_newUserDevice as its key, so getMac must already have set
		// that field. An empty or missing result becomes "0".
		string data = DESC_.DecryptWithCheck(m_newUserDevice, FileManage.ReadFileByWin(FileManage.GetUserPath(), StringManage.str_file_PayPurcharse));
		
		return string.IsNullOrEmpty(data) ? "0" : data;
	}
	
	public void setAndroidPayPurcharse(string s)
	{
		// An empty list is written as "0" so that reading it back gives the same value.
		FileManage.WriteEncryptFile(FileManage.GetUserPath(), StringManage.str_file_PayPurcharse, string.IsNullOrEmpty(s) ? "0" : s, m_newUserDevice);
	}
	
	#endregion
	
	public string getSignatureValue()
	{
		try {
			
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			
			// A null signature, or any exception from the Java call, yields an empty string.
			return jo.Call<string>("getSignature") ?? string.Empty;
			
		}
		catch(Exception ex) {
			
			Debug.Log(ex.ToString());
			
			return string.Empty;
		}
	}
	
}
