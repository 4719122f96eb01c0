/*
 * Keeps statistics for one run at a time. playGame counts a play and starts a fresh CollectItem,
 * and the game adds to that item during play. sucGame or faildGame then sends it once to
 * TalkingDataGA as the CollectData event with a result field and logs the session totals.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡统计：每局一条记录，结束时上报一次
/// </summary>
public class CollectData : TSingleton<CollectData>
{
	public CollectItem m_collect;
	private int m_playNum;
	private int m_sucNum;
	private int m_faildNum;

	public void playGame()
	{
		m_playNum++;
		m_collect = new CollectItem();
	}

	public void sucGame()
	{
		endGame(true);
	}

	public void faildGame()
	{
		endGame(false);
	}

	// 失败后再退出或重开不重复统计
	private void endGame(bool isSuc)
	{
		// Before the first playGame there is no item. After the first end, m_isEnd turns every
		// later end of the same run into a no-op.
		if (m_collect == null || m_collect.m_isEnd)
		{
			return;
		}
		m_collect.m_isEnd = true;
		if (isSuc)
		{
			m_sucNum++;
		}
		else
		{
			m_faildNum++;
		}
		Dictionary<string, object> dic = m_collect.getInfo();
		dic.Add("result", isSuc ? "suc" : "faild");
		TalkingDataGA.OnEvent("CollectData", dic);
		Debug.Log("CollectData play:" + m_playNum + " suc:" + m_sucNum + " faild:" + m_faildNum);
	}
}

/// <summary>
/// 一局的数据
/// </summary>
public class CollectItem
{
	public bool m_isEnd;
	/// <summary>
	/// Taken when the item is built, which is at playGame. getInfo reports whole seconds since
	/// then, so 75.9 s is sent as 75.
	/// </summary>
	private float m_startTime = Time.time;
	private int m_bullet;
	private int m_clip;
	private int m_kill;
	private int m_person;
	private int m_head;
	private int m_body;
	private int m_bomb;
	private int m_special;
	private int m_noAim;
	private int m_endOfSecond;
	private float m_maxDistance;

	public void addBullet()
	{
		m_bullet++;
	}

	public void changeClip()
	{
		m_clip++;
	}

	public void addKillBody(int num)
	{
		m_body += num;
	}

	public void setBomb(float distance)
	{
		m_bomb++;
		m_maxDistance = Mathf.Max(m_maxDistance, distance);
	}

	public void setEndofSecond()
	{
		m_endOfSecond++;
	}

	/// <summary>
	/// Hostages add to person instead of kill, while head, special, no-aim and distance count for
	/// every kind of target.
	/// </summary>
	public void addEnemyKill(EnemyTypeEnum type, enGunInfoType gunType, EnumDeath death, float distance, bool opMater, bool specialBullet, bool gunAim)
	{
		if (type == EnemyTypeEnum.Person)
		{
			m_person++;
		}
		else
		{
			m_kill++;
		}
		if (death == EnumDeath.KillHeadDeath)
		{
			m_head++;
		}
		if (specialBullet)
		{
			m_special++;
		}
		if (!gunAim)
		{
			m_noAim++;
		}
		// Shared with setBomb, so maxDistance is the farthest of any kill or bomb.
		m_maxDistance = Mathf.Max(m_maxDistance, distance);
	}

	public Dictionary<string, object> getInfo()
	{
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add("time", (int)(Time.time - m_startTime));
		dic.Add("bullet", m_bullet);
		dic.Add("clip", m_clip);
		dic.Add("kill", m_kill);
		dic.Add("person", m_person);
		dic.Add("head", m_head);
		dic.Add("body", m_body);
		dic.Add("bomb", m_bomb);
		dic.Add("special", m_special);
		dic.Add("noAim", m_noAim);
		dic.Add("endOfSecond", m_endOfSecond);
		dic.Add("maxDistance", (int)m_maxDistance);
		return dic;
	}
}
