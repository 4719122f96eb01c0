/*
 * Holds one type/value pair, storing each string through DESC_.EncryptStaticData and returning it
 * as an int through Tools.getDecryptNumIntDefaultMin.
 */
using UnityEngine;

public class KeyValueStruct {
	private string m_mapType;
	private string m_mapValue;

	public KeyValueStruct(){

	}

	public void setMapType(string type){
		m_mapType = DESC_.EncryptStaticData (type);
	}
	
	public int getMapType(){
		return Tools.getDecryptNumIntDefaultMin (m_mapType);
	}
	
	public void setMapValue(string value){
		m_mapValue = DESC_.EncryptStaticData (value);
	}
	
	public int getMapValue(){
		return Tools.getDecryptNumIntDefaultMin (m_mapValue);
	}

}
