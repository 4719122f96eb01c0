/*
 * Drives one enemy through an integer state machine each frame, keeping an Animator "states"
 * parameter and SWS waypoint movement (navMove plus NavMeshAgent) in step. Start randomizes
 * timings, caches components and, unless the enemy rides a train, loads the patrol or fight path
 * through init. Update latches combat once the shared EnemyController reports the player found or
 * this enemy's own timer expires, then doStaus dispatches on m_states. Peaceful states drop to the
 * shooting-stay state 4 when combat starts, and combat states walk the fight path, stopping at
 * each waypoint to stand, sit and shoot, then end at the last one. backTime is the timestamp every
 * state measures its waits from, so each transition resets it.
 */
using UnityEngine;
using SWS;

public class NormalEnemy : Enemy {
	
	/// <summary>
	/// Shots fired during the current bunker stop; reset on arrival and compared with m_shootNum
	/// before leaving.
	/// </summary>
	private int m_hasShootNum;
	public float m_fallDownTime = 10f;
	
	public float m_activityBackTime;
	/// <summary>
	/// Latches combat for this enemy; every peaceful state checks it and jumps to state 4.
	/// </summary>
	private bool m_isInShooting;
	/// <summary>
	/// Set when a turn finishes so doPatrol skips stop detection for 0.1 s while navMove regains
	/// speed; otherwise the near-zero velocity would trigger another turn at once.
	/// </summary>
	private bool m_hasDoTurn;
	
	/// <summary>
	/// Set once a bomb enemy detonates; doTurn and doStandOnBunker then do nothing.
	/// </summary>
	private bool m_enemyHasbomb;
	
	void Start(){
		if (m_enemyType == EnemyTypeEnum.Person){
			// Float Random.Range includes both ends, so a base time of 3 s becomes 2.5 to 4.5 s.
			m_patrolsitTime = m_patrolsitTime + Random.Range(-0.5f, 1.5f);
			m_patrolstandTime = m_patrolstandTime + Random.Range(-0.5f, 1.5f);
		}
		
		// A base of 10 s becomes 8.5 to 12.5 s.
		m_fallDownTime = m_fallDownTime + Random.Range(-1.5f, 2.5f);
		
		
		m_animator = GetComponent<Animator>();
		if (EnemyController.getInstance.m_enemyFindPlayer){
			m_animator.SetInteger("states", 0);
		} else {
			
			m_animator.SetInteger("states", 0);
		}
		
		m_animator.SetBool("isdeath", false);
		
		// The approach audio plays only for bomb enemies spawned after the alarm and only when the
		// saved "audioMusic" preference is 0.
		if (m_bombAudio != null && m_enemyType == EnemyTypeEnum.BombEnemy && EnemyController.getInstance.m_enemyFindPlayer && PlayerPrefs.GetInt("audioMusic") == 0){
			AudioSource m_audioSource = GetComponent<AudioSource>();
			if (m_audioSource != null){
				m_audioSource.clip = m_bombAudio;
				m_audioSource.Play();
			}
		}
		
		
		// -1 matches no case in doStaus, so the enemy is inert until StartShow assigns 14 or 0.
		m_states = -1;
		
		// Needs an object tagged Player in the scene; without one, reading .transform throws.
		m_playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		
		m_selfTransform = transform;
		
		
		backTime = Time.time;
		
		m_shoot = GetComponent<EnemyShoot>();
		
		m_activityBackTime = Time.time;
		
		m_enemyHealth = GetComponent<EnemyHealth>();
		
		StartShow();
		
		if (!m_isOnTheTrain){
			m_agent = GetComponent<NavMeshAgent>();
			m_navMove = GetComponent<navMove>();
			// m_mes must be cached before init, which writes Pause messages into it.
			m_mes = m_navMove.messages;
			addToNavMove();
			init();
		}
		
		if (m_enemyType != EnemyTypeEnum.Person){
			doSitPatrol();
		}
		
		
	}
	
