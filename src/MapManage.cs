/*
 * Builds the level tables from one system XML file. The killJob element and its kJob children fill
 * m_killJob and the kill cost. Each map element then becomes a MapStruct stored at m_map[bigMap -
 * 1], with four job lists (mainJob/mainJ, moneyJob/mJob, snipJob/sJob, dailyJob/dJob). Each list
 * reads a cast and max from its header element and fills a SmallMapStruct array by id. Raw
 * attribute strings go straight to the struct setters, and loadData must run before any array is
 * read.
 */
using UnityEngine;
using System.Xml;

public class MapManage:TSingleton<MapManage>{
	
	/// <summary>
	/// Five map slots indexed by bigMap - 1; slots with no matching map element stay null.
	/// </summary>
	public MapStruct[] m_map = new MapStruct[5];
	
	/// <summary>
	/// loadData discards this three-element array and replaces it with one sized from the killJob
	/// max attribute.
	/// </summary>
	public SmallMapStruct[] m_killJob = new SmallMapStruct[3];
	
	/// <summary>
	/// Kept as a DESC_.EncryptStaticData string; getKillCast decodes it with the DefaultMax Tools
	/// helper.
	/// </summary>
	private string m_killCast;
	
	
	public MapManage(){
		
	}

	public void setKillCast(string data){
		m_killCast = DESC_.EncryptStaticData (data);
	}
	
	public int getKillCast(){
		return Tools.getDecryptNumIntDefaultMax (m_killCast);
	}
	
