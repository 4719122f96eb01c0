/*
 * Fills the six-slot m_liBaoData table from the LiBao elements of a system XML file, placing each
 * entry by its id.
 */
using UnityEngine;
using System;
using System.Xml;

public class LiBaoDataManage:TSingleton<LiBaoDataManage> {

	public LiBaoData[] m_liBaoData = new LiBaoData[6];
	
	public LiBaoDataManage(){
		
	}
	
	
	public void loadData(string fileName){
		
		XmlDocument xmldoc;

		XmlElement xmlelem ;

		xmldoc = FileManage.GetSystemFile(fileName);

		xmlelem = xmldoc.DocumentElement;

		
		XmlNodeList xmlnode = xmlelem.GetElementsByTagName("LiBao");
		foreach (XmlNode element in xmlnode) {
			// Each element is parsed inside its own try, so a bad id or any other exception is
			// logged and the remaining elements still load.
			try{
				XmlElement elem = (XmlElement)element;
				int id = int.Parse(elem.GetAttribute("id"));
				
				// Ids outside 1..6 are skipped. For example, id 3 lands in slot 2, and a repeated
				// id replaces the earlier entry.
				if(id < 1 || id > m_liBaoData.Length)
					continue;
				
				LiBaoData lbd= new LiBaoData();
				
				lbd.m_id = id;
				lbd.setRMB(elem.GetAttribute("RMB"));
				lbd.setMoney(elem.GetAttribute("money"));
				lbd.setCoin(elem.GetAttribute("coin"));
				lbd.setBomb(elem.GetAttribute("bomb"));
				lbd.setBullt(elem.GetAttribute("bullt"));
				lbd.setTime(elem.GetAttribute("time"));
				lbd.setTarget(elem.GetAttribute("target"));
				lbd.setEnergy(elem.GetAttribute("energy"));
				lbd.setGiveGun(elem.GetAttribute("giveGun"));
				lbd.setGunType(elem.GetAttribute("gunType"));
				lbd.setGunId(elem.GetAttribute("gunId"));


				// A missing attribute reaches its setter as an empty string, because
				// XmlElement.GetAttribute returns empty rather than null.
				m_liBaoData[id-1] = lbd;
			}catch(Exception e){
				Debug.Log(e.ToString());
			}
		}
	}
}
