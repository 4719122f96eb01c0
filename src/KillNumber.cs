/*
 * Shows the mission text followed by the live kill count. On daily and money maps, the
 * underscore-separated pieces of the map info are joined and the colour tags and label prefixes
 * are stripped. On other maps the prompt info is used as it is.
 */
using UnityEngine;
using System;

public class KillNumber : MonoBehaviour {
	
	public UILabel m_show;
	public bool m_bUpdateNum = true;

	private string m_strInfo;

	// Use this for initialization
	void Start () {

		MapType type = JFPlayerData.Instance.getStartGameType();

		if (type == MapType.DailyMap || type == MapType.MoneyMap)
		{
			string str = JFPlayerData.Instance.getMapInfo ();
			string[] strs = str.Split(new char[]{'_'});
			for (int i = 0; i < strs.Length;i++)
			{
				m_strInfo +=strs[i];
			}
			//每日任务
			m_strInfo = m_strInfo.Replace("[68DA69]",string.Empty);
			m_strInfo = m_strInfo.Replace("[-]",string.Empty);
			m_strInfo = m_strInfo.Replace("任务描述：",string.Empty);
			m_strInfo = m_strInfo.Replace("任务：",string.Empty);
		}
		else
			m_strInfo = JFPlayerData.Instance.getPromptInfo();

		m_show.text = m_strInfo;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Clearing m_bUpdateNum keeps the text set in Start, without the count.
		if(m_bUpdateNum)
			m_show.text = m_strInfo + GameDataControl.getInstance.killNumberStr();

	}
}