	public void loadData(string fileName){
		
		XmlDocument xmldoc;
		
		XmlElement xmlelem ;
		
		xmldoc = FileManage.GetSystemFile(fileName);
		
		xmlelem = xmldoc.DocumentElement;
		
		// The file must contain a killJob element. On an empty list [0] gives null and the
		// attribute read then throws, aborting the load. Searching from the root covers all
		// descendants, so the first killJob anywhere in the file is used.
		setKillCast(((XmlElement)xmlelem.GetElementsByTagName("killJob")[0]).GetAttribute("cast"));
		// max sets the kill table size: with max="4", ids 1 to 4 are accepted and slots for
		// missing ids stay null. A non-numeric max makes int.Parse throw outside any try.
		m_killJob = new SmallMapStruct[int.Parse(((XmlElement)xmlelem.GetElementsByTagName("killJob")[0]).GetAttribute("max"))];
		
		// kJob is searched across the whole document, not just inside killJob, so every kJob
		// element in the file is loaded here.
		XmlNodeList xmlnode = xmlelem.GetElementsByTagName("kJob");
		foreach (XmlNode element in xmlnode) {
			
			// An error in one kJob is caught and logged so the rest still load; that id's slot
			// keeps whatever it held before.
			try{
				XmlElement elem = (XmlElement)element;
				int id = int.Parse(elem.GetAttribute("id"));
				
				// Ids outside 1..max are dropped silently, and a repeated id overwrites the
				// earlier entry.
				if(id < 1 || id > m_killJob.Length)
					continue;
				
				string info = elem.GetAttribute("info");
				string tittle = elem.GetAttribute("tittle");
				string prompt = elem.GetAttribute("prompt");
				string winInfo = elem.GetAttribute("winInfo");
				string loseInfo = elem.GetAttribute("loseInfo");
				string baseMoney = elem.GetAttribute("baseMoney");
				string dam = elem.GetAttribute("dam");
				string acc = elem.GetAttribute("acc");
				string zoom = elem.GetAttribute("zoom");
				string therm = elem.GetAttribute("therm");
				string gunType = elem.GetAttribute("gunType");
				string clip = elem.GetAttribute("clip");
				string experces = elem.GetAttribute("experces");
				string failMoney = elem.GetAttribute("failMoney");
				string failExper = elem.GetAttribute("failExper");
				string protectNum = elem.GetAttribute("protectNum");
				
				// Only kill jobs read passNum, taskType, getCoin and des; the per-map job lists
				// below leave those fields unset.
				string passNum = elem.GetAttribute("passNum");
				string taskType = elem.GetAttribute("taskType");
				string mapTime = elem.GetAttribute("mapTime");
				string alertType = elem.GetAttribute("alertType");
				string enemyBlood = elem.GetAttribute("enemyBlood");
				string timeType = elem.GetAttribute("timeType");

				string coin = elem.GetAttribute("getCoin");
				
				
				
				string des = elem.GetAttribute("des");
				
				SmallMapStruct smms = new SmallMapStruct();
				smms.setExperces(experces);
				smms.setFailMoney(failMoney);
				smms.setFailExperces(failExper);
				smms.setProtectNum(protectNum);
				
				// passNum is stored as the kill count shown for the task and read back with
				// getKillTaskShowNum.
				smms.setKillTaskShowNum(passNum);
				
				
				
				smms.setMapTime(mapTime);
				smms.setGunType(gunType);
				
				smms.setInfo(info);
				smms.setTittle(tittle);
				smms.setPrompt(prompt);
				smms.setWinInfo(winInfo);
				smms.setLoseInfo(loseInfo);
				smms.setBaseMoney(baseMoney);
				smms.setDam(dam);
				smms.setAcc(acc);
				smms.setZoom(zoom);
				
				smms.setClip(clip);
				smms.setTherm(therm);
				
				smms.setTaskType(taskType);
				smms.setAlertType(alertType);
				
				smms.setEnemyBlood(enemyBlood);
				smms.setTimeType(timeType);
				
				smms.setCoin(coin);
				
				// des goes into the snip description field, the same field that sJob entries fill.
				smms.setSnipDes(des);
				
				
				// Ids are 1-based: id="1" goes to m_killJob[0].
				m_killJob[id-1] = smms;
			}catch(System.Exception e){
				Debug.Log("mapManage m_moneyJob  "+e.ToString());
			}
		}
		
		
		xmlnode = xmlelem.GetElementsByTagName("map");
		// This loop has no try, so any of these throws and stops the remaining maps from loading:
		// a missing or non-numeric bigMap, a value outside 1..5, or a map lacking one of the four
		// job headers. Maps stored before the failure stay.
		foreach (XmlNode element in xmlnode) {
			XmlElement elem = (XmlElement)element;
			
			
			
			// bigMap is 1-based: bigMap="2" ends up in m_map[1].
			int bigMap = int.Parse(elem.GetAttribute("bigMap"));
			
			MapStruct ms = new MapStruct();
			

			// The search is limited to this map's descendants, so each map needs its own mainJob
			// element with cast and max.
			XmlElement npcNumNode = (XmlElement)elem.GetElementsByTagName("mainJob")[0];
			
			ms.setMainCast(npcNumNode.GetAttribute("cast"));
			// Job arrays are created per map from max, so different maps can hold different
			// numbers of jobs.
			ms.m_mainJob = new SmallMapStruct[int.Parse(npcNumNode.GetAttribute("max"))];
			
			// mainJ entries fill ms.m_mainJob by id under the same 1..max rule as kJob, each
			// inside its own try.
			XmlNodeList xmlNode = elem.GetElementsByTagName("mainJ");
			
			foreach(XmlNode tem in xmlNode)
			{
				try{
					XmlElement e = (XmlElement)tem;
					int id = int.Parse(e.GetAttribute("id"));

					if(id < 1 || id > ms.m_mainJob.Length)
						continue;
					
					string info = e.GetAttribute("info");
					string tittle = e.GetAttribute("tittle");
					string prompt = e.GetAttribute("prompt");
					string winInfo = e.GetAttribute("winInfo");
					string loseInfo = e.GetAttribute("loseInfo");
					string baseMoney = e.GetAttribute("baseMoney");
					string dam = e.GetAttribute("dam");
					string acc = e.GetAttribute("acc");
					string zoom = e.GetAttribute("zoom");
					string clip = e.GetAttribute("clip");
					string therm = e.GetAttribute("therm");
					string gunType = e.GetAttribute("gunType");
					string experces = e.GetAttribute("experces");
					string failMoney = e.GetAttribute("failMoney");
					string failExper = e.GetAttribute("failExper");
					string protectNum = e.GetAttribute("protectNum");
					string mapTime = e.GetAttribute("mapTime");
					// The local named taskType holds the alertType attribute and is passed to
					// setAlertType; main jobs never call setTaskType.
					string taskType = e.GetAttribute("alertType");
					string enemyBlood = e.GetAttribute("enemyBlood");
					string timeType = e.GetAttribute("timeType");
					
					SmallMapStruct smms = new SmallMapStruct();
					smms.setExperces(experces);
					smms.setFailMoney(failMoney);
					smms.setFailExperces(failExper);
					smms.setProtectNum(protectNum);
					smms.setGunType(gunType);
					
					
					
					smms.setInfo(info);
					smms.setTittle(tittle);
					smms.setPrompt(prompt);
					smms.setWinInfo(winInfo);
					smms.setLoseInfo(loseInfo);
					smms.setBaseMoney(baseMoney);
					smms.setDam(dam);
					smms.setAcc(acc);
					smms.setZoom(zoom);
					
					smms.setClip(clip);
					smms.setTherm(therm);
					
					
					smms.setMapTime(mapTime);
					smms.setAlertType(taskType);
					
					smms.setEnemyBlood(enemyBlood);
					smms.setTimeType(timeType);
					
					ms.m_mainJob[id-1] = smms;
				}catch(System.Exception e){
					Debug.Log("mapManage  m_mainJob  "+e.ToString());
				}
			}

			// Money jobs: the moneyJob header supplies cast and max, and mJob entries fill
			// m_moneyJob with the same id rule.
			ms.setMoneyCast(((XmlElement)elem.GetElementsByTagName("moneyJob")[0]).GetAttribute ("cast"));
			ms.m_moneyJob = new SmallMapStruct[int.Parse(((XmlElement)elem.GetElementsByTagName("moneyJob")[0]).GetAttribute ("max"))];
			
			xmlNode = elem.GetElementsByTagName("mJob");
			
			foreach(XmlNode tem in xmlNode)
			{
				try{
					XmlElement e = (XmlElement)tem;
					int id = int.Parse(e.GetAttribute("id"));
					
					if(id < 1 || id > ms.m_moneyJob.Length)
						continue;
					
					
					string info = e.GetAttribute("info");
					string tittle = e.GetAttribute("tittle");
					string prompt = e.GetAttribute("prompt");
					string winInfo = e.GetAttribute("winInfo");
					string loseInfo = e.GetAttribute("loseInfo");
					string baseMoney = e.GetAttribute("baseMoney");
					string dam = e.GetAttribute("dam");
					string acc = e.GetAttribute("acc");
					string zoom = e.GetAttribute("zoom");
					string clip = e.GetAttribute("clip");
					string therm = e.GetAttribute("therm");
					string gunType = e.GetAttribute("gunType");
					string protectNum = e.GetAttribute("protectNum");
					string experces = e.GetAttribute("experces");
					string failMoney = e.GetAttribute("failMoney");
					string failExper = e.GetAttribute("failExper");
					string mapTime = e.GetAttribute("mapTime");
					string alertType = e.GetAttribute("alertType");
					string enemyBlood = e.GetAttribute("enemyBlood");
					string timeType = e.GetAttribute("timeType");
					SmallMapStruct smms = new SmallMapStruct();
					smms.setExperces(experces);
					smms.setFailMoney(failMoney);
					smms.setFailExperces(failExper);
					smms.setProtectNum(protectNum);
					smms.setGunType(gunType);
					
					smms.setInfo(info);
					smms.setTittle(tittle);
					smms.setPrompt(prompt);
					smms.setWinInfo(winInfo);
					smms.setLoseInfo(loseInfo);
					smms.setBaseMoney(baseMoney);
					smms.setDam(dam);
					smms.setAcc(acc);
					smms.setZoom(zoom);
					smms.setClip(clip);
					smms.setTherm(therm);
					smms.setMapTime(mapTime);
					smms.setAlertType(alertType);
					smms.setEnemyBlood(enemyBlood);
					smms.setTimeType(timeType);
					
					ms.m_moneyJob[id-1] = smms;
				}catch(System.Exception e){
					Debug.Log("mapManage m_moneyJob  "+e.ToString());
				}
			}


			
			// Snip jobs also read name and des into the snip name and description fields, which
			// the other map lists leave unset.
			ms.setSnipCast(((XmlElement)elem.GetElementsByTagName("snipJob")[0]).GetAttribute ("cast"));
			ms.m_snipJob = new SmallMapStruct[int.Parse(((XmlElement)elem.GetElementsByTagName("snipJob")[0]).GetAttribute ("max"))];
			xmlNode = elem.GetElementsByTagName("sJob");
			
			foreach(XmlNode tem in xmlNode)
			{
				try{
					XmlElement e = (XmlElement)tem;
					int id = int.Parse(e.GetAttribute("id"));
					
					if(id < 1 || id > ms.m_snipJob.Length)
						continue;
					
					
					string info = e.GetAttribute("info");
					string tittle = e.GetAttribute("tittle");
					string prompt = e.GetAttribute("prompt");
					string winInfo = e.GetAttribute("winInfo");
					string loseInfo = e.GetAttribute("loseInfo");
					string baseMoney = e.GetAttribute("baseMoney");
					string dam = e.GetAttribute("dam");
					string acc = e.GetAttribute("acc");
					string zoom = e.GetAttribute("zoom");
					string clip = e.GetAttribute("clip");
					string therm = e.GetAttribute("therm");
					string gunType = e.GetAttribute("gunType");
					string protectNum = e.GetAttribute("protectNum");
					string experces = e.GetAttribute("experces");
					string failMoney = e.GetAttribute("failMoney");
					string failExper = e.GetAttribute("failExper");
					string name = e.GetAttribute("name");
					string des = e.GetAttribute("des");
					string mapTime = e.GetAttribute("mapTime");
					string alertType = e.GetAttribute("alertType");
					string enemyBlood = e.GetAttribute("enemyBlood");
					string timeType = e.GetAttribute("timeType");
					
					SmallMapStruct smms = new SmallMapStruct();
					smms.setExperces(experces);
					smms.setFailMoney(failMoney);
					smms.setFailExperces(failExper);
					smms.setProtectNum(protectNum);
					smms.setGunType(gunType);
					
					smms.setInfo(info);
					smms.setTittle(tittle);
					smms.setPrompt(prompt);
					smms.setWinInfo(winInfo);
					smms.setLoseInfo(loseInfo);
					smms.setBaseMoney(baseMoney);
					smms.setDam(dam);
					smms.setAcc(acc);
					smms.setZoom(zoom);
					smms.setClip(clip);
					smms.setTherm(therm);
					
					smms.setSnipName(name);
					smms.setSnipDes(des);
					
					smms.setMapTime(mapTime);
					smms.setAlertType(alertType);
					smms.setEnemyBlood(enemyBlood);
					smms.setTimeType(timeType);
					
					ms.m_snipJob[id-1] = smms;
				}catch(System.Exception e){
					Debug.Log("mapManage m_snipJob  "+e.ToString());
				}
			}

			// Daily jobs mirror money jobs: a dailyJob header and dJob entries with ids 1..max.
			ms.setDailyCast(((XmlElement)elem.GetElementsByTagName("dailyJob")[0]).GetAttribute ("cast"));
			ms.m_dailyJob = new SmallMapStruct[int.Parse(((XmlElement)elem.GetElementsByTagName("dailyJob")[0]).GetAttribute ("max"))];
			xmlNode = elem.GetElementsByTagName("dJob");
			
			foreach(XmlNode tem in xmlNode)
			{
				try{
					XmlElement e = (XmlElement)tem;
					int id = int.Parse(e.GetAttribute("id"));
					
					if(id < 1 || id > ms.m_dailyJob.Length)
						continue;
					
					
					string info = e.GetAttribute("info");
					string tittle = e.GetAttribute("tittle");
					string prompt = e.GetAttribute("prompt");
					string winInfo = e.GetAttribute("winInfo");
					string loseInfo = e.GetAttribute("loseInfo");
					string baseMoney = e.GetAttribute("baseMoney");
					string dam = e.GetAttribute("dam");
					string acc = e.GetAttribute("acc");
					string zoom = e.GetAttribute("zoom");
					string clip = e.GetAttribute("clip");
					string therm = e.GetAttribute("therm");
					string gunType = e.GetAttribute("gunType");
					string protectNum = e.GetAttribute("protectNum");
					string experces = e.GetAttribute("experces");
					string failMoney = e.GetAttribute("failMoney");
					string failExper = e.GetAttribute("failExper");
					string mapTime = e.GetAttribute("mapTime");
					string alertType = e.GetAttribute("alertType");
					string enemyBlood = e.GetAttribute("enemyBlood");
					string timeType = e.GetAttribute("timeType");
					
					SmallMapStruct smms = new SmallMapStruct();
					smms.setExperces(experces);
					smms.setFailMoney(failMoney);
					smms.setFailExperces(failExper);
					smms.setProtectNum(protectNum);
					smms.setGunType(gunType);
					
					
					smms.setInfo(info);
					smms.setTittle(tittle);
					smms.setPrompt(prompt);
					smms.setWinInfo(winInfo);
					smms.setLoseInfo(loseInfo);
					smms.setBaseMoney(baseMoney);
					smms.setDam(dam);
					smms.setAcc(acc);
					smms.setZoom(zoom);
					smms.setClip(clip);
					smms.setTherm(therm);
					
					smms.setMapTime(mapTime);
					smms.setAlertType(alertType);
					smms.setEnemyBlood(enemyBlood);
					smms.setTimeType(timeType);
					
					ms.m_dailyJob[id-1] = smms;
				}catch(System.Exception e){
					Debug.Log("mapManage m_moneyJob  "+e.ToString());
				}
			}

			// The MapStruct is stored only after all four lists are built, and a repeated bigMap
			// replaces the earlier map.
			m_map[bigMap-1] = ms;
		}
	}
}
