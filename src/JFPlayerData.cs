using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;


public partial class JFPlayerData {
	
	#region 关卡总数
	
	public int FightMapNum {
		
		get {
			
			lock(m_fightMapNumObj){
				
				// The real value is the stored sum minus the current offset. Reads and writes of
				// the sum go through the lock.
				return m_fightMapNum - m_fightMapNumOffset;
				
			}
			
		}
		
		set {
			
			// Negative values are ignored without an error. Each write picks a fresh random
			// offset, so the raw field changes even when the same level is stored again.
			if(value >= 0) {
				
				this.m_fightMapNumOffset = m_rand.Next(-1000, 1000);
				
				lock(m_fightMapNumObj){
					
					m_fightMapNum = this.m_fightMapNumOffset + value;
					
				}
				
			}
			
		}
		
	}
	
	#endregion

	
	#region 能量
	
	public long EnergyTime {
		
		get {
			
			return m_energyTime;
			
		}
		
		set {
			
			m_energyTime = value;
			
		}
		
	}	
	
	
	public int EnergyNum {
		
		get {
			
			lock(m_energyNumObj){
				
				return m_energyNum - m_energyNumOffset;
				
			}
			
		}
		
		set {
			
			// Values outside 0 to EnergyMaxNum are dropped silently. Raise EnergyMaxNum first
			// before storing a larger energy value.
			if(value >= 0 && value <= EnergyMaxNum) {
				
				this.m_energyNumFake = value;
						
				// The offset is drawn in the range -1000 to 999, and the stored field holds value
				// plus offset. For example, 7 with an offset of -300 is stored as -293.
				this.m_energyNumOffset = m_rand.Next(-1000, 1000);
				
				lock(m_energyNumObj){
					
					this.m_energyNum = this.m_energyNumFake + this.m_energyNumOffset;
					
				}				
				
			}
			
		}
		
	}
	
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
	
	public void setBombNum(string num)
	{
		m_bombNum = DESC_.EncryptStaticData(num);
	}
	
	public int getBombNum()
	{
		return Tools.getDecryptNumIntDefaultMin(m_bombNum);		
	}	      
	
