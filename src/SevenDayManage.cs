/*
 * Fills the seven daily reward slots from an XML system file. Each Goods element with a day from 1
 * to 7 becomes a SevenDayItem at index day-1, and a later element for the same day replaces an
 * earlier one. Elements that fail to parse are logged and skipped while the loop continues.
 */
using UnityEngine;
using System;
using System.Xml;

public class SevenDayManage : TSingleton<SevenDayManage>
{
    public SevenDayItem[] m_sevenDay = new SevenDayItem[7];

    public void loadData(String fileName)
    {
        XmlDocument doc = FileManage.GetSystemFile(fileName);
        XmlElement root = doc.DocumentElement;
        XmlNodeList nodes = root.GetElementsByTagName("Goods");
        foreach (XmlNode node in nodes)
        {
            try
            {
                XmlElement goodsNode = (XmlElement)node;
                int day = int.Parse(goodsNode.GetAttribute("day"));
                if (day < 1 || day > 7)
                {
                    continue;
                }
                SevenDayItem item = new SevenDayItem();
                item.m_day = day;
                int num = int.Parse(goodsNode.GetAttribute("goodNum"));
                item.m_count = num;
                // A goodNum above 3 throws inside the try, so that day is logged and not stored.
                for (int i = 1; i <= num; i++)
                {
                    String goodid = goodsNode.GetAttribute("goods" + i + "Id");
                    String goodnum = goodsNode.GetAttribute("goods" + i + "Num");
                    item.m_goods[i - 1] = new SevenDayGoodsItem(goodid, goodnum);
                }
                m_sevenDay[day - 1] = item;
            }
            catch (Exception ex)
            {
                Debug.Log(ex.ToString());
            }
        }
    }
}
