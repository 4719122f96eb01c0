/*
 * Loads per-map talk text from an XML file into m_mapTalk. For each map element, loadData builds a
 * MapTalkData. The max attribute of the first mainJob and snipJob elements sizes its two arrays.
 * These are filled from the mainJ and sJob entries by their 1-based id, and each entry's talkN
 * attributes become one TalkData. A parse error inside an entry is logged and skips only that
 * entry, while errors at map level leave loadData.
 */
using System;
using System.Xml;
using UnityEngine;

public class MapTalkData
{
    public TalkData[] m_mainTalk;
    public TalkData[] m_snipTalk;
}

public class TalkData
{
    public string[] m_talk;
    public int m_num;
}

public class MapTalkDataManage : TSingleton<MapTalkDataManage>
{
    /// <summary>
    /// Holds four maps, so bigMap must be 1 to 4, or the store at the end of loadData throws
    /// outside any try.
    /// </summary>
    public MapTalkData[] m_mapTalk = new MapTalkData[4];

    public void loadData(string fileName)
    {
        XmlDocument doc = FileManage.GetSystemFile(fileName);

        XmlElement root = doc.DocumentElement;
        XmlNodeList objectList = root.GetElementsByTagName("map");

        foreach (XmlNode node in objectList)
        {
            XmlElement element = (XmlElement)node;
            int mapId = int.Parse(element.GetAttribute("bigMap"));

            // If no mainJob element exists, the indexer gives null and GetAttribute throws.
            XmlElement LA = (XmlElement)element.GetElementsByTagName("mainJob")[0];
            MapTalkData data = new MapTalkData();
            data.m_mainTalk = new TalkData[int.Parse(LA.GetAttribute("max"))];

            // GetElementsByTagName matches all descendants, not only direct children.
            XmlNodeList objectList2 = element.GetElementsByTagName("mainJ");

            foreach (XmlNode objNode2 in objectList2)
            {
                try
                {
                    TalkData TD = new TalkData();

                    XmlElement objE2 = (XmlElement)objNode2;

                    int tIndex = int.Parse(objE2.GetAttribute("id"));

                    // With max="3", ids 1 to 3 fill indexes 0 to 2, while ids 0 or 4 are skipped
                    // and their slots stay null.
                    if (tIndex < 1 || tIndex > data.m_mainTalk.Length)
                        continue;

                    int talkNum = int.Parse(objE2.GetAttribute("talkNum"));

                    TD.m_num = talkNum;
                    // When talkNum is zero or negative, m_talk stays null but m_num keeps the
                    // value.
                    if (talkNum > 0)
                    {
                        TD.m_talk = new string[talkNum];

                        for (int i = 0; i < talkNum; i++)
                        {
                            // When talkNum is 2, this reads talk1 and talk2, and a missing
                            // attribute yields an empty string.
                            TD.m_talk[i] = objE2.GetAttribute("talk" + (i + 1));
                        }
                    }

                    // A repeated id overwrites the earlier entry.
                    data.m_mainTalk[tIndex - 1] = TD;
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());
                }
            }

            // The same steps repeat for snipJob and sJob into m_snipTalk.
            LA = (XmlElement)element.GetElementsByTagName("snipJob")[0];
            data.m_snipTalk = new TalkData[int.Parse(LA.GetAttribute("max"))];

            objectList2 = element.GetElementsByTagName("sJob");

            foreach (XmlNode objNode2 in objectList2)
            {
                try
                {
                    TalkData TD = new TalkData();

                    XmlElement objE2 = (XmlElement)objNode2;

                    int tIndex = int.Parse(objE2.GetAttribute("id"));

                    if (tIndex < 1 || tIndex > data.m_snipTalk.Length)
                        continue;

                    int talkNum = int.Parse(objE2.GetAttribute("talkNum"));

                    TD.m_num = talkNum;
                    if (talkNum > 0)
                    {
                        TD.m_talk = new string[talkNum];

                        for (int i = 0; i < talkNum; i++)
                        {
                            TD.m_talk[i] = objE2.GetAttribute("talk" + (i + 1));
                        }
                    }

                    data.m_snipTalk[tIndex - 1] = TD;
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());
                }
            }

            // A later map with the same bigMap replaces the earlier one.
            m_mapTalk[mapId - 1] = data;
        }
    }
}
