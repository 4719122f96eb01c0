/*
 * Fills m_IapName from an XML system file. Each iap element's id picks the slot, and its baidu,
 * lx, kp and xiaomi attributes become a new IapNameStruct stored there.
 */
using System;
using UnityEngine;
using System.Xml;

/// <summary>
/// 各渠道计费点代码，下标为商品id（0开始，A01..A29）
/// </summary>
public class BuyCodeManage : TSingleton<BuyCodeManage>
{
	public IapNameStruct[] m_IapName = new IapNameStruct[29];

	public void loadData(string fileName)
	{
		XmlDocument xmlDocument = FileManage.GetSystemFile(fileName);
		XmlNodeList xmlNodelist = xmlDocument.DocumentElement.GetElementsByTagName("iap");
		foreach (XmlNode node in xmlNodelist)
		{
			XmlElement xmlElementNode = (XmlElement)node;
			// A missing or non-numeric id makes int.Parse throw and ends the load. Ids outside
			// 0..28 are skipped, a repeated id replaces the earlier entry, and slots never listed
			// stay null.
			int id = int.Parse(xmlElementNode.GetAttribute("id"));
			if (id < 0 || id >= m_IapName.Length)
			{
				continue;
			}
			IapNameStruct iap = new IapNameStruct();
			iap.m_baiDu = xmlElementNode.GetAttribute("baidu");
			iap.m_lx = xmlElementNode.GetAttribute("lx");
			iap.m_kp = xmlElementNode.GetAttribute("kp");
			iap.m_xiaoMi = xmlElementNode.GetAttribute("xiaomi");
			m_IapName[id] = iap;
		}
	}
}

public class IapNameStruct
{
	public string m_baiDu;
	public string m_lx;
	public string m_kp;
	public string m_xiaoMi;

	public string getBaiDu()
	{
		return m_baiDu;
	}

	public string getLX()
	{
		return m_lx;
	}

	public string getKP()
	{
		return m_kp;
	}

	public string getXiaoMi()
	{
		return m_xiaoMi;
	}
}
