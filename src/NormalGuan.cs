/*
 * Drives one enemy through a per-frame state machine. Update decides whether the enemy has entered
 * combat, then doStaus runs the one handler for m_states. Each handler waits for an animator clip
 * to finish, or for a Time.time delay measured from the shared backTime, before it sets the next
 * m_states and the animator "states" integer. Before combat the enemy idles, yawns, turns and
 * walks a ping-pong patrol path through navMove. Once combat starts, every patrol handler pauses
 * and jumps to state 4. The fight path is then run stop by stop, standing, sitting and shooting at
 * each one, and at its last waypoint doEnd calls CastBlood.
 */
using System;
using UnityEngine;
using SWS;

public class NormalGuan : Enemy
{
	/// <summary>
	/// Shots fired at the current bunker stop. It is reset on arrival and compared with m_shootNum
	/// to decide when to run on.
	/// </summary>
	int m_hasShootNum;
	/// <summary>
	/// Start time of this enemy. If nobody has found the player m_notShootEnemyShootTime seconds
	/// after it, Update raises the alarm itself.
	/// </summary>
	public float m_activityBackTime;
	/// <summary>
	/// Seconds between fall-down rolls while running to a bunker.
	/// </summary>
	public float m_fallDownTime = 10;
	/// <summary>
	/// Set once this enemy enters combat and never cleared in this class, so the patrol states keep
	/// diverting to state 4.
	/// </summary>
	bool m_isInShooting;
	// Use this for initialization
	void Start()
	{
		//初始化环境
		m_animator = this.GetComponent<Animator>();

		if (EnemyController.getInstance.m_enemyFindPlayer)
		{
			m_animator.SetInteger("states", 0);
		}
		else
		{
			m_animator.SetInteger("states", 0);
		}

		m_animator.SetBool("isdeath", false);
		// -1 matches no case in doStaus, so the enemy does nothing until StartShow assigns a real
		// state.
		m_states = -1;
		m_playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		
		m_selfTransform = this.transform;
		// Start of the idle timer that doBornStay compares with m_bornStandTime.
		backTime = Time.time;
		m_shoot = this.GetComponent<EnemyShoot>();//获得射击组件
		m_activityBackTime = Time.time;

		m_enemyHealth = this.GetComponent<EnemyHealth>();
		StartShow();

		// For enemies on the train, m_agent and m_navMove are not fetched here. That is why the
		// handlers null-check both before use.
		if (!m_isOnTheTrain)
		{
			m_agent = this.GetComponent<NavMeshAgent>();
			m_navMove = this.GetComponent<navMove>();
			m_mes = m_navMove.messages;
			addToNavMove();
			// init writes into m_mes, so it must run after m_mes is taken from navMove.
			init();
		}

		doSitPatrol();
	}
	/// <summary>
	/// Picks the entry state. It is 14 when m_patrolOrSit is set, otherwise 0, but only if
	/// timeScale is not 0; when paused, m_states keeps its old value.
	/// </summary>
	public void StartShow()
	{
		if (m_patrolOrSit)
		{
			m_animator.SetInteger("states", 14);
			m_states = 14;
		}
		else if (Time.timeScale != 0)
		{
			m_states = 0;
		}
	}
	/// <summary>
	/// Adds a Pause message on every waypoint so navMove halts at each one. It then picks the fight
	/// path (no loop, shoot speed) if the player is already found, or else the patrol path
	/// (ping-pong, patrol speed).
	/// </summary>
	public override void init()
	{
		if (!m_navMove)
		{
			Debug.Log(" init   is null");
		}

		if (EnemyController.getInstance.m_enemyFindPlayer)
		{
			for (int i = 0; i <WaypointManager.Paths[m_fightWayName].waypoints.Length ; i++)
			{
				MessageOptions mo = m_mes.GetMessageOption(i);
				mo.message.Add("Pause");
				m_mes.FillOptionWithValues(mo);
			}
		}
		else
		{
			for (int i = 0; i < WaypointManager.Paths[m_patrolWayName].waypoints.Length; i++)
			{
				MessageOptions mo = m_mes.GetMessageOption(i);
				mo.message.Add("Pause");
				m_mes.FillOptionWithValues(mo);
			}
		}

		if (EnemyController.getInstance.m_enemyFindPlayer)
		{
			m_navMove.SetPath(WaypointManager.Paths[m_fightWayName]);
			m_navMove.loopType = navMove.LoopType.none;
			m_navMove.ChangeSpeed(m_shootRunSpeed);
		}
		else
		{
			if(!WaypointManager.Paths[m_patrolWayName])
			{
				Debug.Log(m_patrolWayName+"   m_patrolWayName  init   is null");
			}
			m_navMove.SetPath(WaypointManager.Paths[m_patrolWayName]);
			m_navMove.loopType = navMove.LoopType.pingPong;
			m_navMove.ChangeSpeed(m_patrolRunSpeed);

		}
		// StartMove followed by Pause puts the enemy on the path without walking. Handlers call
		// Resume when a state needs movement.
		m_navMove.StartMove();
		m_navMove.Pause();
		// With m_isTakeMoto set and m_runOutOfMoto clear, navigation is stopped and disabled.
		// doStaus skips every state in the same case.
		if (!m_runOutOfMoto && m_isTakeMoto)
		{
			m_navMove.Stop();
			m_agent.Stop();
			m_navMove.enabled = false;
			m_agent.enabled = false;
		}
	}
	// Update is called once per frame
	void Update()
	{
		// One-shot request, cleared before re-running StartShow so it fires only once.
		if (m_isStandInit)
		{
			m_isStandInit = false;
			StartShow();
		}
		// Combat starts when any enemy has found the player, or on timeout, which also records the
		// player position and sets the shared flag. For example, with a start at t=5 and a limit
		// of 20, the alarm fires on the first frame at t>=25.
		if (!m_isInShooting)
		{
			if (EnemyController.getInstance.m_enemyFindPlayer)
			{
				m_isInShooting = true;
			}
			else if (Time.time - m_activityBackTime >= m_notShootEnemyShootTime)
			{
				EnemyController.getInstance.isPlay = true;
				EnemyController.getInstance.m_playPoint = m_playerTransform.position;
				m_isInShooting = true;
				EnemyController.getInstance.m_enemyFindPlayer = true;
			}
		}
		doStaus();
	}