	/// <summary>
	/// Patrol-or-sit enemies start in patrol-stand state 14; others start in born-idle state 0, but
	/// only while the game is not paused, otherwise m_states is left unchanged and Update calls
	/// this again when m_isStandInit is set.
	/// </summary>
	public void StartShow(){
		if (m_patrolOrSit){
			m_animator.SetInteger("states", 14);
			m_states = 14;
		} else {
			if (Time.timeScale != 0){
				m_states = 0;
			}
		}
	}
	
	
	
	/// <summary>
	/// Adds a Pause message to every waypoint of the chosen path so navMove halts at each one; the
	/// fight path runs once at m_shootRunSpeed and the patrol path ping-pongs at m_patrolRunSpeed.
	/// </summary>
	public override void init() {
		if (EnemyController.getInstance.m_enemyFindPlayer){
			for(int i = 0; i < WaypointManager.Paths[m_fightWayName].waypoints.Length; i++) {
		        MessageOptions options = m_mes.GetMessageOption(i);
				options.message.Add("Pause");
		        m_mes.FillOptionWithValues(options);
		    }
		} else {
			for(int i = 0; i < WaypointManager.Paths[m_patrolWayName].waypoints.Length; i++) {
		        MessageOptions options = m_mes.GetMessageOption(i);
				options.message.Add("Pause");
		        m_mes.FillOptionWithValues(options);
		    }
		}
		
		if (EnemyController.getInstance.m_enemyFindPlayer){
			m_navMove.SetPath(WaypointManager.Paths[m_fightWayName]);
			m_navMove.loopType = SWS.navMove.LoopType.none;
			m_navMove.ChangeSpeed(m_shootRunSpeed);
		} else {
			m_navMove.SetPath(WaypointManager.Paths[m_patrolWayName]);
			m_navMove.loopType = SWS.navMove.LoopType.pingPong;
			m_navMove.ChangeSpeed(m_patrolRunSpeed);
		}
		
		// Starting then pausing at once leaves the enemy standing still on its path until a state
		// calls Resume.
		m_navMove.StartMove();
		m_navMove.Pause();
		
		// An enemy still riding a motorbike has navigation switched off entirely; doStaus also
		// ignores it until m_runOutOfMoto is set.
		if (!m_runOutOfMoto && m_isTakeMoto){
			m_navMove.Stop();
			m_agent.Stop();
			m_navMove.enabled = false;
			m_agent.enabled = false;
		}
	}
	
	void Update () {
		// Nothing runs until m_isCanFindPlayer is set.
		if (m_isCanFindPlayer){
			if (m_isStandInit){
				m_isStandInit = false;
				StartShow();
			}
			

			
			if (!m_isInShooting){
				if (EnemyController.getInstance.m_enemyFindPlayer){
					m_isInShooting = true;
				} else if (Time.time - m_activityBackTime >= m_notShootEnemyShootTime) {
					EnemyController.getInstance.isPlay = true;
					EnemyController.getInstance.m_playPoint = m_playerTransform.position;
					m_isInShooting = true;
					EnemyController.getInstance.m_enemyFindPlayer = true;
				}
			}
			
			doStaus();
		}
				
	}
	
	//行动状态机器
	void doStaus(){
		if (m_isTakeMoto && !m_runOutOfMoto){
			return;
		}
		
		// Death or taking damage (m_isCastBlood) holds the machine in its current state.
		if (m_enemyHealth && m_enemyHealth.m_IsDeath){
			return;
		}
		
		if (m_enemyHealth.m_isCastBlood){
			return;
		}
		
		// The m_states value and the animator's "states" integer are not always the same number,
		// e.g. patrol state 2 plays animator value 1.
		switch (m_states){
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
	
	
	void doBornStay(){
		// Every peaceful state begins with this check: on alarm, pause movement, restart the timer
		// and go to shooting-stay.
		if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting){
			backTime = Time.time;
			m_animator.SetInteger("states", 4);
			if (m_navMove != null){
				m_navMove.Pause();
			}
			m_states = 4;
			return;
		}
		
		
		
		
		// Leaves idle only after the idle clip has finished at least one pass, no transition is
		// running and m_bornStandTime has elapsed.
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == Animator.StringToHash("Base Layer.idle")){
			
			if (!m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1){
				if (Time.time - backTime >= m_bornStandTime){
					m_animator.SetInteger("states", 1);
					m_states = 2;
					if (m_navMove != null){
						m_navMove.Resume();
					}
					backTime = Time.time;
				}
			}
		}
	}
	
	
	//巡逻
	void doPatrol(){
		
		if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting){
			backTime = Time.time;
			m_animator.SetInteger("states", 4);
			if (m_navMove != null){
				m_navMove.Pause();
			}
			m_states = 4;
			return;
		}
		
		
		//哈欠
		
