/*
 * Holds one enemy's tuning values and state, which other scripts read: EnemyHealth reads
 * m_isTakeMoto, m_runOutOfMoto, m_count and m_isCanBeMedic. Its methods set the animator's
 * "states" parameter for seated moto poses and turn navigation back on when a rider gets off. It
 * also runs two timers: a sign progress that fills while m_isSignOn is true and becomes permanent
 * at m_signMaxTime, and a blood-display window that starts when m_isBloodShow is set.
 */
using System;
using SWS;
using UnityEngine;

public class Enemy : MonoBehaviour
{
	public bool m_hasTestDeath;

	public Material m_enemyMaterial;

	public int m_enemyArmoredHat = 1;

	public EnemyTypeEnum m_enemyType;

	public bool m_enemyArmoredHead;

	public bool m_enemyArmoredFace;

	public bool m_enemyArmoredBody;

	public int m_KillMapEnemyArmored;

	public bool m_isAutoBorn;

	[NonSerialized]
	public Animator m_animator;

	[NonSerialized]
	public Transform m_selfTransform;

	[NonSerialized]
	public Transform m_playerTransform;

	protected navMove m_navMove;

	protected NavMeshAgent m_agent;

	public EnemyShoot m_shoot;

	public string m_patrolWayName;

	public string m_fightWayName;

	protected float backTime;

	protected Messages m_mes;

	[NonSerialized]
	protected int m_states;

	public FightMoveStates m_shootingStates;

	public float m_shootRunSpeed = 2f;

	protected float m_patrolRunSpeed = 0.5f;

	protected float m_castBloodWalkSpeed = 1.8f;

	protected int m_standInBunker;

	protected int m_standKnife;

	[NonSerialized]
	public int m_count;

	public bool m_sitOrStandShoot;

	public int m_shootNum = 1;

	public bool m_isContainBomb;

	public bool m_autoBomb;

	protected bool m_isYawn;

	public float m_bornStandTime = 1f;

	protected float m_yawnStartTime = 15f;

	protected float m_yawnTime = 2f;

	protected float m_turnTime = 2f;

	public float m_pshootingStayTime = 0.5f;

	protected float m_pshootingLookTime = 1f;

	public float m_pshootingStaySit = 2f;

	public float m_firstToBunkerStandTime = 1f;

	public float m_bunkerSitTime = 2f;

	public float m_bunkerStandTime = 1f;

	protected float m_shootTing = 1f;

	protected float m_bunkerAfterShootStandTime = 2f;

	protected float m_beforKnifeStandTime = 2f;

	protected float m_KnifeTime = 2f;

	protected float m_afterKnifeStandTime = 2f;

	public float m_notShootEnemyShootTime = 30f;

	public bool m_isShoot = true;

	public bool m_patrolOrSit = true;

	public float m_patrolsitTime = 2f;

	public float m_patrolstandTime = 3f;

	public float m_findPlayerStayTime = 5f;

	public float m_shootTime = 10f;

	public bool m_isCanFindPlayer = true;

	public EnemyHealth m_enemyHealth;

	public float m_openAimTime = 2f;

	public int m_enemyLevel = 1;

	public float m_killPeopleTime = 2f;

	public bool m_interrupt;

	private float m_signMaxTime = 2.5f;

	public bool m_reStart;

	protected bool m_isCastMove;

	public int m_DeadAnimation = -1;

	public bool m_isCanBeMedic = true;

	public Transform m_woundedTransform;

	public int m_bombNum;

	public bool m_isStandInit;

	public int m_bornId;

	public bool m_isTakeMoto;

	public bool m_runOutOfMoto;

	public GameObject m_enemyGunObj;

	public bool m_isBossLevel_Liu;

	public bool m_isFirstEnd;

	public int m_signLevel;

	private float m_signStartTime;

	private float m_signLastTime;

	private float m_signEndTime;

	public bool m_isSigned;

	private bool _isSignOn;

	private float m_BloodStartTime;

	private bool _isBloodShow;

	public int m_HeavyEnemyCount = -1;

	public bool m_bFallDown = true;

	public bool m_isOnTheTrain;

	public AudioClip m_bombAudio;

