/*
 * Stores one level's settings as strings passed through DESC_.EncryptStaticData: text fields such
 * as info, title, prompts, snip name and description, plus numeric fields. Text getters return
 * DESC_.DecryptStaticData. Most int getters convert through the DefaultMin Tools helper, the
 * kill-count and time-type getters through the DefaultMax one, and every float getter through the
 * float DefaultMax helper. MapManage fills instances from XML, and fields whose setter is never
 * called stay null.
 */
using UnityEngine;

public class SmallMapStruct{
	
	//关卡简介
	private string m_info;
	
	//关卡的题目
	private string m_tittle;
	
	//关卡的提示
	private string m_prompt;
	
	//成功时候的提示
	private string m_winInfo;
	
	//失败时候的提示
	private string m_loseInfo;
	
	//结算基础奖励
	private string m_baseMoney;
	
	//伤害率
	private string m_dam;
	
	//精确率
	private string m_acc;
	
	//拉近率
	private string m_zoom;
	
	/// <summary>
	/// m_clip and m_therm are read back as floats by getClip and getTherm.
	/// </summary>
	private string m_clip;
	
	private string m_therm;
	
	//枪类型
	private string m_gunType;
	
	//关卡经验
	private string m_experces;
	
	//失败惩罚的钱
	private string m_failMoney;
	
	//失败惩罚的经验
	private string m_failExperces;
	
	//关卡条件
	private string m_protectNum;
	//显示的关卡条件 击杀
	private string m_killTaskShowNum;

	//狙击任务的名称
	private string m_snipName;
	
	//狙击任务的说明
	private string m_snipDes;
	
	
	/// <summary>
	/// In MapManage only kill jobs set this field; the other job lists leave it null.
	/// </summary>
	private string m_taskType;
	//关卡时间
	private string m_mapTime;
	//提示种类
	private string m_alertType;

	//敌方血量
	private string m_enemyBlood;

	//限时消耗时间
	private string m_timeType;

	//赠送金钱
	private string m_getCoin;

	public SmallMapStruct(){
		
	}

	public void setInfo(string info){
		m_info = DESC_.EncryptStaticData (info);
	}
	
	public string getInfo(){
		// Text fields come back through DecryptStaticData as strings, with no number conversion.
		return DESC_.DecryptStaticData (m_info);
	}
	
	public void setTittle(string tittle){
		m_tittle = DESC_.EncryptStaticData (tittle);
	}
	
	public string getTittle(){
		return DESC_.DecryptStaticData (m_tittle);
	}

	
	public void setPrompt(string prompt){
		m_prompt = DESC_.EncryptStaticData (prompt);
	}
	
	public string getPrompt(){
	
		return DESC_.DecryptStaticData (m_prompt);
	} 
	
	public void setWinInfo(string winInfo){
		m_winInfo = DESC_.EncryptStaticData (winInfo);
	}
	
	public string getWinInfo(){
		return DESC_.DecryptStaticData (m_winInfo);
	} 
	
	public void setLoseInfo(string loseInfo){
		m_loseInfo =DESC_.EncryptStaticData (loseInfo);
	}
	
	public string getLoseInfo(){
		return DESC_.DecryptStaticData (m_loseInfo);
	} 
	
	public void setGunType(string gunType){
		m_gunType = DESC_.EncryptStaticData (gunType);
	}
	
	public int getGunType(){
		int value = Tools.getDecryptNumIntDefaultMin (m_gunType);
			
		// A decoded value of 0 or less becomes 1. For example, -3 and 0 both read as 1 while 2
		// stays 2, so callers never see a gun type below 1.
		if(value <= 0)
			value  = 1;
		
		return value;
	} 
	
	public void setBaseMoney(string baseMoney){
		m_baseMoney = DESC_.EncryptStaticData (baseMoney);
	}
	
	public int getBaseMoney(){
		return Tools.getDecryptNumIntDefaultMin (m_baseMoney);
	} 
	
	public void setExperces(string ex){
		m_experces = DESC_.EncryptStaticData (ex);
	}
	
	public int getExperces(){
		return Tools.getDecryptNumIntDefaultMin (m_experces);
	}
	
	public void setFailMoney(string money){
		m_failMoney = DESC_.EncryptStaticData (money);
	}
	
	public int getFailMoney(){
	
		return Tools.getDecryptNumIntDefaultMin (m_failMoney);
	}
	
	public void setFailExperces(string ex){
		m_failExperces = DESC_.EncryptStaticData (ex);
	}
	
