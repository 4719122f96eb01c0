using UnityEngine;
using SWS;

/// <summary>
/// Technician or medic: patrols without fighting. When a tech box is shot or an ally falls, it runs
/// to m_woundedTransform, works there for m_fixTime and then raises the alarm for everyone.
/// </summary>
public class TechnologyEnemy : Enemy {
	//正在跑去伤员或箱子
	public bool m_isRun;
	//有伤员或箱子要处理
	public bool m_hasWounded;
	public float m_fixTime = 3f;

	void Start(){
		m_animator = GetComponent<Animator>();
		m_animator.SetInteger("states", 0);
		m_animator.SetBool("isdeath", false);
		m_playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		m_selfTransform = transform;
		m_shoot = GetComponent<EnemyShoot>();
		m_enemyHealth = GetComponent<EnemyHealth>();
		backTime = Time.time;
		m_states = 0;
		if (!m_isOnTheTrain){
			m_agent = GetComponent<NavMeshAgent>();
			m_navMove = GetComponent<navMove>();
			m_mes = m_navMove.messages;
			addToNavMove();
			init();
		}
	}

	public override void init(){
		// No Pause messages: the patrol walks on until a call comes.
		if (EnemyController.getInstance.m_enemyFindPlayer){
			m_navMove.SetPath(WaypointManager.Paths[m_fightWayName]);
			m_navMove.loopType = navMove.LoopType.none;
			m_navMove.ChangeSpeed(m_shootRunSpeed);
		} else {
			m_navMove.SetPath(WaypointManager.Paths[m_patrolWayName]);
			m_navMove.loopType = navMove.LoopType.pingPong;
			m_navMove.ChangeSpeed(m_patrolRunSpeed);
		}
		m_navMove.StartMove();
		m_navMove.Pause();
	}

	void Update(){
		if (!m_isCanFindPlayer || m_enemyHealth.m_IsDeath || m_enemyHealth.m_isCastBlood){
			return;
		}
		switch (m_states){
		case 0:
			//出生等待
			if (Time.time - backTime >= m_bornStandTime){
				m_animator.SetInteger("states", 1);
				if (m_navMove != null){
					m_navMove.Resume();
				}
				m_states = 2;
			}
			break;
		case 2:
			//巡逻，等待召唤
			if (m_hasWounded && m_woundedTransform != null && m_agent != null){
				m_isRun = true;
				if (m_navMove != null){
					m_navMove.Pause();
				}
				m_agent.speed = m_shootRunSpeed;
				m_animator.SetInteger("states", 7);
				m_states = 7;
			}
			break;
		case 7:
			//跑向伤员
			if (m_woundedTransform == null){
				doFinish();
			} else if (Vector3.Distance(m_selfTransform.position, m_woundedTransform.position) <= 1f){
				m_agent.Stop();
				m_selfTransform.LookAt(m_woundedTransform);
				// Same clip as a heavy enemy working its gun.
				m_animator.SetInteger("states", 13);
				backTime = Time.time;
				m_states = 8;
			} else {
				// The body point can move, so the target is renewed every frame.
				m_agent.SetDestination(m_woundedTransform.position);
			}
			break;
		case 8:
			//治疗、修理
			if (Time.time - backTime >= m_fixTime){
				doFinish();
				EnemyController.getInstance.isPlay = true;
				EnemyController.getInstance.m_playPoint = m_playerTransform.position;
				EnemyController.getInstance.m_enemyFindPlayer = true;
			}
			break;
		}
	}

	/// <summary>
	/// Free for the next call; back to the patrol.
	/// </summary>
	void doFinish(){
		m_isRun = false;
		m_hasWounded = false;
		m_animator.SetInteger("states", 1);
		if (m_navMove != null){
			m_navMove.Resume();
		}
		m_states = 2;
	}
}
