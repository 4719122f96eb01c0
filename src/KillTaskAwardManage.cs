/*
 * Loads kill-task awards from a system XML file into m_killAward. The first awards element gives
 * the count, and each award element becomes a KillTaskAwardStruct holding up to goodsNum
 * type/count pairs.
 */
using UnityEngine;
using System.Xml;

public class KillTaskAwardManage : TSingleton<KillTaskAwardManage> {

	public KillTaskAwardStruct[] m_killAward = null;
	
	
	public KillTaskAwardManage(){
		
	}
	
	public void loadData(string fileName){
		
		XmlDocument xmldoc;
		
		XmlElement xmlelem ;
		
		xmldoc = FileManage.GetSystemFile(fileName);
		
		xmlelem = xmldoc.DocumentElement;
		
		XmlNodeList xmlnode = xmlelem.GetElementsByTagName("awards");
		
		int m_killAwardCount = 0;
		// With no awards element the count stays 0, m_killAward stays null, and the loop below
		// stops before storing anything.
		if(xmlnode != null && xmlnode.Count>0){
			
			
			XmlElement e = (XmlElement)xmlnode[0];
			m_killAwardCount = int.Parse(e.GetAttribute("num"));
			m_killAward = new KillTaskAwardStruct[m_killAwardCount];
		}
		
		xmlnode = xmlelem.GetElementsByTagName("award");
		
		int index =0;
		foreach (XmlNode element in xmlnode) {
			
			// Award elements beyond num are ignored: with num="2" only the first two are kept.
			if(index >= m_killAwardCount)
				break;
			
			XmlElement elem = (XmlElement)element;
			
			string id = elem.GetAttribute("id");
			string num = elem.GetAttribute("num");
			int leftType = int.Parse(elem.GetAttribute("leftType"));
			string goodsNum = elem.GetAttribute("goodsNum");//项的个数
			
			KillTaskAwardStruct award = new KillTaskAwardStruct();
			award.m_id = int.Parse(id);
			award.m_leftType = leftType;
			award.setLimitNum(num);
			award.setGoodsNum(goodsNum);
			
			// Attributes are numbered from 1 (goodsType1, goodsTypeNum1, and so on). A goodsNum
			// above four runs past the four-slot m_award array and throws.
			for(int i=0;i<int.Parse(goodsNum);i++){
				
				string goodsType = elem.GetAttribute("goodsType"+(i+1));
				string goodsTypeNum = elem.GetAttribute("goodsTypeNum"+(i+1));
				
				KeyValueStruct kvs = new KeyValueStruct();
				kvs.setMapType(goodsType);
				kvs.setMapValue(goodsTypeNum);
				
				award.m_award[i] = kvs;
			}
			
			
			m_killAward[index++] = award;
		}
	}
	
}
