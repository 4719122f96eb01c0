/*
 * Loads nickname bad words from XML "word" elements: trimmed, lowercased, with empty entries
 * dropped. isBadWords tests a lowercased name for any of them as a substring.
 */
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// 昵称敏感词
/// </summary>
public class BadWordsManage : TSingleton<BadWordsManage>
{
	private List<string> m_badWords = new List<string>();

	public void loadData(string fileName)
	{
		XmlDocument xmlDocument = FileManage.GetSystemFile(fileName);
		XmlNodeList xmlNodelist = xmlDocument.DocumentElement.GetElementsByTagName("word");
		// A reload replaces the whole list instead of adding to it.
		m_badWords.Clear();
		foreach (XmlNode node in xmlNodelist)
		{
			string word = ((XmlElement)node).GetAttribute("name").Trim();
			if (word.Length > 0)
			{
				m_badWords.Add(word.ToLower());
			}
		}
	}

	// 名字中包含任一敏感词（不分大小写）
	public bool isBadWords(string name)
	{
		// A null or empty name never counts as bad.
		if (string.IsNullOrEmpty(name))
		{
			return false;
		}
		string t_name = name.ToLower();
		foreach (string word in m_badWords)
		{
			// With the word "abc" stored, the name "xxABCyy" lowercases to "xxabcyy", which
			// contains it, so the result is true.
			if (t_name.Contains(word))
			{
				return true;
			}
		}
		return false;
	}
}