		if (Time.time - backTime >= m_yawnStartTime && m_isYawn){
			backTime = Time.time;
			// Integer Random.Range excludes its maximum, so num is 1 to 99 and values below 30
			// give a 29 in 99 chance every m_yawnStartTime seconds.
			int num = UnityEngine.Random.Range(1, 100);
			if (num < 30){
				m_animator.SetInteger("states", 2);
				if (m_navMove != null){
					m_navMove.Pause();
				}
				m_states = 1;
				return;
			}
		}
		
		if (m_hasDoTurn && Time.time - backTime >= 0.1){
			if (m_navMove != null){
				m_navMove.Resume();
			}
			m_hasDoTurn = false;
		}
		
		if (!m_hasDoTurn){
			// Near-zero velocity with navMove not playing means a Pause message stopped it at a
			// waypoint, so the enemy turns there.
			if (m_agent == null || m_agent.velocity.magnitude <= 0.01){
				// && binds tighter than ||, so this reads: no navMove, or (not playing and not
				// taking damage).
				if (m_navMove == null || !m_navMove.isPlaying && !m_enemyHealth.m_isCastBlood){
					//巡逻掉头
					backTime = Time.time;
					m_animator.SetInteger("states", 3);
					m_states = 3;
				}
			}
		}
	}
	
	//掉头
	void doTurn(){
		if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting){
			backTime = Time.time;
			m_animator.SetInteger("states", 4);
			if (m_navMove != null){
				m_navMove.Pause();
			}
			m_states = 4;
			return;
		}
		
		if (m_enemyHasbomb){
			return;
		}
		
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == Animator.StringToHash("Base Layer.turn")){
			if (!m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1){
				if (Time.time - backTime >= m_turnTime){
					// Back to patrol with m_hasDoTurn set, so doPatrol waits 0.1 s before checking
					// for a stop again.
					m_states = 2;
					
					m_hasDoTurn = true;
					
					if (m_navMove != null){
						m_navMove.Resume();
					}
					
					backTime = Time.time;
					
					m_animator.SetInteger("states", 1);
					//巡逻
				}
			}
		}
	}
	
	//哈欠
	void doYawn(){
		if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting){
			backTime = Time.time;
			m_animator.SetInteger("states", 4);
			if (m_navMove != null){
				m_navMove.Pause();
			}
			m_states = 4;
			return;
		}
		
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == Animator.StringToHash("Base Layer.yawn")){
			if (!m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1){
				if (Time.time - backTime >= m_yawnTime){
					m_animator.SetInteger("states", 1);
					backTime = Time.time;
					m_states = 2;
					if (m_navMove != null){
						m_navMove.Resume();
					}
				}
			}
		}
	}
	//射击状态站立
	void doShootingStay(){
		
		// After m_pshootingStayTime, m_shootingStates picks the reaction: look around first, sit,
		// or run straight for the first bunker.
		if (Time.time - backTime >= m_pshootingStayTime){
			backTime = Time.time;
			switch (m_shootingStates){
			case FightMoveStates.LookAroundToSit:
				//看看周围
				m_animator.SetInteger("states", 5);
				m_states = 5;
				break;
			case FightMoveStates.LookAroundToRun:
				//看看周围
				m_animator.SetInteger("states", 5);
				m_states = 5;
				break;
			case FightMoveStates.Sit:
				//坐下掩护
				m_animator.SetInteger("states", 6);
				m_states = 6;
				break;
			case FightMoveStates.Run:
				//跑去掩体
				patrolToFight();
				doChangeWalk();
				m_states = 7;
				break;
			}
		}
		
	}
	//射击状态看看周围
	void doLookAround(){
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == Animator.StringToHash("runToPoint.lookaround")){
			if (!m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1){
				if (Time.time - backTime >= m_pshootingLookTime){
					backTime = Time.time;
					switch (m_shootingStates){
					case FightMoveStates.LookAroundToRun:
						//跑去掩体
						patrolToFight();
						doChangeWalk();
				
						m_states = 7;
						break;
					case FightMoveStates.LookAroundToSit:
						//坐着
						m_animator.SetInteger("states", 6);
						m_states = 6;
						break;
					}
				}
			}
		}
	}
	
	//坐下
	void doStaySit(){
		
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == Animator.StringToHash("runToPoint.staysitdown")){
			if (!m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1){
				if (Time.time - backTime >= m_pshootingStaySit){
					// Person enemies stay seated for good; other types go on to the bunker path.
					if (m_enemyType == EnemyTypeEnum.Person){
						return;
					} else {
						backTime = Time.time;
						//跑去掩体
						patrolToFight();
						doChangeWalk();
				
						m_states = 7;
					}
				}
			}
		}
	}
	
	
	//跑去掩体
	void doRunToBunker(){
		
		// While running, every m_fallDownTime seconds there is a 29 in 99 chance of a fall (state
		// 16); backTime resets even when the roll fails, so the next roll waits another interval.
		if (m_bFallDown && Time.time - backTime >= m_fallDownTime){
			backTime = Time.time;
			int num = UnityEngine.Random.Range(1, 100);
			if (num < 30){
				m_animator.SetInteger("states", 16);
				if (m_navMove != null){
					m_navMove.Pause();
				}
				m_states = 16;
				return;
			}
		}
		
		// Switches once, when health first drops below 80 % of m_bloodMax, to the slower wounded
		// walk (animator 17).
		if (!m_isCastMove){
			if (m_enemyHealth.Blood / m_enemyHealth.m_bloodMax < 0.8f){
				if (m_navMove != null){
					m_navMove.ChangeSpeed(m_castBloodWalkSpeed);
				}
				m_isCastMove = true;
				m_animator.SetInteger("states", 17);
			}
		}
		
		
		if (m_agent == null || m_agent.velocity.magnitude <= 0.01){
			if (m_navMove == null || !m_navMove.isPlaying && !m_enemyHealth.m_isCastBlood){
				// Stopping at the last fight waypoint ends the enemy through doEnd on the next
				// frame instead of another bunker stop.
				if (m_navMove != null && m_navMove.currentPoint >= WaypointManager.Paths[m_fightWayName].waypoints.Length - 1){
					//站立不动
					m_states = 15;
					return;
				}
				//到达掩体
				//站起身
				backTime = Time.time;
				m_animator.SetInteger("states", 8);
				
				m_selfTransform.LookAt(m_playerTransform);
				
				m_states = 8;
				
				// Sub-phase 0 of doStandOnBunker means just arrived at this bunker.
				m_standInBunker = 0;
				
				m_hasShootNum = 0;
			}
		}
				
	}
	
	//副本站立
	void doStandOnBunker(){
		// Sub-phases cycle 0 (arrive, wait, sit) to 1 (after sitting, shoot or leave) to 2 (after
		// shooting, sit again or leave); sitting and shooting return here through states 9 and 10.
		if (m_standInBunker == 0){
			//第一次
			
			if (m_enemyHasbomb){
				return;
			}
			
			// m_isFirstEnd removes the enemy at its first bunker.
			if (m_isFirstEnd){
				doEnd();
				return;
			}
			
			if (Time.time - backTime >= m_firstToBunkerStandTime){
				//判断此敌人是不是扔手雷类型
				if (m_enemyType == EnemyTypeEnum.BombEnemy && m_bombNum == 0){
					m_enemyHasbomb = true;
					if (m_navMove != null){
						m_navMove.Stop();
					}
					
					GameObject bombIns = Instantiate(m_enemyHealth.m_bomb, transform.position, transform.rotation) as GameObject;
					EnemyBomb bomb = bombIns.GetComponent<EnemyBomb>();
					bomb.m_BombType  = EnemyBomb.BombType.enEnemy;
					bomb.Explode(null, true);
					
					Destroy(bombIns, 10.0f);
					
					return;
					
				}
				
				// One bomb is used per bunker, e.g. 2 means bunkers one and two pass normally and
				// the third detonates.
				if (m_bombNum > 0){
					
					m_bombNum--;
				}
				
				
				backTime = Time.time;
				m_animator.SetInteger("states", 9);
				m_states = 9;
				m_selfTransform.LookAt(m_playerTransform);
				m_standInBunker = 1;
				
				m_hasShootNum = 0;
			}
			
		} else if (m_standInBunker == 1){
			if (Time.time - backTime >= m_bunkerStandTime){
				// Enemies with m_isShoot unset never fire; they leave after sitting once.
				if (!m_isShoot){
					backTime = Time.time;
					//跑去掩体
					doChangeWalk();
					m_states = 7;
					if (m_navMove != null){
						m_navMove.Resume();
					}
					return;
				}
				backTime = Time.time;
				m_animator.SetInteger("states", 10);
				m_states = 10;
				m_standInBunker = 2;
				
				m_selfTransform.LookAt(m_playerTransform);
				
				// The shot effect fires as the shoot animation starts; doShooting counts the shot
				// when the clip ends.
				m_shoot.shootEffect();
				
				
				
			}
		} else if (m_standInBunker == 2){
			if (Time.time - backTime >= m_bunkerAfterShootStandTime){
				// With m_shootNum 3, the sit-shoot cycle runs three times before moving on.
				if (m_hasShootNum >= m_shootNum){
					//跑向掩体
					backTime = Time.time;
					doChangeWalk();
					m_states = 7;
					if (m_navMove != null){
						m_navMove.Resume();
					}
					return;
				}
				
				//继续射击
				backTime = Time.time;
				
				m_animator.SetInteger("states", 9);
			
				m_states = 9;
				
				m_standInBunker = 1;
			}
		}
	}
	
	//掩体内坐着
	void doSitInBunker(){
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == Animator.StringToHash("shooting.sit")){
			if (!m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1){
				// After the sit clip and m_bunkerSitTime, stand up into sub-phase 1, which decides
				// whether to shoot.
				if (Time.time  - backTime >= m_bunkerSitTime){
					backTime = Time.time;
					m_animator.SetInteger("states", 8);
					m_states = 8;
					m_standInBunker = 1;
					
					m_selfTransform.LookAt(m_playerTransform);
				}
			}
		}
	}
	
	//射击
	void doShooting(){
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == Animator.StringToHash("shooting.shoot")){
			if (!m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1){
				// After the shoot clip and m_shootTing, count the shot and stand into sub-phase 2.
				if (Time.time  - backTime >= m_shootTing){
					backTime = Time.time;
					m_shoot.m_isShooting = true;
					m_animator.SetInteger("states", 8);
					m_states = 8;
					
					m_selfTransform.LookAt(m_playerTransform);
					
					m_standInBunker = 2;
					
					m_hasShootNum++;
				}
			}
		}
	}
	
	//拼刺刀 站立
	void doKnifeStand(){
		// m_standKnife alternates the waits: phase 0 waits m_beforKnifeStandTime and attacks
		// (state 12), phase 1 waits m_afterKnifeStandTime and returns to phase 0 without
		// attacking.
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		
		if (m_standKnife == 0){
			
			if (stateInfo.nameHash == Animator.StringToHash("knife.idle")){
				if (!m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1){
					if (Time.time  - backTime >= m_beforKnifeStandTime){
						backTime = Time.time;
						m_animator.SetInteger("states", 12);
						m_states = 12;
						
						m_standKnife = 1;
					}
				}
			}
		} else if (m_standKnife == 1){
			//攻击
			if (stateInfo.nameHash == Animator.StringToHash("knife.idle")){
				if (!m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1){
					if (Time.time  - backTime >= m_afterKnifeStandTime){
						backTime = Time.time;
						m_animator.SetInteger("states", 11);
						m_states = 11;
						
						m_standKnife = 0;
					}
				}
			}
		}
	}
	
	//拼刺刀
	void doKnife(){
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == Animator.StringToHash("knife.attack")){
			if (!m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1){
				// After the attack clip, return to knife idle; doKnifeStand is then in phase 1.
				if (Time.time  - backTime >= m_afterKnifeStandTime){
					backTime = Time.time;
					m_states = 11;
					
					m_animator.SetInteger("states", 11);
				}
			}
		}
	}
	
	void doPatrolSit(){
		if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting){
			backTime = Time.time;
			m_animator.SetInteger("states", 4);
			if (m_navMove != null){
				m_navMove.Pause();
			}
			m_states = 4;
			return;
		}
		
		
		
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == Animator.StringToHash("Base Layer.staySit")){
			if (!m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1){
				// Patrol sit (13) and patrol stand (14) alternate using the randomized
				// m_patrolsitTime and m_patrolstandTime.
				if (Time.time  - backTime >= m_patrolsitTime){
					backTime = Time.time;
					
					m_states = 14;
					m_animator.SetInteger("states", 14);
				}
			}
		}
	}
	
	void doPatrolStand(){
		if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting){
			backTime = Time.time;
			m_animator.SetInteger("states", 4);
			if (m_navMove != null){
				m_navMove.Pause();
			}
			m_states = 4;
			return;
		}
		
		
		
		if (Time.time  - backTime >= m_patrolstandTime){
			backTime = Time.time;
			
			m_states = 13;
			// m_states 13 is paired with animator value 15, whose clip doPatrolSit waits for as
			// "Base Layer.staySit".
			m_animator.SetInteger("states", 15);
		}
	}
	
	void doEnd(){
		// Freezes the animation and movement, then asks the health component for a DestoryDeath
		// with zero damage.
		m_animator.speed = 0.0f;
		
		if (m_navMove != null){
			m_navMove.Stop();
		}
		
		m_enemyHealth.CastBlood(0.0f, EnumDeath.DestoryDeath, 0.0f, false, false);
	}
	
	void doFallDown(){
		AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
		// Once the fall clip finishes, resume running toward the bunker at the speed health
		// allows.
		if (stateInfo.nameHash == Animator.StringToHash("runToPoint.fallDown")){
			if (!m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1){
				backTime = Time.time;
				m_states = 7;
				if (m_navMove != null){
					m_navMove.Resume();
				}
				doChangeWalk();
			}
		}
	}
	
	//状态切换掩体
	void doChangeWalk(){
		// Below 80 % health, walk (animator 17) at m_castBloodWalkSpeed; otherwise run (animator
		// 7) at m_shootRunSpeed.
		if (m_enemyHealth.Blood / m_enemyHealth.m_bloodMax < 0.8f){
			if (m_navMove != null){
				m_navMove.ChangeSpeed(m_castBloodWalkSpeed);
			}
			m_isCastMove = true;
			m_animator.SetInteger("states", 17);
		} else {
			if (m_navMove != null){
				m_navMove.ChangeSpeed(m_shootRunSpeed);
			}
			m_isCastMove = false;
			m_animator.SetInteger("states", 7);
		}
	}
	
	/// <summary>
	/// Switches from the patrol path to the one-way fight path, adding a Pause at every waypoint so
	/// each one is a bunker stop; enemies without navMove skip this.
	/// </summary>
	void patrolToFight(){
		if (m_navMove == null){
			return;
		}
		
		m_navMove.loopType = SWS.navMove.LoopType.none;
		m_navMove.ChangeSpeed(m_shootRunSpeed);
		m_navMove.moveToPath = true;
		m_navMove.updateRotation = true;
		m_navMove.SetPath(WaypointManager.Paths[m_fightWayName]);
		
		for(int i = 0; i < WaypointManager.Paths[m_fightWayName].waypoints.Length; i++) {
	        MessageOptions options = m_mes.GetMessageOption(i);
			options.message.Add("Pause");
	        m_mes.FillOptionWithValues(options);
	    }
		
		m_navMove.Resume();
	}
	
}