	public int getFailExperces(){
	
		return Tools.getDecryptNumIntDefaultMin (m_failExperces);
	}
	
	public void setProtectNum(string num){
		m_protectNum = DESC_.EncryptStaticData (num);
	}
	
	public int getProtectNum(){
	
		return Tools.getDecryptNumIntDefaultMin (m_protectNum);
	}
	
	
	//任务七类型的数据
	public void setKillTaskShowNum(string num){
		// MapManage feeds this from the kill job's passNum attribute.
		m_killTaskShowNum = DESC_.EncryptStaticData (num);
	}
	
	public int getKillTaskShowNum(){
		
		// Decoded with the DefaultMax helper, rather than the DefaultMin one that most int getters
		// here use.
		return Tools.getDecryptNumIntDefaultMax (m_killTaskShowNum);
	}
	
	
	
	public void setSnipName(string info){
		m_snipName = DESC_.EncryptStaticData (info);
	}
	
	/// <summary>
	/// Set only for snip jobs; other entries leave m_snipName null.
	/// </summary>
	public string getSnipName(){
		return DESC_.DecryptStaticData (m_snipName);
	}
	
	public void setSnipDes(string info){
		m_snipDes = DESC_.EncryptStaticData (info);
	}
	
	/// <summary>
	/// Set for snip jobs and, from their des attribute, for kill jobs.
	/// </summary>
	public string getSnipDes(){
		return DESC_.DecryptStaticData (m_snipDes);
	}
	

	
	public void setTaskType(string info){
		m_taskType = DESC_.EncryptStaticData (info);
	}
	
	public int getTaskType(){

		return Tools.getDecryptNumIntDefaultMin (m_taskType);
	}
	
	public void setMapTime(string info){
		m_mapTime = DESC_.EncryptStaticData (info);
	}
	
	public int getMapTime(){
		
		// Every job list in MapManage sets mapTime, so this is filled for each loaded job.
		return Tools.getDecryptNumIntDefaultMin (m_mapTime);
	}
	
	public void setAlertType(string info){
		m_alertType = DESC_.EncryptStaticData (info);
	}
	
	public int getAlertType(){
		
		return Tools.getDecryptNumIntDefaultMin (m_alertType);
	}
	
	
	
	
	public void setDam(string dam){
		m_dam = DESC_.EncryptStaticData (dam);
	}
	
	/// <summary>
	/// The dam, acc, zoom, clip, therm and enemy blood getters all return floats via the float
	/// DefaultMax helper, although their setters take the raw attribute text.
	/// </summary>
	public float getDam(){
		return Tools.getDecryptNumfloatDefaultMax (m_dam);
	}
	
	
	public void setAcc(string acc){
		m_acc = DESC_.EncryptStaticData (acc);
	}
	
	public float getAcc(){
		return Tools.getDecryptNumfloatDefaultMax (m_acc);
	}
	
	public void setZoom(string zoom){
		m_zoom = DESC_.EncryptStaticData (zoom);
	}
	
	public float getZoom(){
		return Tools.getDecryptNumfloatDefaultMax (m_zoom);
	}
	
	public void setClip(string clip){
		m_clip = DESC_.EncryptStaticData (clip);
	}
	
	public float getClip(){
		return Tools.getDecryptNumfloatDefaultMax (m_clip);
	}
	
	public void setTherm(string therm){
		m_therm = DESC_.EncryptStaticData (therm);
	}
	
	public float getTherm(){
		return Tools.getDecryptNumfloatDefaultMax (m_therm);
	}
	
	public void setEnemyBlood(string enemyBlood){
		m_enemyBlood = DESC_.EncryptStaticData (enemyBlood);
	}
	
	public float getEnemyBlood(){
		return Tools.getDecryptNumfloatDefaultMax (m_enemyBlood);
	}
	
	public void setTimeType(string timeType){
		m_timeType = DESC_.EncryptStaticData (timeType);
	}
	
	/// <summary>
	/// Like getKillTaskShowNum, decoded with the DefaultMax int helper.
	/// </summary>
	public int getTimeType(){
		return Tools.getDecryptNumIntDefaultMax (m_timeType);
	}


	public void setCoin(string coin){
		m_getCoin = DESC_.EncryptStaticData (coin);
	}
	
	/// <summary>
	/// Only kill jobs set this, from the getCoin attribute; on other jobs the field is still null
	/// when read.
	/// </summary>
	public int getCoin(){
		return Tools.getDecryptNumIntDefaultMin (m_getCoin);
	}
}