	/// <summary>
	/// Nothing runs while the m_isTakeMoto case holds, after death, or while m_isCastBlood is set.
	/// Otherwise exactly one handler runs per frame, and values outside 0-16 do nothing.
	/// </summary>
	void doStaus()
	{
		if (m_isTakeMoto && !m_runOutOfMoto)
		{
			return;
		}
		if (m_enemyHealth && (m_enemyHealth.m_IsDeath))
		{
			return;
		}
		if (m_enemyHealth.m_isCastBlood)
		{
			return;
		}
		switch (m_states)
		{
			case 0:
				doBornStay();
				break;
			case 1:
				doYawn();
				break;
			case 2:
				doPatrol();
				break;
			case 3:
				doTurn();
				break;
			case 4:
				doShootingStay();
				break;
			case 5:
				doLookAround();
				break;
			case 6:
				doStaySit();
				break;
			case 7:
				doRunToBunker();
				break;
			case 8:
				doStandOnBunker();
				break;
			case 9:
				doSitInBunker();
				break;
			case 10:
				doShooting();
				break;
			case 11:
				doKnifeStand();
				break;
			case 12:
				doKnife();
				break;
			case 13:
				doPatrolSit();
				break;
			case 14:
				doPatrolStand();
				break;
			case 15:
				doEnd();
				break;
			case 16:
				doFallDown();
				break;
				
		}
	}