	public void addBombNum(int num)
	{		
		if(num <=0)
			return;
		
		int iNum = getBombNum() + num;
			
		setBombNum(iNum + "");
		
		SaveDataThread();
	}
	public bool castBombNum(int num)
	{
		if(num <=0)
			return false;
		
		// If the stock would go below zero, nothing changes and false is returned. When it
		// succeeds, the analytics event is sent before the new count is stored and saved.
		int iNum = getBombNum() - num;
		if(iNum<0)
			return false;
		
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
	
	public void addTargetFind(int num)
	{
		if(num <=0)
			return;
		
		int iNum = getTargetFind() + num;
			
		setTargetFind(iNum + "");
		
		SaveDataThread();
	}
	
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
	
	public void addSlowTime(int num)
	{
		if(num <=0)
			return;
		
		int iNum = getSlowTime() + num;
			
		setSlowTime(iNum + "");
		
		SaveDataThread();
	}
	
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
	
	public void addSpecilalBullet(int num)
	{
		if(num <=0)
			return;
		
		int iNum = getSpecilalBullet() + num;
			
		setSpecilalBullet(iNum + "");
		
		SaveDataThread();
	}
	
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
	
	public bool castEnergyMedic(int num)
	{
		if(num <=0)
			return false;
		
		int iNum = getEnergyMedic() - num;

		if(iNum<0)
			return false;
		
		// Unlike the other items, using a medic kit sends no analytics event.
		setEnergyMedic(iNum+"");
		
		SaveDataThread();
		return true;
	}
	#endregion
	
	#region 玩家成就
	
	public void setAchievementType(int id, string type)
	{
		// Achievement slots are valid from 0 to 50 inclusive. Setters ignore other ids, and
		// getters return -1 for them.
		if(id < 0 || id > 50)
			return;

		m_playerAchievement[id] = DESC_.EncryptStaticData(type);
	}
	
	public int getAchievementType(int id)
	{
		if(id < 0 || id > 50)
			return -1;
		
		return Tools.getDecryptNumIntDefaultMin(m_playerAchievement[id]);	
	}
	
	public int getAchievementValue(int id)
	{
		if(id < 0 || id > 50)
			return -1;
		
		// The achievement's type is 1-based, while player totals are indexed from 0, hence the
		// minus one.
		int types = (int)TSingleton<AchievementManage>.Instance.m_achievement[id].type-1;
		int max = getAchievementMaxValue(id);
		
		int total = this.getPlayerTotal(types);
		
		// The progress shown is capped at the achievement's target. For example, a total of 57
		// against a target of 50 reports 50.
		return ((total >= max)?max:total);
	}
	
	public int getAchievementMaxValue(int id)
	{
		if(id < 0 || id > 50)
			return -1;
		
		return TSingleton<AchievementManage>.Instance.m_achievement[id].getValue();	
	}
	#endregion
	
	#region 玩家统计
	
	public void setPlayerTotal(int id, string type)
	{
		// Statistic slots are valid from 0 to 38 inclusive.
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
	
	public void addPlayerTotal(int id, int num)
	{
		// Only positive increments are applied. Unlike the item counters, this method does not
		// save.
		if(id < 0 || id > 38 || num <= 0)
			return;
		
		int value = getPlayerTotal(id);
		
		value += num;
		
		setPlayerTotal(id, ((value)+string.Empty));
	}
	
	#endregion
	
	#region 小步引导
	
	#region GS
	
	public void setSmallGuide(string smallGuide)
	{
		m_smallGuide = DESC_.EncryptStaticData(smallGuide);
	}
	
	public int getSmallGuide()
	{
		return Tools.getDecryptNumIntDefaultMin(m_smallGuide);
	}
	
	/// <summary>
	/// Guide ids are 1-based: id 1 maps to bit 0, and id 3 to bit 2 (mask 4).
	/// </summary>
	public void castSmallGuideByIndex(int id)
	{
		int iGuideMin = getSmallGuide();
		
		iGuideMin  &= ~(1 << (id - 1));
		
		iGuideMin = iGuideMin;
		
		setSmallGuide((iGuideMin)+"");
	}
	
	public int getSmallGuideByIndex(int id)
	{
		int iGuideMin = getSmallGuide();
		int iRetByIndex = (iGuideMin >> (id - 1)) & 0x01;
		return iRetByIndex;
	}
	
	public void setSmallGuideByIndex(int id)
	{
		int iGuideMin = getSmallGuide();
		
		iGuideMin  |= (1 << (id - 1));
		
		iGuideMin = iGuideMin;
		
		setSmallGuide((iGuideMin)+"");
	}
	
	// 获取没有完成的小步引导ID，如果小步引导全部完成，则返回-1
	public int getSmallGuideId()
	{
		// Scans the low 30 bits from bit 0 upward and returns the 1-based id of the first clear
		// bit. For example, a mask of 0b0111 gives 4. It returns -1 only when all 30 bits are set.
		int iGuide = getSmallGuide();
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
		
	public int BoolGuide {
		
		get {
			
			return m_boolGuide;
			
		}
		
		set {
			
			m_boolGuide = value;
			
		}
		
	}
	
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
		int iRetByIndex = (iGuideMin >> (id - 1)) & 0x01;
		return iRetByIndex;
	}
	
	public void setGuideByIndex(int id)
	{
		int iGuideMin = getGuide();
		
		iGuideMin  |= (1 << (id - 1));
		
		iGuideMin = iGuideMin;
		
		setGuide((iGuideMin)+"");
		
		// Completing or clearing a main guide step always resets every small-guide bit, so small
		// steps restart for the next stage.
		setSmallGuide("0");
		
		SaveDataThread();
	}
	
	public void castGuidByIndex(int id)
	{
		int iGuideMin = getGuide();
		
		iGuideMin  &= ~(1 << (id - 1));
		
		iGuideMin = iGuideMin;
		
		setGuide((iGuideMin)+"");
		
		setSmallGuide("0");
		
		SaveDataThread();
	}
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
	public void setRMB(string RMB)
	{
		try {
		
			// Text that fails to parse, or parses to a negative number, is stored as "0". This
			// keeps the spending total from going negative.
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
		 int ret = Tools.getDecryptNumIntDefaultMin(m_RMB);
		
		if(ret < 0)
			ret = 0;
		
		return ret;
	}
	
	public void addRMB(int num, bool bCard = false)
	{	
		if(num <= 0)
			return;
		
		// The sum is taken after the stored value is clamped to zero or more. setRMB then stores
		// it, so the tier checks below see the new total.
		int iTotal = num + this.getRMB();
		
		this.setRMB(iTotal+string.Empty);

		// Only one branch runs per call, and each needs the current cap to be at or below the
		// previous tier, so the cap only ever rises. For example, a running total of 6 lifts a cap
		// of 11 or less to 12, while a cap already at 13 stays at 13.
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
		if(id < 1 || id > 9)
			return 0;
		
		string sSave = this.getLock();
		
		// Returns 0 for every weapon when no lock string can be read.
		if(sSave == null)
			return 0;
		
		char[] chArray = sSave.ToCharArray();
		
		// Ids 1 to 9 map to character positions 0 to 8 of the decrypted lock string. Each position
		// holds a single digit, '1' meaning unlocked.
		int ret = int.Parse(chArray[id-1].ToString());
		
		return ret;
	}
	
	public void setLockInfo(int id)
	{
		if(id < 1 || id > 9)
			return;
		
		string sSave = this.getLock();
		
		char[] chArray = sSave.ToCharArray();
				
		// Only ever sets a slot to '1'. No method shown here resets a slot to '0'.
		chArray[id-1] = '1';
		
		string sNewSave = new string(chArray);
		
		this.setLock(sNewSave);
		
		this.SaveDataThread();
	}
	
	public int getNotBuyId()
	{
		string sSave = this.getLock();
		
		char[] chArray = sSave.ToCharArray();
		
		// Slot index 2 (weapon id 3) is never returned as unbought. If every other slot is set,
		// the fallback is id 1.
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
	
	public int getEnergyNumAddTime()
	{
		// This field is read with the max default, unlike the other counters, which use the min
		// default.
		return Tools.getDecryptNumIntDefaultMax(m_eneryNumAddTime);
	}
	#endregion
	
	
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
		
		// The analytics account id always comes from Unity's device identifier with its dashes
		// removed, not from the Android device id read above.
		string uniqueIdentifier=SystemInfo.deviceUniqueIdentifier;
		
		uniqueIdentifier = uniqueIdentifier.Replace("-",string.Empty);

		
		m_newUserDevice = uniqueIdentifier;
		
		account = TDGAAccount.SetAccount(m_newUserDevice);
	}
	
}
