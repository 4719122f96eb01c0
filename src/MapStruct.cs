/*
 * Holds one map's four job lists (main, money, snip and daily). Each is a SmallMapStruct array
 * sized by MapManage from the file and paired with a cast value stored through
 * DESC_.EncryptStaticData and decoded by Tools.getDecryptNumIntDefaultMax.
 */
using UnityEngine;

public class MapStruct{


	//四种地图的数据
	public SmallMapStruct[] m_mainJob;
	
	/// <summary>
	/// The cast fields are private, so they can only be reached through the set/get pairs below.
	/// </summary>
	private string m_mainCast;
	
	public SmallMapStruct[] m_moneyJob;
	
	private string m_moneyCast;       //钱;
	
	public SmallMapStruct[] m_snipJob;
	
	private string m_snipCast;

	public SmallMapStruct[] m_dailyJob;
	
	private string m_dailyCast;


	public MapStruct(){


	}
	
	public void setMainCast(string data){
		m_mainCast = DESC_.EncryptStaticData (data);
	}
	
	public int getMainCast(){
		return Tools.getDecryptNumIntDefaultMax (m_mainCast);
	}
	
	public void setMoneyCast(string data){
		m_moneyCast = DESC_.EncryptStaticData (data);
	}
	
	public int getMoneyCast(){
		return Tools.getDecryptNumIntDefaultMax (m_moneyCast);
	}
	
	public void setSnipCast(string data){
		m_snipCast = DESC_.EncryptStaticData (data);
	}
	
	public int getSnipCast(){
		return Tools.getDecryptNumIntDefaultMax (m_snipCast);
	}
	
	public void setDailyCast(string data){
		m_dailyCast = DESC_.EncryptStaticData (data);
	}
	
	public int getDailyCast(){
		return Tools.getDecryptNumIntDefaultMax (m_dailyCast);
	}
}
