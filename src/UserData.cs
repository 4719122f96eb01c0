/*
 * Plain data holders. UserData keeps the player's currencies, items, job progress and owned guns
 * as strings, and UserDataGet holds mail, version and a list of awards.
 */
using System.Collections.Generic;
using System;


public class UserData
{
	/// <summary>
	/// An owned gun, with its id, type and level kept as strings.
	/// </summary>
	public struct UserGunInfo
	{
		public String m_gunId;
		public String m_gunType;
		public String m_gunLevel;
	}
	public String m_money;
	public String m_coin;
	public String m_rmb;
	public String m_targetfind;
	public String m_bombNum;
	public String m_slowTime;
	public String m_specialBullet;
	public String m_region;
	public String m_mainJob;
	public String m_snipJob;
	public String m_killJob;
	public String m_UDID;
	public String m_level;
	public String m_backdata;
    public String m_invitecode;
    public String m_invitenum;
    public String m_invitelevel;
	public List<UserGunInfo> m_GunList = new List<UserGunInfo>();
	public UserData()
	{}
}

public class UserDataGet
{
	/// <summary>
	/// One award entry: item counts as ints, with the gun and message as strings.
	/// </summary>
	public struct UserAward
	{
		public String m_awardId;
		public int m_awardCount;
		public int m_money;
		public int m_coin;
		public int m_targetfind;
		public int m_bombNum;
		public int m_slowTime;
		public int m_specialBullet;
		public int m_libao;
        public int m_Energy;
        public String m_gun;
        public String m_dicMessage;
	}
 
	public String m_mail;
	public String m_version;
	public bool m_bGetAward;
    public List<UserAward> m_UserAward = new List<UserAward>();
	
	public UserDataGet()
	{}
}
