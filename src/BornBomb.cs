/*
 * While m_isBornSky is set, Update runs one timed air strike. It fixes the end m_bornTime seconds
 * ahead and drops a bomb at once, then drops one every m_spaceTime until the end passes and the
 * flag clears. Each drop clones m_skyBomb m_height above a random living non-hostage enemy and
 * aims its SkyBomb at that enemy. getInstance finds the component in the scene or makes one.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 空袭：m_isBornSky 置位后，在持续时间内每隔一段时间向一个活着的敌人头顶投下炸弹，结束后清除标志
/// </summary>
public class BornBomb : MonoBehaviour
{
	public GameObject m_skyBomb;		//带 SkyBomb 与 EnemyBomb 的炸弹
	public float m_height = 30f;		//投放高度
	public float m_spaceTime = 1f;		//投放间隔
	public float m_bornTime = 10f;		//持续时间
	public bool m_isBornSky;
	/// <summary>
	/// Below zero means no strike is timed. Update resets it whenever the flag is off, so each new
	/// strike gets its full duration.
	/// </summary>
	private float m_endTime = -1f;
	private float m_nextTime;
	private static BornBomb instance;

	public static BornBomb getInstance
	{
		get
		{
			if (instance == null)
			{
				instance = (BornBomb)FindObjectOfType(typeof(BornBomb));
				if (instance == null)
				{
					instance = new GameObject("BornBomb").AddComponent<BornBomb>();
				}
			}
			return instance;
		}
	}

	void Update()
	{
		if (!m_isBornSky)
		{
			m_endTime = -1f;
			return;
		}
		if (m_endTime < 0f)
		{
			m_endTime = Time.time + m_bornTime;
			// With the defaults of 10 s and 1 s, bombs fall at about 0, 1, … 10 s, so up to eleven
			// drops as frame timing allows.
			m_nextTime = Time.time;
		}
		if (Time.time > m_endTime)
		{
			m_isBornSky = false;
			return;
		}
		if (Time.time >= m_nextTime)
		{
			m_nextTime = Time.time + m_spaceTime;
			bornSky();
		}
	}

	// 人质不炸
	private void bornSky()
	{
		if (m_skyBomb == null || EnemyController.getInstance == null)
		{
			return;
		}
		List<Enemy> t_enemies = new List<Enemy>();
		foreach (Enemy enemy in EnemyController.getInstance.Enemies.Values)
		{
			if (enemy != null && enemy.m_enemyType != EnemyTypeEnum.Person && enemy.m_enemyHealth != null && !enemy.m_enemyHealth.m_IsDeath)
			{
				t_enemies.Add(enemy);
			}
		}
		if (t_enemies.Count == 0)
		{
			return;
		}
		Transform t_target = t_enemies[Random.Range(0, t_enemies.Count)].transform;
		GameObject t_obj = Instantiate(m_skyBomb, t_target.position + Vector3.up * m_height, Quaternion.identity) as GameObject;
		SkyBomb t_sky = t_obj.GetComponentInChildren<SkyBomb>();
		if (t_sky != null)
		{
			t_sky.m_TargetTransform = t_target;
		}
	}
}
