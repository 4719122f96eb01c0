/*
 * Describes one bundle offer: price, money, coin, bomb, bullet, time, target and energy amounts
 * plus gun-gift settings. Each value is kept as a string passed through DESC_.EncryptStaticData on
 * set and turned back into an int by Tools.getDecryptNumIntDefaultMin on get. LiBaoDataManage
 * fills one instance per XML LiBao element, so callers read values only through the getters.
 */
using UnityEngine;

public class LiBaoData{


	/// <summary>
	/// m_id is the only plain field; LiBaoDataManage stores the instance at index m_id - 1.
	/// </summary>
	public int m_id;
	private string m_RMB;
	private string m_money;
	private string m_coin;
	private string m_bomb;
	private string m_bullt;
	private string m_time;
	private string m_target;
	private string m_energy;
	private string m_giveGun;
	private string m_gunType;
	private string m_gunId;

	public LiBaoData(){
		
		
	}

	public void setRMB(string rmb){
		m_RMB = DESC_.EncryptStaticData (rmb);
	}
	
	public int getRMB(){
		return Tools.getDecryptNumIntDefaultMin (m_RMB);
	}
	
	public void setMoney(string money){
		m_money = DESC_.EncryptStaticData (money);
	}
	
	public int getMoney(){
		return Tools.getDecryptNumIntDefaultMin (m_money);
	}

	public void setCoin(string coin){
		m_coin = DESC_.EncryptStaticData (coin);
	}
	
	public int getCoin(){
		return Tools.getDecryptNumIntDefaultMin (m_coin);
	}

	public void setBomb(string bomb){
		m_bomb = DESC_.EncryptStaticData (bomb);
	}
	
	public int getBomb(){
		return Tools.getDecryptNumIntDefaultMin (m_bomb);
	}
	
	public void setBullt(string bullt){
		m_bullt = DESC_.EncryptStaticData (bullt);
	}
	
	public int getBullt(){
		return Tools.getDecryptNumIntDefaultMin (m_bullt);
	}
	
	public void setTime(string time){
		m_time = DESC_.EncryptStaticData (time);
	}
	
	public int getTime(){
		return Tools.getDecryptNumIntDefaultMin (m_time);
	}

	public void setTarget(string target){
		m_target = DESC_.EncryptStaticData (target);
	}
	
	public int getTarget(){
		return Tools.getDecryptNumIntDefaultMin (m_target);
	}

	public void setEnergy(string energy){
		m_energy = DESC_.EncryptStaticData (energy);
	}
	
	public int getEnergy(){
		return Tools.getDecryptNumIntDefaultMin (m_energy);
	}

	//是否赠送枪
	public void setGiveGun(string giveGun){
		m_giveGun = DESC_.EncryptStaticData (giveGun);
	}
	
	/// <summary>
	/// The gift flag is true only when the decoded value is exactly 1; 0, 2 or any other value
	/// reads as false.
	/// </summary>
	public bool getGiveGun(){

		int value = Tools.getDecryptNumIntDefaultMin (m_giveGun);
		if(value == 1)
		{
			return true;
		}
		return false;
	}

	//赠送枪的类型
	public void setGunType(string gunType){
		m_gunType = DESC_.EncryptStaticData (gunType);
	}
	
	public int getGunType(){
		return Tools.getDecryptNumIntDefaultMin (m_gunType);
	}

	//赠送枪的Id
	public void setGunId(string gunId){
		m_gunId = DESC_.EncryptStaticData (gunId);
	}
	
	public int getGunId(){
		return Tools.getDecryptNumIntDefaultMin (m_gunId);
	}

}
