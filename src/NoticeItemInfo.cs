/*
 * Builds one notice from string fields. Type and status become a number and a flag, the type picks
 * a button tint, and the two body texts are stored for parseWrite to split on '#'. NoticeDataGet
 * holds the reward amounts attached to a notice, parsed from strings.
 */
using UnityEngine;

public class NoticeItemInfo {

	public string key;
	public bool bLoaded;
	public string ID;
	public string tittleStr;
	public int nType;
	/// <summary>
	/// True when the status string is "0". NoticeLeftBtn shows this as the new marker, and
	/// NoticeManage uses it to enable the claim button.
	/// </summary>
	public bool bStatus;
	public Color colorBtn;
	public string mainTittleStr;
	public string firstWriteStr;
	public string secondWriteStr;
	public bool bGetGoods;
	public NoticeDataGet noticeGet;

	/// <summary>
	/// Button tints for types 0, 1 and 2. Any other type leaves colorBtn at its default value.
	/// </summary>
	Color color_0 = new Color (169 / 255f, 230 / 255f, 1);
	Color color_1 = new Color (165 / 255f, 229 / 255f, 165 / 255f) ;
	Color color_2 = new Color (1, 231 / 255f, 169 / 255f);

	public NoticeItemInfo(string id, string tittle, string type, string status, string mainTittle = null, 
	     string firstWrite = null, string secondWrite = null, string getGoods = null, NoticeDataGet data = null)
	{
		ID = id;
		tittleStr = tittle;
		// int.Parse throws if type or status is not numeric.
		nType = int.Parse (type);
		int nStatus = int.Parse (status);
		if(nStatus == 0)
			bStatus = true;
		else{
			bStatus = false;
		}
		if(nType == 0)
		{
			colorBtn = color_0;
		}else if(nType == 1)
		{
			colorBtn = color_1;
		}else if(nType == 2)
		{
			colorBtn = color_2;
		}
		mainTittleStr = mainTittle;
		firstWriteStr = firstWrite;
		secondWriteStr = secondWrite;
		// bGetGoods is true only for exactly "1". A null or empty value leaves it false.
		if (!string.IsNullOrEmpty (getGoods))
			bGetGoods = getGoods.Equals ("1") ? true : false;
		noticeGet = data;
	}

	public string[] parseWrite(int nParam)
	{
		// 1 selects the first text and 2 the second. For example, "Head#a#b" splits to
		// {"Head","a","b"}, and NoticeManage treats index 0 as a heading. Returns null for any
		// other number or when the selected text is empty.
		if(nParam == 1)
		{
			if(!string.IsNullOrEmpty(firstWriteStr))
				return firstWriteStr.Split('#');
		}else if(nParam == 2)
		{
			if(!string.IsNullOrEmpty(secondWriteStr))
				return secondWriteStr.Split('#');
		}
		return null;
	}

}

public class NoticeDataGet
{

	public int m_money;
	
	public int m_coin;
	
	public int m_targetfind;
	
	public int m_bombNum;
	
	public int m_slowTime;
	
	public int m_specialBullet;
	
	public int m_libao;
	
	public int m_Energy;
	
	public string m_gun;
	
	/// <summary>
	/// Every amount except gun goes through int.Parse, which throws on non-numeric or null input.
	/// </summary>
	public NoticeDataGet(string money, string coin, string targetfind, string bombNum, string slowTime, string specialBullet, string libao, string Energy,
	                     string gun)
	{
		m_money = int.Parse (money);
		m_coin = int.Parse (coin);
		m_targetfind = int.Parse (targetfind);
		m_bombNum = int.Parse (bombNum);
		m_slowTime = int.Parse (slowTime);
		m_specialBullet = int.Parse (specialBullet);
		m_libao = int.Parse (libao);
		m_Energy = int.Parse (Energy);
		m_gun = gun;
	}
}
