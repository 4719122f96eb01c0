/*
 * Tracks an enemy's health and runs its hit and death sequence, with CastBlood as the entry point.
 * A survivable hit plays a flinch on animator layer 1 and pauses navMove, and Update resumes it
 * when the clip ends. A lethal hit records stats, clears the player's markers for this enemy and
 * calls EnemyDying. That picks a death animation, spawns an auto bomb and assigns a medic. About a
 * second later, Update starts calling EnemyDead each frame until the object is destroyed.
 * TestCastBlood predicts a kill without changing health.
 */
using System.Collections.Generic;
using SWS;
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
	private bool m_hasTest;

	public float m_bloodMax;

	private float m_blood;

	private Animator m_animator;

	public bool m_isDeadSet;

	private bool m_dead;

	private int m_hitType;

	private Enemy m_enemy;

	public BornEnemy m_born;

	public BornEnemy m_takeMotoBorn;

	private navMove m_navMove;

	private EnemyShoot m_shoot;

	private float backTime;

	private bool m_isPlayEndCastBlood;

	private bool m_isBorn;

	public bool m_IsDeath;

	public bool m_isPlayingCast;

	public float m_time = 10f;

	public GameObject m_obj;

	public GameObject m_bomb;

	public AudioClip[] m_audios;

	private AudioSource m_as;

	private float m_deadTime = -1f;

	public bool m_isCastBlood;

	private EnemyBoxDel m_boxDel;

	private EnemySet m_enemySet;

	public bool isDeadAudio;

	public Transform m_selfBody;

	public BoxCollider m_BombBox;

	public bool m_motoStop;

	private bool _isZhiliao;

	private GameObject _zhiliao;

	private bool hasPlayDeath;

	private bool m_oldState;

	private bool m_isPauseState;

	public float Blood
	{
		get
		{
			return m_blood;
		}
		set
		{
			m_blood = value;
		}
	}

	private void Start()
	{
		// Both the starting health and m_bloodMax come from the map's blood value. Enemy's 10%
		// check divides by m_bloodMax.
		Blood = JFPlayerData.Instance.getMapBlood();
		m_bloodMax = Blood;
		m_animator = GetComponent<Animator>();
		m_boxDel = GetComponent<EnemyBoxDel>();
		m_enemySet = GetComponent<EnemySet>();
		m_enemy = GetComponent<Enemy>();
		m_dead = false;
		m_hitType = 0;
		// Train enemies get no navMove, so stopNav and the flinch pause skip them.
		if (!m_enemy.m_isOnTheTrain)
		{
			m_navMove = GetComponent<navMove>();
		}
		m_shoot = GetComponent<EnemyShoot>();
		backTime = Time.time;
		m_as = GetComponent<AudioSource>();
		m_animator.SetInteger("deathStates", 0);
		m_animator.SetBool("isdeath", value: false);
	}

	private void Update()
	{
		// EnemyDying sets m_deadTime one second ahead. From then on, EnemyDead runs every frame.
		if (m_dead && m_deadTime != -1f && m_deadTime < Time.time)
		{
			EnemyDead();
		}
		// Polls for the end of the flinch. If the enemy died in the meantime, polling stops.
		if (m_isPlayEndCastBlood)
		{
			if (Blood > 0f)
			{
				doPlayEndCastBlood();
			}
			else
			{
				m_isPlayEndCastBlood = false;
			}
		}
		// Keeps the medic marker on the body while it falls or moves.
		if (_isZhiliao && _zhiliao.transform.position != m_selfBody.position)
		{
			_zhiliao.transform.position = m_selfBody.position;
		}
	}

	private void doCastBlood()
	{
		backTime = Time.time;
		doPlayCastBlood();
		m_isCastBlood = true;
	}

	private void EnemyDying()
	{
		// First-call setup, guarded by the animator's isdeath flag.
		if (!m_animator.GetBool("isdeath"))
		{
			if ((bool)m_enemy && (bool)m_enemy.m_shoot)
			{
				m_enemy.m_shoot.m_snipInterrupt = true;
			}
			m_animator.SetInteger("states", -1);
			m_animator.SetBool("isdeath", value: true);
			if (m_enemy.m_isTakeMoto && !m_enemy.m_runOutOfMoto)
			{
				m_animator.SetBool("inmoto", value: true);
			}
			m_animator.SetLayerWeight(1, 1f);
			stopNav();
			// Plays a death cry only when the audioMusic preference is 0. It picks one of the
			// first two clips in m_audios.
			if (PlayerPrefs.GetInt("audioMusic") == 0 && (bool)m_as && !isDeadAudio)
			{
				int num = Random.Range(0, 2);
				m_as.clip = m_audios[num];
				m_as.Play();
			}
			if ((bool)m_shoot && (bool)m_shoot.shootPoint)
			{
				Object.Destroy(m_shoot.shootPoint);
			}
			backTime = Time.time;
		}
		// An m_DeadAnimation of 0 forces death state 2 whatever the hit type.
		if (m_enemy.m_DeadAnimation == 0)
		{
			m_animator.SetInteger("deathStates", 2);
		}
		else if (m_hitType == 2)
		{
			// The integer Range excludes 9, so 0–2 out of 0–8 gives a one-in-three chance of state
			// 2. Otherwise the angle from Tools.GetDeadAngle picks the state.
			int num2 = Random.Range(0, 9);
			if (num2 < 3)
			{
				m_animator.SetInteger("deathStates", 2);
			}
			else
			{
				switch (Tools.GetDeadAngle(m_enemy.m_selfTransform, m_enemy.m_playerTransform))
				{
				case 1:
					m_animator.SetInteger("deathStates", 5);
					m_animator.SetInteger("rand", 1);
					break;
				case 3:
					m_animator.SetInteger("deathStates", 6);
					break;
				case 4:
					m_animator.SetInteger("deathStates", 7);
					break;
				case 2:
					m_animator.SetInteger("deathStates", 4);
					m_animator.SetInteger("rand", 1);
					break;
				case 0:
					m_animator.SetInteger("deathStates", 2);
					break;
				}
			}
		}
		else if (m_hitType == 1 || m_hitType == 0)
		{
			switch (Tools.GetDeadAngle(m_enemy.m_selfTransform, m_enemy.m_playerTransform))
			{
			case 1:
				m_animator.SetInteger("deathStates", 9);
				break;
			case 3:
				m_animator.SetInteger("deathStates", 10);
				break;
			case 4:
				m_animator.SetInteger("deathStates", 11);
				break;
			case 2:
				m_animator.SetInteger("deathStates", 8);
				break;
			case 0:
				m_animator.SetInteger("deathStates", 9);
				break;
			}
			// Hit type 0 is folded into 1, so the bike or moto below receives the same value for
			// both.
			m_hitType = 1;
		}
		else if (m_hitType == 3)
		{
			m_animator.SetInteger("deathStates", 3);
		}
		if (m_enemy.m_enemyType == EnemyTypeEnum.RideBikeEnemy)
		{
			RideBikeEnemy obj = (RideBikeEnemy)m_enemy;
			obj.m_bike.setBikeDeath(m_hitType);
		}
		if (m_enemy.m_enemyType == EnemyTypeEnum.RideMotoEnemy)
		{
			RideMotoEnemy obj2 = (RideMotoEnemy)m_enemy;
			obj2.m_moto.setMotoDeath(m_hitType);
		}
		// An auto bomb carrier explodes on death, and the spawned bomb is destroyed after 10 s.
		if ((bool)m_enemy && m_enemy.m_isContainBomb && m_enemy.m_autoBomb)
		{
			if ((bool)m_bomb)
			{
				GameObject gameObject = Object.Instantiate(m_bomb, base.transform.position, base.transform.rotation) as GameObject;
				gameObject.GetComponent<EnemyBomb>().Explode(null, true);
				gameObject.GetComponent<EnemyBomb>().m_fireDistance = 0f;
				gameObject.GetComponent<EnemyBomb>().m_deathType = EnumDeath.BombEnemyDeath;
				Object.Destroy(gameObject, 10f);
			}
			else
			{
				Debug.LogError("EnemyHealth 缺少 爆炸Object");
			}
		}
		// Only the first living medic that is not running and has no patient gets a marker placed
		// at this body. Without m_obj, an error is logged for every such medic.
		foreach (KeyValuePair<string, Enemy> enemy in EnemyController.getInstance.Enemies)
		{
			Enemy value = enemy.Value;
			if (m_enemy.m_isCanBeMedic && (bool)value && value.m_enemyType == EnemyTypeEnum.MedicEnemy && !value.m_enemyHealth.m_IsDeath && !((TechnologyEnemy)value).m_isRun && !((TechnologyEnemy)value).m_hasWounded)
			{
				if ((bool)m_obj)
				{
					GameObject gameObject2 = GameObject.FindGameObjectWithTag("zhiliaoPoint");
					_zhiliao = Object.Instantiate(m_obj, m_selfBody.position, m_selfBody.rotation) as GameObject;
					((TechnologyEnemy)value).m_woundedTransform = _zhiliao.transform;
					((TechnologyEnemy)value).m_hasWounded = true;
					_zhiliao.transform.parent = gameObject2.transform;
					_isZhiliao = true;
					break;
				}
				Debug.LogError("EnemyHealth 缺少 空Object");
			}
		}
		m_dead = true;
		m_deadTime = Time.time + 1f;
		// m_boxDel is nulled after use, so the colliders and EnemySet.DeadDel are handled only
		// once.
		if (m_boxDel != null)
		{
			m_boxDel.BoxDel();
			if (m_enemySet != null)
			{
				m_enemySet.DeadDel();
			}
			m_boxDel = null;
		}
	}

	private void EnemyDead()
	{
		AnimatorStateInfo currentAnimatorStateInfo = m_animator.GetCurrentAnimatorStateInfo(1);
		// Waits until the layer-1 death clip has finished and layer 0 is not blending.
		if (m_animator.IsInTransition(0) || !((double)currentAnimatorStateInfo.normalizedTime >= 1.0))
		{
			return;
		}
		// Runs once, guarded by m_isBorn. It unregisters the enemy under the string of m_count and
		// reopens its spawners. A rider reopens only m_takeMotoBorn, not m_born.
		if ((bool)m_born && !m_isBorn)
		{
			EnemyController.getInstance.Enemies.Remove(m_enemy.m_count + string.Empty);
			if (!m_enemy.m_isTakeMoto)
			{
				m_born.m_canBorn = true;
			}
			if ((bool)m_takeMotoBorn)
			{
				m_takeMotoBorn.m_canBorn = true;
			}
			stopNav();
			m_isBorn = true;
			if ((bool)m_as)
			{
				m_as.Stop();
			}
		}
		// The same cleanup for enemies without a spawner.
		if (!m_isBorn)
		{
			EnemyController.getInstance.Enemies.Remove(m_enemy.m_count + string.Empty);
			stopNav();
			m_isBorn = true;
			if ((bool)m_as)
			{
				m_as.Stop();
			}
		}
		// A moto rider keeps pushing backTime forward until m_motoStop is set, so its countdown
		// only starts once the moto has stopped.
		if (m_enemy.m_enemyType == EnemyTypeEnum.RideMotoEnemy && !m_motoStop)
		{
			backTime = Time.time;
		}
		else if (!(Time.time - backTime < m_time) && !hasPlayDeath)
		{
			stopNav();
			hasPlayDeath = true;
			Object.Destroy(base.gameObject);
		}
	}

	private void doPlayCastBlood()
	{
		m_isPlayingCast = true;
		m_enemy.m_interrupt = true;
		// Riders still on the moto use flinch state 12; everyone else uses state 4.
		if (m_enemy.m_isTakeMoto)
		{
			if (m_enemy.m_runOutOfMoto)
			{
				m_animator.SetInteger("deathStates", 4);
			}
			else
			{
				m_animator.SetInteger("deathStates", 12);
			}
		}
		else
		{
			m_animator.SetInteger("deathStates", 4);
		}
		m_animator.SetLayerWeight(1, 1f);
		m_isPlayEndCastBlood = true;
		// Pauses the path only once and remembers whether it was playing, so the end handler
		// resumes only a path that was moving.
		if (m_navMove != null && m_navMove.enabled && !m_isPauseState)
		{
			m_oldState = m_navMove.isPlaying;
			m_isPauseState = true;
			m_navMove.Pause();
		}
	}

	private void doPlayEndCastBlood()
	{
		AnimatorStateInfo currentAnimatorStateInfo = m_animator.GetCurrentAnimatorStateInfo(1);
		string name = "EnemyDeath.castBlood";
		if (m_enemy.m_isTakeMoto && !m_enemy.m_runOutOfMoto)
		{
			name = "EnemyDeath.take_moto_cast";
		}
		// Acts only when layer 1 is in the matching flinch clip, that clip has finished and layer
		// 0 is not in transition.
		if (currentAnimatorStateInfo.nameHash == Animator.StringToHash(name) && !m_animator.IsInTransition(0) && (double)currentAnimatorStateInfo.normalizedTime >= 1.0)
		{
			m_animator.SetInteger("deathStates", 0);
			m_animator.SetLayerWeight(1, 0f);
			m_isPlayEndCastBlood = false;
			m_enemy.m_reStart = true;
			m_isPlayingCast = false;
			m_isCastBlood = false;
			if (m_navMove != null && m_navMove.enabled && m_oldState)
			{
				m_isPauseState = false;
				m_navMove.Resume();
			}
		}
	}

	/// <summary>
	/// The integer value of t_hitType picks the rule. Types 0, 2 and 3 subtract castNum and kill at
	/// zero or below, 4 removes the enemy at once, and any other value kills outright. Hits
	/// arriving after health reaches zero are ignored.
	/// </summary>
	public void CastBlood(float castNum, EnumDeath t_hitType, float distance, bool opMater = false, bool specialBullet = false)
	{
		if (m_blood <= 0f)
		{
			return;
		}
		int num = (int)t_hitType;
		switch (num)
		{
		case 0:
		{
			m_blood -= castNum;
			if (m_blood > 0f)
			{
				doCastBlood();
				break;
			}
			if (TSingleton<CollectData>.Instance.m_collect != null)
			{
				TSingleton<CollectData>.Instance.m_collect.addKillBody(1);
			}
			m_IsDeath = true;
			break;
		}
		case 4:
			// The object is destroyed here, but m_IsDeath stays false, so the death branch below
			// is skipped. The final check also excludes type 4 from the blood display.
			EnemyController.getInstance.Enemies.Remove(m_enemy.m_count + string.Empty);
			if ((bool)m_born && !m_enemy.m_isTakeMoto)
			{
				m_born.m_canBorn = true;
			}
			stopNav();
			m_animator.speed = 0f;
			Player.getInstance.DestroySign(m_enemy);
			Player.getInstance.DestroyBlood(m_enemy);
			GameDataControl.getInstance.addData(m_enemy.m_enemyType, num);
			Object.Destroy(base.gameObject);
			break;
		case 2:
			// Type 2 kills do not add a body to the collected stats.
			m_blood -= castNum;
			if (m_blood > 0f)
			{
				doCastBlood();
			}
			else
			{
				m_IsDeath = true;
			}
			break;
		case 3:
			m_blood -= castNum;
			if (m_blood > 0f)
			{
				doCastBlood();
			}
			else
			{
				m_blood = 0f;
				m_IsDeath = true;
				if (TSingleton<CollectData>.Instance.m_collect != null || num == 1)
				{
					TSingleton<CollectData>.Instance.m_collect.addKillBody(1);
				}
			}
			break;
		default:
			m_blood = 0f;
			m_IsDeath = true;
			if (TSingleton<CollectData>.Instance.m_collect != null)
			{
				TSingleton<CollectData>.Instance.m_collect.addKillBody(1);
			}
			break;
		}
		m_hitType = num;
		if (m_IsDeath)
		{
			stopNav();
			// Type 3 deaths of enemies that are not riding get a light Rigidbody and a
			// backward-and-upward impulse. For example, forward (0,0,1) gives (0,4,-1).
			if (m_hitType == 3 && m_enemy.m_enemyType != EnemyTypeEnum.RideMotoEnemy && !m_enemy.m_isTakeMoto)
			{
				Rigidbody rigidbody = base.gameObject.AddComponent<Rigidbody>();
				rigidbody.mass = 0.5f;
				rigidbody.angularDrag = 1f;
				rigidbody.useGravity = true;
				rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
				rigidbody.AddForce(-base.transform.forward + new Vector3(0f, 4f, 0f), ForceMode.Impulse);
				m_BombBox.enabled = true;
			}
			GameDataControl.getInstance.addData(m_enemy.m_enemyType, m_hitType);
			Player.getInstance.DestroySign(m_enemy);
			Player.getInstance.DestroyBlood(m_enemy);
			if (t_hitType == EnumDeath.NormalDeath)
			{
				t_hitType = EnumDeath.NormalDeath;
			}
			// DestoryDeath records game data but skips the kill stats and EnemyDying. m_deadTime
			// stays -1, so EnemyDead never runs.
			if (t_hitType == EnumDeath.DestoryDeath)
			{
				return;
			}
			if (TSingleton<CollectData>.Instance.m_collect != null)
			{
				if (m_enemy.m_enemyType == EnemyTypeEnum.SnipeEnemy && ((SnipeEnemy)m_enemy).m_isEndOfSecond)
				{
					TSingleton<CollectData>.Instance.m_collect.setEndofSecond();
				}
				TSingleton<CollectData>.Instance.m_collect.addEnemyKill(m_enemy.m_enemyType, Player.getInstance.getGunType(), t_hitType, distance, opMater, specialBullet, Player.getInstance.GunAim);
			}
			EnemyDying();
		}
		else if (m_hitType != 4)
		{
			Player.getInstance.addBloodShow(m_enemy);
		}
	}

	public void stopNav()
	{
		// Acts only while navMove is enabled, so repeated calls do nothing. It also disables the
		// NavMeshAgent.
		if ((bool)m_navMove && m_navMove.enabled)
		{
			m_navMove.Stop();
			m_navMove.enabled = false;
			GetComponent<NavMeshAgent>().enabled = false;
		}
	}

	/// <summary>
	/// Applies CastBlood's rules to a copy of health, except that type 4 is never lethal. The first
	/// predicted kill sets m_hasTest, so later calls return at once. That first kill also triggers
	/// test data, a stop position for Person enemies and a test bomb for auto bomb carriers.
	/// </summary>
	public void TestCastBlood(float castNum, int hitType = 0)
	{
		if (m_hasTest)
		{
			return;
		}
		float blood = m_blood;
		if (!(blood <= 0f))
		{
			bool flag = false;
			if (hitType == 0)
			{
				blood -= castNum;
				if (blood <= 0f)
				{
					flag = true;
				}
			}
			else if (hitType != 4)
			{
				if (hitType == 2 || hitType == 3)
				{
					blood -= castNum;
					if (blood <= 0f)
					{
						flag = true;
					}
				}
				else
				{
					flag = true;
					blood = 0f;
				}
			}
			if (flag)
			{
				m_hasTest = true;
				if (m_enemy.m_enemyType == EnemyTypeEnum.Person)
				{
					UIInputControl.getInstance.SetStopPlayPos(base.transform.position, false);
				}
				GameDataControl.getInstance.testAddData(m_enemy.m_enemyType, hitType);
				if ((bool)m_enemy && m_enemy.m_isContainBomb && m_enemy.m_autoBomb)
				{
					if ((bool)m_bomb)
					{
						GameObject gameObject = Object.Instantiate(m_bomb, base.transform.position, base.transform.rotation) as GameObject;
						gameObject.GetComponent<EnemyBomb>().testBomb();
					}
					else
					{
						Debug.LogError("EnemyHealth 缺少 爆炸Object");
					}
				}
			}
		}
	}

	public int KillMapEnemyArmored => m_enemy.m_KillMapEnemyArmored;
}