	/// <summary>
	/// Hands the virtual init to navMove as its initEnemyHandler. Skipped when m_navMove is unset.
	/// </summary>
	public void addToNavMove()
	{
		if ((bool)m_navMove)
		{
			m_navMove.initEnemyHandler = init;
		}
	}

	public virtual void init()
	{
	}

	/// <summary>
	/// Turns a mounted rider into a walking enemy. m_runOutOfMoto is what EnemyHealth checks when
	/// it chooses between on-foot and mounted hit animations.
	/// </summary>
	public void dorunOutOf()
	{
		if ((bool)m_agent)
		{
			m_agent.enabled = true;
		}
		if ((bool)m_navMove)
		{
			m_navMove.enabled = true;
		}
		if (m_enemyGunObj != null)
		{
			m_enemyGunObj.SetActive(value: true);
		}
		m_runOutOfMoto = true;
	}

	/// <summary>
	/// Acts only for riders. It hides the gun and sets the seated state, 20.
	/// </summary>
	public void doSitPatrol()
	{
		if (m_isTakeMoto)
		{
			if (m_enemyGunObj != null)
			{
				m_enemyGunObj.SetActive(value: false);
			}
			m_animator.SetInteger("states", 20);
		}
	}

	public void doSitLook()
	{
		m_animator.SetInteger("states", 21);
	}

	public void doSitEsc()
	{
		m_animator.SetInteger("states", 22);
	}

	/// <summary>
	/// Returns a value from 0 to 1. Once the enemy is signed it always returns 1. The first time
	/// progress reaches the max, this getter sets m_isSigned and reports the enemy to Player.
	/// </summary>
	public float m_signPercent
	{
		get
		{
			if (m_isSigned)
			{
				return 1f;
			}
			float num = 0f;
			if (m_isSignOn)
			{
				num = Time.time - m_signStartTime;
				if (num >= m_signMaxTime)
				{
					m_isSigned = true;
					Player.getInstance.addSignX(this);
					return 1f;
				}
				return num / m_signMaxTime;
			}
			// This reduces to m_signEndTime - m_signStartTime, the progress held at switch-off.
			// For example, start 10 and end 11.5 give 1.5 / 2.5 = 0.6.
			num = Time.time - m_signStartTime - (Time.time - m_signEndTime);
			if (num > 0f)
			{
				return num / m_signMaxTime;
			}
			return 0f;
		}
	}

	public bool m_isSignOn
	{
		get
		{
			return _isSignOn;
		}
		set
		{
			// Once the enemy is signed, switching the sign on or off no longer has any effect.
			if (!m_isSigned)
			{
				if (value)
				{
					if (!_isSignOn)
					{
						_isSignOn = true;
						m_signStartTime = Time.time;
						// After a gap shorter than the held progress, part of it is kept, losing
						// one second per second off. Example: on at 10, off at 12, on again at
						// 12.5 gives a start of 12.5 - (2 - 0.5) = 11, so 1.5 s is kept.
						if (m_signEndTime != 0f && m_signEndTime - m_signLastTime > m_signStartTime - m_signEndTime)
						{
							m_signStartTime -= m_signEndTime - m_signLastTime - (m_signStartTime - m_signEndTime);
						}
					}
				}
				else if (_isSignOn)
				{
					_isSignOn = false;
					m_signLastTime = m_signStartTime;
					m_signEndTime = Time.time;
				}
			}
		}
	}

	public bool m_isBloodShow
	{
		get
		{
			return _isBloodShow;
		}
		set
		{
			if (value)
			{
				m_BloodStartTime = Time.time + 3f;
			}
			_isBloodShow = value;
		}
	}

	/// <summary>
	/// True during the 3-second window. After it, true only when health is at or below 10% of
	/// m_bloodMax, which also clears the show flag.
	/// </summary>
	public bool m_isBloodTime
	{
		get
		{
			if (m_BloodStartTime < Time.time)
			{
				if (m_enemyHealth.Blood / m_enemyHealth.m_bloodMax > 0.1f)
				{
					return false;
				}
				_isBloodShow = false;
				return true;
			}
			return true;
		}
	}

	/// <summary>
	/// True from 0.2 s after m_isBloodShow was last set true, because the deadline sits 3 s after
	/// that moment.
	/// </summary>
	public bool HeartBeat => Time.time + 2.8f > m_BloodStartTime;
}