	private void doBornStay()
	{
		// Combat pre-empts patrol: pause the path and go to state 4 with animator 4. The same
		// check opens each patrol handler.
		if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting)
		{
			backTime = Time.time;
			m_animator.SetInteger("states", 4);
			if (m_navMove != null)
			{
				m_navMove.Pause();
			}
			m_states = 4;
			return;
		}

		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);

		// No transition and normalizedTime >= 1 means the idle clip has played through at least
		// once.
		if (stateInfo.nameHash == Animator.StringToHash("Base Layer.idle")
			&& !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1.0f)
		{
			if (Time.time - backTime >= m_bornStandTime)
			{

				m_animator.SetInteger("states", 1);
				// The animator gets 1 while m_states becomes 2; the two numbers do not have to
				// match.
				m_states = 2;
				if (m_navMove != null)
				{
					m_navMove.Resume();
				}
				backTime = Time.time;
			}
		}
	}
	private void doPatrol()
	{
		if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting)
		{
			backTime = Time.time;
			m_animator.SetInteger("states", 4);
			if (m_navMove != null)
			{
				m_navMove.Pause();
			}
			m_states = 4;

			return;
		}

		// Every m_yawnStartTime seconds, when m_isYawn is set, the code rolls once. Range(1,100)
		// yields 1-99, so a < 30 gives a 29 in 99 chance to pause and yawn. A failed roll still
		// restarts the timer.
		if ((Time.time - backTime >= m_yawnStartTime) && m_isYawn)
		{
			backTime = Time.time;
			int a = UnityEngine.Random.Range(1, 100);//随机概率选择
			if (a < 30)
			{
				m_animator.SetInteger("states", 2);
				if (m_navMove != null)
				{
					m_navMove.Pause();
				}
				m_states = 1;
				return;
			}
		}
		// Near-zero velocity and navMove not playing means the walker has stopped at a waypoint,
		// since each one carries a Pause message from init. So the turn clip plays before walking
		// on.
		if (m_agent == null || m_agent.velocity.magnitude <= 0.01)
		{
			if (m_navMove == null || m_navMove.isPlaying == false)
			{
				m_animator.SetInteger("states", 3);
				m_states = 3;

			}
		}
	}
	private void doTurn()
	{
		if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting)
		{
			backTime = Time.time;
			m_animator.SetInteger("states", 4);
			if (m_navMove != null)
			{
				m_navMove.Pause();
			}
			m_states = 4;
			return;
		}
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == Animator.StringToHash("Base Layer.turn")
			&& !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1.0f)
		{
			// Walking resumes only after the turn clip ends and m_turnTime has also passed since
			// the stop.
			if (Time.time - backTime >= m_turnTime)
			{
				m_states = 2;
				if (m_navMove != null)
				{
					m_navMove.Resume();
				}
				backTime = Time.time;
				m_animator.SetInteger("states", 1);
			}
		}
	}
	private void doYawn()
	{
		if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting)
		{
			backTime = Time.time;
			m_animator.SetInteger("states", 4);
			if (m_navMove != null)
			{
				m_navMove.Pause();
			}
			m_states = 4;
			return;
		}

		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == Animator.StringToHash("Base Layer.yawn")
			&& !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1.0f)
		{
			// Same pattern as doTurn, timed by m_yawnTime.
			if (Time.time - backTime >= m_yawnTime)
			{
				m_animator.SetInteger("states", 1);
				backTime = Time.time;
				m_states = 2;
				if (m_navMove != null)
				{
					m_navMove.Resume();
				}
			}
		}
	}

	/// <summary>
	/// Entry point of combat. After m_pshootingStayTime it branches on m_shootingStates: both
	/// look-around variants go to 5, Sit goes to 6, Run goes onto the fight path in 7, and Shoot
	/// goes straight to the bunker stand with its counters reset. Any other value only restarts the
	/// timer.
	/// </summary>
	private void doShootingStay()
	{
		if (Time.time - backTime >= m_pshootingStayTime)
		{
			backTime = Time.time;
			switch (m_shootingStates)
			{
				case FightMoveStates.LookAroundToSit:
					m_animator.SetInteger("states", 5);
					m_states = 5;
					break;
				case FightMoveStates.LookAroundToRun:
					m_animator.SetInteger("states", 5);
					m_states = 5;
					break;
				case FightMoveStates.Sit:
					m_animator.SetInteger("states", 6);
					m_states = 6;
					break;
				case FightMoveStates.Run:
					// patrolToFight sets the shoot speed, and doChangeWalk runs after it so its
					// health-based speed wins.
					patrolToFight();//修改成开枪的参数   //标21  22
					doChangeWalk();//进行状态的切换
					m_states = 7;
					break;
				case FightMoveStates.Shoot:
					backTime = Time.time;
					m_animator.SetInteger("states", 8);
					m_states = 8;
					m_standInBunker = 0;
					m_hasShootNum = 0;
					break;
			}

		}
	}

	/// <summary>
	/// Only the two look-around values leave this state: Run switches to the fight path and Sit
	/// goes to state 6.
	/// </summary>
	private void doLookAround()
	{
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == Animator.StringToHash("runToPoint.lookaround")
			&& !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1.0f)
		{
			if (Time.time - backTime >= m_pshootingLookTime)
			{
				backTime = Time.time;
				switch (m_shootingStates)
				{
					case FightMoveStates.LookAroundToRun:
						patrolToFight();//修改成开枪的参数   //标21  22
						doChangeWalk();//进行状态的切换
						m_states = 7;
						break;
					case FightMoveStates.LookAroundToSit:
						m_animator.SetInteger("states", 6);
						m_states = 6;
						break;

				}
			}
		}

	}

	private void doStaySit()
	{
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == Animator.StringToHash("runToPoint.staysitdown")
			&& !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1.0f)
		{
			// After m_pshootingStaySit, a sitting enemy always moves onto the fight path.
			if (Time.time - backTime >= m_pshootingStaySit)
			{
				backTime = Time.time;
				patrolToFight();//修改成开枪的参数   //标21  22
				doChangeWalk();//进行状态的切换
				m_states = 7;
			}
		}
	}

	private void doRunToBunker()
	{
		// Every m_fallDownTime seconds a 29 in 99 roll pauses the path and plays the fall-down
		// clip.
		if (Time.time - backTime >= m_fallDownTime)
		{
			backTime = Time.time;
			int a = UnityEngine.Random.Range(1, 100);
			if (a < 30)
			{
				m_animator.SetInteger("states", 16);
				if (m_navMove != null)
				{
					m_navMove.Pause();
				}
				m_states = 16;
				return;
			}
		}

		// Switches to the injured walk once, when health falls below 80% of m_bloodMax mid-run.
		// m_isCastMove stops this from repeating every frame.
		if ((!m_isCastMove) && (m_enemyHealth.Blood / m_enemyHealth.m_bloodMax) < 0.8f)//标21  22
		{
			if (m_navMove != null)
			{
				m_navMove.ChangeSpeed(m_castBloodWalkSpeed);
			}
			m_isCastMove = true;
			m_animator.SetInteger("states", 17);
		}

		if (m_agent == null || m_agent.velocity.magnitude <= 0.01)
		{
			if (m_navMove == null || m_navMove.isPlaying == false)
			{
				// Stopped at the last fight waypoint means the route is done, and state 15 calls
				// doEnd. Any other stop becomes a bunker: state 8, stage 0, shot count cleared.
				if (m_navMove != null && (m_navMove.currentPoint >= WaypointManager.Paths[m_fightWayName].waypoints.Length - 1))
				{
					m_states = 15;
					return;
				}
				backTime = Time.time;
				m_animator.SetInteger("states", 8);
				m_states = 8;
				m_standInBunker = 0;
				m_hasShootNum = 0;
			}
		}
	}

	/// <summary>
	/// m_standInBunker holds the stage. At 0 (arrival) the enemy sits after
	/// m_firstToBunkerStandTime. At 1 (standing after a sit) it runs on if m_isShoot is false, or
	/// else fires. At 2 (after a shot) it runs on once m_hasShootNum reaches m_shootNum, or else
	/// sits again. With m_shootNum 2 the order is sit, stand, shoot, sit, stand, shoot, run.
	/// </summary>
	private void doStandOnBunker()
	{
		if (m_standInBunker == 0)
		{
			// With m_isFirstEnd set, the first stop ends the enemy at once.
			if (m_isFirstEnd)
			{
				doEnd();
				return;
			}
			if (Time.time - backTime >= m_firstToBunkerStandTime)
			{
				backTime = Time.time;
				m_animator.SetInteger("states", 9);
				m_states = 9;
				m_standInBunker = 1;
				m_hasShootNum = 0;
				m_selfTransform.LookAt(m_playerTransform);
			}
		}
		else if (m_standInBunker == 1)
		{
			if (Time.time - backTime >= m_bunkerStandTime)
			{
				if (!m_isShoot)
				{
					backTime = Time.time;
					doChangeWalk();
					m_states = 7;
					if (m_navMove != null)
					{
						m_navMove.Resume();
					}
					return;
				}
				backTime = Time.time;
				m_animator.SetInteger("states", 10);
				m_states = 10;
				m_standInBunker = 2;
				m_selfTransform.LookAt(m_playerTransform);
				// The effect starts with the shoot clip, but doShooting counts the shot only when
				// the clip finishes.
				m_shoot.shootEffect();
			}
		}
		else if (m_standInBunker == 2)
		{
			if (Time.time - backTime >= m_bunkerAfterShootStandTime)
			{
				if (m_hasShootNum >= m_shootNum)
				{
					backTime = Time.time;
					doChangeWalk();
					m_states = 7;
					if (m_navMove != null)
					{
						m_navMove.Resume();
					}
					return;
				}
				m_selfTransform.LookAt(m_playerTransform);
				backTime = Time.time;
				m_animator.SetInteger("states", 9);
				m_states = 9;
				m_standInBunker = 1;

			}

		}

	}

	/// <summary>
	/// Returns to state 8 at stage 1, so doStandOnBunker next waits m_bunkerStandTime before
	/// shooting or moving on.
	/// </summary>
	private void doSitInBunker()
	{
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == Animator.StringToHash("shooting.sit") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1.0f)
		{
			if (Time.time - backTime >= m_bunkerSitTime)
			{
				backTime = Time.time;
				m_animator.SetInteger("states", 8);
				m_states = 8;
				m_standInBunker = 1;

				m_selfTransform.LookAt(m_playerTransform);
			}
		}

	}

	/// <summary>
	/// Once the shoot clip finishes, sets m_shoot.m_isShooting, counts the shot and hands back to
	/// stage 2.
	/// </summary>
	private void doShooting()
	{
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == Animator.StringToHash("shooting.shoot") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1.0f)
		{
			if (Time.time - backTime >= m_shootTing)
			{
				backTime = Time.time;
				m_shoot.m_isShooting = true;
				m_animator.SetInteger("states", 8);
				m_states = 8;
				m_standInBunker = 2;
				m_hasShootNum++;
				m_selfTransform.LookAt(m_playerTransform);
			}
		}
	}

	/// <summary>
	/// Alternates with doKnife through m_standKnife. Stage 0 waits m_beforKnifeStandTime and then
	/// attacks in 12 with stage 1. doKnife returns to 11 with stage 1 still set, which waits
	/// m_afterKnifeStandTime again before going back to stage 0.
	/// </summary>
	private void doKnifeStand()
	{
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (m_standKnife == 0)
		{
			if (stateInfo.nameHash == Animator.StringToHash("knife.idle") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1.0f)
			{
				if (Time.time - backTime >= m_beforKnifeStandTime)
				{
					backTime = Time.time;
					m_animator.SetInteger("states", 12);
					m_states = 12;
					m_standKnife = 1;
				}
			}
		}
		else if (m_standKnife == 1)
		{
			if (stateInfo.nameHash == Animator.StringToHash("knife.idle") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1.0f)
			{
				if (Time.time - backTime >= m_afterKnifeStandTime)
				{
					backTime = Time.time;
					m_animator.SetInteger("states", 11);
					m_states = 11;
					m_standKnife = 0;
				}
			}
		}
	}

	private void doKnife()
	{
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == Animator.StringToHash("knife.attack") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1.0f)
		{
			if (Time.time - backTime >= m_afterKnifeStandTime)
			{
				backTime = Time.time;
				m_states = 11;
				m_animator.SetInteger("states", 11);

			}
		}
	}
	/// <summary>
	/// Sits until m_patrolstandTime passes, then stands in state 14. Together with doPatrolStand
	/// this loops sit and stand in place, with no path movement.
	/// </summary>
	private void doPatrolSit()
	{
		if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting)
		{
			backTime = Time.time;
			m_animator.SetInteger("states", 4);
			if (m_navMove != null)
			{
				m_navMove.Pause();
			}
			m_states = 4;
			return;
		}

		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == Animator.StringToHash("Base Layer.staySit")
			&& !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1.0f)
		{
			if (Time.time - backTime >= m_patrolstandTime)
			{
				backTime = Time.time;
				m_states = 14;
				m_animator.SetInteger("states", 14);
			}
		}
	}

	private void doPatrolStand()
	{
		if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting)
		{
			backTime = Time.time;
			m_animator.SetInteger("states", 4);
			if (m_navMove != null)
			{
				m_navMove.Pause();
			}
			m_states = 4;
			return;
		}

		// Both halves of the loop use the same m_patrolstandTime.
		if (Time.time - backTime >= m_patrolstandTime)
		{
			backTime = Time.time;
			m_states = 13;
			m_animator.SetInteger("states", 15);
		}
	}

	/// <summary>
	/// Freezes the animator, stops the path and calls CastBlood with EnumDeath.DestoryDeath.
	/// doStaus calls this every frame while m_states is 15 and its early-return checks pass.
	/// </summary>
	private void doEnd()
	{

		m_animator.speed = 0;
		if (m_navMove != null)
		{
			m_navMove.Stop();
		}
		m_enemyHealth.CastBlood(0, EnumDeath.DestoryDeath, 0, false, false);
	}
	private void doFallDown()
	{
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		// When the fall clip ends, running resumes in state 7 with the speed chosen again from
		// health.
		if (stateInfo.nameHash == Animator.StringToHash("runToPoint.fallDown") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1.0f)
		{
			backTime = Time.time;
			m_states = 7;
			if (m_navMove != null)
			{
				m_navMove.Resume();
			}
			doChangeWalk();
		}
	}
	/// <summary>
	/// <para>  函数名  ：  doChangeWalk()</para>
	/// <para>  功能说明： 补：修改血量小于一定的值  动作17   标20</para>
	/// <para>  操作表  ：</para>
	/// <para>  输入     ： 无</para>
	/// <para>  输出     ： 无</para>
	/// <para>  返回值  ： 无</para>
	/// </summary>
	private void doChangeWalk()
	{

		// Below 80% health the enemy gets the injured speed, animator 17 and m_isCastMove set.
		// Otherwise it gets the shoot run speed, animator 7 and the flag cleared, so doRunToBunker
		// can switch later if health drops.
		if ((m_enemyHealth.Blood / m_enemyHealth.m_bloodMax) < 0.8f)
		{
			if (m_navMove != null)
			{
				m_navMove.ChangeSpeed(m_castBloodWalkSpeed);
			}
			m_isCastMove = true;
			m_animator.SetInteger("states", 17);
		}
		else
		{
			if (m_navMove != null)
			{
				m_navMove.ChangeSpeed(m_shootRunSpeed);
			}
			m_isCastMove = false;
			m_animator.SetInteger("states", 7);
		}
	}


	/// <summary>
	/// <para>  函数名  ：  patrolToFight()</para>
	/// <para>  功能说明： 补：巡逻切换到开枪的方法    标21  22</para>
	/// <para>  操作表  ：</para>
	/// <para>  输入     ： 无</para>
	/// <para>  输出     ： 无</para>
	/// <para>  返回值  ： 无</para>
	/// </summary>
	private void patrolToFight()
	{

		// Without navMove there is nothing to change. Otherwise this switches to the fight path
		// without looping and resumes.
		if (m_navMove == null)
		{
			return;
		}
		m_navMove.loopType = navMove.LoopType.none;
		m_navMove.ChangeSpeed(m_shootRunSpeed);
		m_navMove.moveToPath = true;
		m_navMove.updateRotation = true;
		m_navMove.SetPath(WaypointManager.Paths[m_fightWayName]);

		// Adds Pause on every fight waypoint through the m_mes taken in Start, so each one becomes
		// a bunker stop.
		for (int i = 0; i < WaypointManager.Paths[m_fightWayName].waypoints.Length; i++)
		{
			MessageOptions mo = m_mes.GetMessageOption(i);
			mo.message.Add("Pause");
			m_mes.FillOptionWithValues(mo);
		}
		m_navMove.Resume();
}
}
