/*
 * Fills a fixed array, sized by EnumAchievement.Achievement_enMax, with one AchievementItem per
 * XML "achievement" element, indexed by the element's id attribute.
 */
using System;
using UnityEngine;
using System.Xml;

/// <summary>
/// 成就表，按成就id（从0开始）存放
/// </summary>
public class AchievementManage : TSingleton<AchievementManage>
{
	public AchievementItem[] m_achievement = new AchievementItem[(int)EnumAchievement.Achievement_enMax];

	public void loadData(string fileName)
	{
		XmlDocument xmlDocument = FileManage.GetSystemFile(fileName);
		XmlNodeList xmlNodelist = xmlDocument.DocumentElement.GetElementsByTagName("achievement");
		foreach (XmlNode node in xmlNodelist)
		{
			// A failure in one element is logged and only that element is skipped; its slot keeps
			// whatever it held before.
			try
			{
				XmlElement xmlElementNode = (XmlElement)node;
				int id = int.Parse(xmlElementNode.GetAttribute("id"));
				// An id outside 0..Length-1 is ignored. A repeated id overwrites the item loaded
				// earlier.
				if (id < 0 || id >= m_achievement.Length)
				{
					continue;
				}
				AchievementItem item = new AchievementItem();
				item.setData(xmlElementNode);
				m_achievement[id] = item;
			}
			catch (Exception ex)
			{
				Debug.Log(ex.ToString());
			}
		}
	}
}
