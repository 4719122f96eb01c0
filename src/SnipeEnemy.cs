/*
 * Drives a sniper enemy through a state machine held in m_states, which is advanced once per
 * frame, and sets the animator's "states" integer alongside it to play the matching clip. Start
 * caches components, derives EnemyShoot timing from m_shootTime and, unless the enemy rides the
 * train, prepares the navMove path through init. Update first decides whether shooting mode begins
 * and then dispatches through doStaus. Shooting mode starts when the shared EnemyController
 * reports the player found, or when a timeout passes and this enemy raises that flag itself.
 * Patrol states converge on state 4, then move through running, bunker sitting or standing and
 * aiming (10) to firing (11), with most timers measured against backTime, which each transition
 * resets.
 */
using UnityEngine;

public class SnipeEnemy : Enemy {
	
	#region private variable 
	/// <summary>
	/// Latches to true once shooting mode begins and is never cleared in this class; patrol, turn
	/// and yawn states check it to leave for state 4.
	/// </summary>
	private bool m_isInShooting;

    /// <summary>
    /// True while the aim phase of doOpenAim runs; the shot timers there only count once this is
    /// set.
    /// </summary>
    private bool m_isOpenAim;

    /// <summary>
    /// Raised by doOpenAim one second before the aim window ends; nothing in this class clears it.
    /// </summary>
    public bool m_isEndOfSecond;

    /// <summary>
    /// Start of the current aim window, compared with m_shootTime in doOpenAim; before shooting
    /// mode it is also the base for the undiscovered-player timeout in Update.
    /// </summary>
    public float m_activityBackTime;

	//站岗状态结束后到狙击状态的过渡时间
	public float m_shootMoveTime = 0.1f;

    /// <summary>
    /// While true, a bunker sit or stand in shooting mode sends the enemy running along the fight
    /// path; arriving in doRunToBunker clears it, so the next bunker visit stays put.
    /// </summary>
    public bool m_isRunToBunker = true;

    /// <summary>
    /// Gate opened by StartShow; doBornStay does not start patrolling until it is true.
    /// </summary>
    private bool _isStartShow = false;

    /// <summary>
    /// Makes doShoot fire its effect at most once.
    /// </summary>
    private bool m_hasShoot = false;

    /// <summary>
    /// Seconds doShoot waits after the switch to state 11 before firing.
    /// </summary>
    private float m_shootLightTime = 1f;
	
	/// <summary>
	/// Number of aim restarts that still receive the half-second timer extension in doOpenAim;
	/// starts at 2.
	/// </summary>
	private int t_int = 2;
	#endregion

	#region self works
	//默认cs入口
	void Start ()
	{
		// Caching
        m_animator = GetComponent<Animator>();
		if (EnemyController.getInstance.m_enemyFindPlayer)
        {
			m_animator.SetInteger("states", 0);
		}else
        {
			m_animator.SetInteger("states", 0);
		}
		m_animator.SetBool("isdeath", false);
        m_states = 0;
        // The scene must contain an object tagged Player for this lookup to succeed.
        m_playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		m_selfTransform = transform;
        backTime = Time.time;
		m_shoot = GetComponent<EnemyShoot>();
		m_shoot.m_isSnipe = true;
		m_activityBackTime = Time.time;
		//更改射击持续时间和前置动作时间，此处的减1另有处理
		m_shoot.m_speed = 1 / m_shootTime;
		m_shoot.m_shootTime = m_shootTime - 1;
        m_enemyHealth = GetComponent<EnemyHealth>();
		// Enemies on the train get no agent, navMove or waypoint messages, which is why later
		// movement calls check m_navMove and m_agent for null.
		if (!m_isOnTheTrain)
        {
			m_agent = GetComponent<NavMeshAgent>();
			m_navMove = GetComponent<SWS.navMove>();
			m_mes = m_navMove.messages;
			addToNavMove();
            init();
        }
        doSitPatrol();

    }

    /// <summary>
    /// Runs from Update when m_isStandInit is set; patrollers flagged to sit jump straight to the
    /// bunker-sit state 9, and in every case the gate doBornStay waits for is opened.
    /// </summary>
    public void StartShow()
    {
        if (m_patrolOrSit)
        {
            m_animator.SetInteger("states", 9);
            m_states = 9;
        }
        _isStartShow = true;
    }

	/// <summary>
	/// 初始化
	/// </summary>
    public override void init()
    {
        // Each waypoint of the chosen path gets a Pause message so navMove halts at every point;
        // the fight path is used when the player is already found, otherwise the patrol path.
        if (EnemyController.getInstance.m_enemyFindPlayer)
        {
            //初始化消息框
            for (int i = 0; i < SWS.WaypointManager.Paths[m_fightWayName].waypoints.Length; i++)
            {
                SWS.MessageOptions mo = m_mes.GetMessageOption(i);
                mo.message.Add("Pause");
                m_mes.FillOptionWithValues(mo);
            }
        }
        else
        {
            //初始化消息框
            for (int i = 0; i < SWS.WaypointManager.Paths[m_patrolWayName].waypoints.Length; i++)
            {
                SWS.MessageOptions mo = m_mes.GetMessageOption(i);
                mo.message.Add("Pause");
                m_mes.FillOptionWithValues(mo);
            }
        }
		//默认用于狙击状态下的行走
		if (EnemyController.getInstance.m_enemyFindPlayer)
        {
            // In shooting mode the fight path is walked once at run speed; otherwise the patrol
            // path ping-pongs back and forth at patrol speed.
            m_navMove.SetPath(SWS.WaypointManager.Paths[m_fightWayName]);
            m_navMove.loopType = SWS.navMove.LoopType.none;
            m_navMove.ChangeSpeed(m_shootRunSpeed);
        }else
        {
            m_navMove.SetPath(SWS.WaypointManager.Paths[m_patrolWayName]);
            m_navMove.loopType = SWS.navMove.LoopType.pingPong;
            m_navMove.ChangeSpeed(m_patrolRunSpeed);
        }
        // Starting and pausing at once loads the path but leaves the enemy standing until a later
        // state resumes it.
        m_navMove.StartMove();
        m_navMove.Pause();
		//以下为非一开始站在摩托车上的初始化
        if (!m_runOutOfMoto && m_isTakeMoto)
        {
            m_navMove.Stop();
            m_agent.Stop();
            m_navMove.enabled = false;
            m_agent.enabled = false;
        }
    }
	
	//每帧进行狙击状态相关的判断
    void Update () {
        // The flag is consumed here so StartShow runs once per setting.
        if (m_isStandInit)
        {
            m_isStandInit = false;
            StartShow();
        }
		//如果未进入射击状态下的站位状态，则每帧判断是否满足条件，如Player以被发现，或在未发现Player,同时超时后
        if (!m_isInShooting)
        {
            if (EnemyController.getInstance.m_enemyFindPlayer)
            {
                m_isInShooting = true;
            }
            else
            {
                // If the player is never spotted, shooting mode is forced after
                // m_notShootEnemyShootTime seconds: with a value of 10 and Start at t=2, this
                // fires at t=12, storing the player's position and setting the controller's shared
                // found flag.
                if (Time.time - m_activityBackTime >= m_notShootEnemyShootTime)
                {
                    EnemyController.getInstance.isPlay = true;
                    EnemyController.getInstance.m_playPoint = m_playerTransform.position;
                    m_isInShooting = true;
                    EnemyController.getInstance.m_enemyFindPlayer = true;
                }
            }
        }
        // Runs every frame after the shooting-mode check, so a state sees the new m_isInShooting
        // in the same frame.
        doStaus();
	}
	
	/// <summary>
	/// 每帧根据不同的状态执行不同的动作
	/// </summary>
    void doStaus() {
        //先检测摩托车情况和本身的生死情况
        if (m_isTakeMoto && !m_runOutOfMoto)
        {
            return;
        }
        if (m_enemyHealth && m_enemyHealth.m_IsDeath)
        {
            return;
        }
        if (m_enemyHealth.m_isCastBlood)
        {
            return;
        }
		//分析当前状态
        switch(m_states)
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
                doOpenAim();
                break;
            case 11:
                doShoot();
                break;
            // State 12, and any value not listed, does nothing, so the enemy stays in its current
            // animation.
            case 12:
                break;
        }
    }

    /// <summary>
    /// 出生站岗状态, 设置动作
    /// </summary>
    void doBornStay()
    {
		//如果已进入常规狙击状态
		if (EnemyController.getInstance.m_enemyFindPlayer)
        {
            // With the player already found the enemy skips patrolling and goes straight to the
            // shooting idle, state 4, with walking paused and the timer restarted.
            backTime = Time.time;
            m_animator.SetInteger("states", 4);
            if (m_navMove != null)
            {
                m_navMove.Pause();
            }
			//判断初始状态为站岗
            m_states = 4;
            return;
        }
		//如果Player未被发现
		//取当前动作帧
		AnimatorStateInfo stateinfo = m_animator.GetCurrentAnimatorStateInfo(0);
		//根据当前动作信息和持续时间，以及是否可进行状态切换
        if (stateinfo.nameHash == Animator.StringToHash("Base Layer.idle") && !m_animator.IsInTransition(0)
            && stateinfo.normalizedTime >= 1 && Time.time - backTime >= m_bornStandTime)
        {
            // Patrol starts only when the idle clip has played through at least once
            // (normalizedTime >= 1), no transition is underway, m_bornStandTime has passed and
            // StartShow has been called.
            if (_isStartShow)
            {
                m_animator.SetInteger("states", 1);
                // Animator value 1 is paired with m_states 2 and animator 2 with m_states 1, so
                // the two numberings differ for these states.
                m_states = 2;
                if (m_navMove != null)
                {
                    m_navMove.Resume();
                }
                backTime = Time.time;
            }
        }
    }

    /// <summary>
    /// 常规巡逻状态，判断在此时需要进行的状态切换
    /// </summary>
    void doPatrol()
    {
		//如果Player 已被发现，则进入狙击状态
		if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting)
        {
            // Either the shared found flag or this enemy's own latch sends it to the shooting
            // idle, state 4.
            backTime = Time.time;
            m_animator.SetInteger("states", 4);
            if (m_navMove != null)
            {
                m_navMove.Pause();
            }
            m_states = 4;
            return;
        }

        //如果一个时间段中随机判断是否需要进入休息阶段
        if ((Time.time - backTime) >= m_yawnStartTime && m_isYawn)
        {
            // backTime resets whether or not the roll succeeds, so a yawn is tried at most once
            // per m_yawnStartTime window.
            backTime = Time.time;
            // The integer Range(1, 100) yields 1 to 99, so num < 30 matches 29 of 99 outcomes,
            // about a 29 percent chance of yawning.
            int num = UnityEngine.Random.Range(1, 100);
            if (num < 30)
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
		//判断是否需要进入转弯动作
        if(m_agent == null || m_agent.velocity.magnitude <= 0.01f)
        {
            // Standing still while navMove is not playing is treated as a reached Pause waypoint,
            // and the turn clip plays before walking resumes.
            if (m_navMove == null || !m_navMove.isPlaying)
            {
                m_animator.SetInteger("states", 3);
                m_states = 3;
            }
        }
    }

    /// <summary>
    /// 转弯状态，判断转弯时间
    /// </summary>
    void doTurn()
    {
        //如果Player 已被发现，则进入狙击状态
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
		//取动作信息
		AnimatorStateInfo stateinfo = m_animator.GetCurrentAnimatorStateInfo(0);
		//根据条件判断切换状态
        if (stateinfo.nameHash == Animator.StringToHash("Base Layer.turn") && !m_animator.IsInTransition(0)
            && stateinfo.normalizedTime >= 1 && Time.time - backTime >= m_turnTime)
        {
            // Once the turn clip completes and m_turnTime has passed, walking resumes toward the
            // next waypoint.
            m_states = 2;
            if (m_navMove != null)
            {
                m_navMove.Resume();
            }
            backTime = Time.time;
            m_animator.SetInteger("states", 1);
        }
    }

    /// <summary>
    /// 休息状态，判断休息动作是否已经完成
    /// </summary>
    void doYawn()
    {
        //如果Player 已被发现，则进入狙击状态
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
        //取动作信息
        AnimatorStateInfo stateinfo = m_animator.GetCurrentAnimatorStateInfo(0);
		//根据时间切换状态
        if (stateinfo.nameHash == Animator.StringToHash("Base Layer.yawn") && !m_animator.IsInTransition(0)
            && stateinfo.normalizedTime >= 1 && Time.time - backTime >= m_yawnTime)
        {
            // After the yawn clip finishes and m_yawnTime passes, patrol walking resumes.
            m_animator.SetInteger("states", 1);
            backTime = Time.time;
            m_states = 2;
            if (m_navMove != null)
            {
                m_navMove.Resume();
            }
        }
    }


    
    /// <summary>
    /// 狙击站位状态，IDLE,设置射击动作类型等
    /// </summary>
    void doShootingStay()
    {
        // Waits m_pshootingStayTime in the shooting idle, then branches on m_shootingStates; both
        // look-around cases share state 5 and are told apart in doLookAround.
        if (Time.time - backTime >= m_pshootingStayTime)
        {
            backTime = Time.time;
			//在状态值为falg枚举变量中切换状态
            switch (m_shootingStates)
            {
				//四种切换，切换到不同身份状态
				//看到可以进入隐蔽的状态
                case FightMoveStates.LookAroundToSit:
                    m_animator.SetInteger("states", 5);
                    m_states = 5;
                    break;
				//看到不能进入隐蔽
                case FightMoveStates.LookAroundToRun:
                    m_animator.SetInteger("states", 5);
                    m_states = 5;
                    break;
				//直接蹲下
                case FightMoveStates.Sit:
                    m_animator.SetInteger("states", 6);
                    m_states = 6;
                    break;
				//进入攻击状态
                case FightMoveStates.Run:
                    // Switches to the fight path first, then picks walk speed and animation from
                    // current health.
                    patrolToFight();
                    doChangeWalk();
                    m_states = 7;
                    break;
				//仅用于测试功能
                case FightMoveStates.Shoot:
                    // Skips running and goes straight to bunker standing with m_isRunToBunker
                    // cleared, so the bunker states will not send it running again.
                    backTime = Time.time;
                    m_animator.SetInteger("states", 20);
                    m_states = 8;
                    m_standInBunker = 0;
                    m_isRunToBunker = false;
                    break;
            }
        }
    }

    /// <summary>
    /// 狙击状态下的环视状态
    /// </summary>
    void doLookAround()
    {
		//取动作信息
		AnimatorStateInfo stateinfo = m_animator.GetCurrentAnimatorStateInfo(0);
		//根据状态切换条件切换状态
        if (stateinfo.nameHash == Animator.StringToHash("runToPoint.lookaround") && !m_animator.IsInTransition(0)
            && stateinfo.normalizedTime >= 1 && Time.time - backTime >= m_pshootingLookTime)
        {
            // Once the look-around clip finishes and m_pshootingLookTime passes, ToRun heads for
            // the bunker and ToSit crouches first.
            backTime = Time.time;
            switch (m_shootingStates)
            {
                case FightMoveStates.LookAroundToRun:
                    patrolToFight();
                    doChangeWalk();
                    m_states = 7;
                    break;
                case FightMoveStates.LookAroundToSit:
                    m_animator.SetInteger("states", 6);
                    m_states = 6;
                    break;
            }
        }
    }

    /// <summary>
    /// 坐下状态的IDLE动作
    /// </summary>
    void doStaySit()
    {
		//取动作信息
        AnimatorStateInfo stateinfo = m_animator.GetCurrentAnimatorStateInfo(0);
		//根据动作信息和持续时间切换状态
        if (stateinfo.nameHash == Animator.StringToHash("runToPoint.staysitdown") && !m_animator.IsInTransition(0)
            && stateinfo.normalizedTime >= 1 && Time.time - backTime >= m_pshootingStaySit)
        {
            // After the crouch idle the enemy always runs for the bunker along the fight path.
            backTime = Time.time;
            patrolToFight();
            doChangeWalk();
            m_states = 7;
        }
    }

    /// <summary>
    /// 跑到掩体状态，计算跑到掩体的时间，并切换状态
    /// </summary>
    void doRunToBunker()
    {
		//判断是否要进入受伤后的狂奔和剧烈搜素状态
        if (!m_isCastMove && m_enemyHealth.Blood / m_enemyHealth.m_bloodMax < 0.8f)
        {
            if (m_navMove != null)
            {
                m_navMove.ChangeSpeed(m_castBloodWalkSpeed);
            }
            m_isCastMove = true;
            m_animator.SetInteger("states", 17);
        }
		//判断是否已经成功到达掩体，或取消行走状态，两种情况均开始掩体中的动作
        if (m_agent == null || m_agent.velocity.magnitude <= 0.01f)
        {
            // Arrival is detected as near-zero agent velocity with navMove no longer playing,
            // which also covers a cancelled walk; either way the bunker stand state begins in
            // sub-mode 0.
            if (m_navMove == null || !m_navMove.isPlaying)
            {
                backTime = Time.time;
                m_animator.SetInteger("states", 8);
                m_states = 8;
                m_standInBunker = 0;
                // Clearing this keeps the bunker sit and stand states from sending the enemy
                // running again.
                m_isRunToBunker = false;
            }
        }
    }

    /// <summary>
    /// 掩体状态中站起来状态，保持2F，如果不是首次进入此状态则切换掩体中的其他状态，如果是则关闭掩体
    /// </summary>
    void doStandOnBunker()
    {
        // m_standInBunker selects the sub-mode: 0 after running in, 1 after a patrol sit, 2 for
        // the standing-shot option; in sub-mode 0 with m_isFirstEnd set the enemy is removed at
        // once through doEnd.
        if (m_standInBunker == 0)
        {
			//如果是首次在掩体中的动作
            if (m_isFirstEnd)
            {
				//则直接结束对应的逻辑
                doEnd();
                return;
            }

            // Otherwise, after m_firstToBunkerStandTime, it either sits in state 9 or, with
            // m_sitOrStandShoot, keeps standing in sub-mode 2.
            if (Time.time - backTime >= m_firstToBunkerStandTime)
            {
                backTime = Time.time;
				
                if (!m_sitOrStandShoot)
                {
					//通常逻辑下的过渡步骤
                    m_animator.SetInteger("states", 9);
                    m_states = 9;
                    m_standInBunker = 0;
                }
                else
                {
					//启用扛枪射击选型后的站姿状态
                    m_standInBunker = 2;
                }
            }

            // Turns to face the player every frame while in sub-mode 0, including the frame of the
            // switch.
            m_selfTransform.LookAt(m_playerTransform);
        }
        else if (m_standInBunker == 1)
        {
            //如果是站岗状态到掩体中后转入狂奔状态的判断
            if (m_isRunToBunker && m_isInShooting)
            {
                // A patroller resting in a bunker leaves along the fight path as soon as shooting
                // mode begins, unless it has already run to a bunker.
                backTime = Time.time;
                patrolToFight();
                doChangeWalk();
                m_states = 7;

                return;

            }

            //如果已在站岗状态进入休息状态后的等待，以及站岗状态的设定
            if (Time.time - backTime >= m_patrolstandTime)
            {
                // After m_patrolstandTime standing it sits again, so a patroller alternates
                // between sitting and standing until shooting mode starts.
                backTime = Time.time;
                m_animator.SetInteger("states", 9);
                m_states = 9;
                m_standInBunker = 1;
            }
        }else if (m_standInBunker == 2)
        {
            //此为扛着枪站姿的站岗判定，判断为站起时间，切换至品种状态
            if (Time.time - backTime >= m_bunkerSitTime)
            {
                // Standing-shot mode moves to aiming after m_bunkerSitTime without changing the
                // animator value.
                backTime = Time.time;
                m_states = 10;
            }
        }
    }

    /// <summary>
    /// 处于掩体中的坐姿状态，区分不同情况判断后续到达不同状态的条件
    /// </summary>
    void doSitInBunker()
    {
		//取动作信息
		AnimatorStateInfo stateinfo = m_animator.GetCurrentAnimatorStateInfo(0);
        // Patrol sitters not yet in shooting mode only alternate with standing; every later branch
        // in this method runs in shooting mode.
        if (m_patrolOrSit && !m_isInShooting)
        {
            if (stateinfo.nameHash == Animator.StringToHash("shooting.sit") && !m_animator.IsInTransition(0)
                && stateinfo.normalizedTime >= 1 && Time.time - backTime >= m_patrolsitTime)
            {
                backTime = Time.time;
                m_states = 8;
                m_animator.SetInteger("states", 8);
                m_standInBunker = 1;
            }
			//切换掩体中站立状态的条件
            return;
        }

        //判断进入狂奔状态的条件
        if (m_isRunToBunker && m_isInShooting)
        {
            // Same hand-off as the standing sub-mode: with the run flag still set, shooting mode
            // sends the enemy along the fight path.
            backTime = Time.time;
            patrolToFight();
            doChangeWalk();
            m_states = 7;
            return;
        }

        // With the standing-shot option the sit is left in the same frame for standing sub-mode 2.
        if (m_sitOrStandShoot)
        {
			//另一种可能性，在此状态保持一段时间后即进入扛枪状态
            backTime = Time.time;
            m_states = 8;
            m_animator.SetInteger("states", 8);
            m_standInBunker = 2;
            return;
        }

		//最终逻辑的过度状态
        if (stateinfo.nameHash == Animator.StringToHash("shooting.sit") && !m_animator.IsInTransition(0)
            && Time.time - backTime >= m_bunkerSitTime)
        {

            // Unlike the patrol branch, this only waits for m_bunkerSitTime and does not require
            // the sit clip to have finished.
            backTime = Time.time;
            m_states = 10;
        }
    }

    /// <summary>
    /// 最终状态前的开镜等待状态，在此期间逐渐将枪对准Player
    /// </summary>
    void doOpenAim()
    {
        //如果进入退出状态
        if (m_interrupt || m_enemyHealth.m_IsDeath)
        {
			//则射击狙击战斗自动断开
            m_shoot.m_snipInterrupt = true;
            // Interruption or death tells EnemyShoot to drop the snipe and halts the aim timers
            // until m_reStart is set.
            m_isOpenAim = false;
        }
		//如果重新唤醒此状态
        if (m_reStart)
        {
            // On restart the interrupt is cleared and aiming resumes facing the player; if
            // EnemyShoot was still shooting, the first two restarts push both timers 0.5 s later,
            // moving a shot due at t=14 to t=14.5.
            m_interrupt = false;
            m_reStart = false;
			//判断是否完成射击行为
            if (m_shoot.m_isShooting)
            {
				//如果未目标是第一次进行瞄准
                if (t_int > 0)
                {
                    backTime += 0.5f;
                    m_activityBackTime += 0.5f;
                }
                t_int--;
                m_isOpenAim = true;
            }
            m_shoot.m_isShooting = true;
            m_selfTransform.LookAt(m_playerTransform);
        }
		//在完成瞄准动作没有开始的情况下
        if (!m_isOpenAim && Time.time - backTime >= m_openAimTime)
        {
            // Aiming begins after m_openAimTime, and both timers start from this frame.
            m_shoot.m_isShooting = true;
            m_isOpenAim = true;
            backTime = Time.time;
            m_activityBackTime = Time.time;
        }

        // With m_shootTime 4 and aiming started at t=10, this flag rises at t=13 and the switch to
        // state 11 below happens at t=14.
        if (m_isOpenAim && (Time.time - m_activityBackTime >= m_shootTime - 1))
        {
            m_isEndOfSecond = true;
        }

		//如果已瞄准等待状态时间较长，则直接设定为射击状态时间过长，进入射击状态
        if (m_isOpenAim && (Time.time - m_activityBackTime >= m_shootTime))
        {
            // EnemyShoot is told to stop before the firing state takes over; since backTime resets
            // here, the half-second block below does not run in the same frame.
            backTime = Time.time;
            m_activityBackTime = Time.time;
            m_shoot.m_isShooting = false;
            m_states = 11;
        }
		//瞄准状态下，一种控制需要在状态描绘基础上指向Player，时间到时检测状态恢复另作处理
        if (m_isOpenAim && (Time.time - backTime >= 0.5f))
        {
            // Every half second while aiming, m_isShooting is set true again.
            backTime = Time.time;
            m_shoot.m_isShooting = true;
        }
    }
	//血量情况下的状态描述
    void doChangeWalk()
    {
        // Chooses the wounded or normal run speed and animation from the health ratio each time a
        // run starts, resetting m_isCastMove so doRunToBunker can still switch later.
        if (m_enemyHealth.Blood / m_enemyHealth.m_bloodMax < 0.8f)
        {
            if (m_navMove != null)
            {
                m_navMove.ChangeSpeed(m_castBloodWalkSpeed);
            }
            m_isCastMove = true;
            m_animator.SetInteger("states", 17);
            return;
        }
        if (m_navMove != null)
        {
            m_navMove.ChangeSpeed(m_shootRunSpeed);
        }
        m_isCastMove = false;
        m_animator.SetInteger("states", 7);
    }

    void doShoot() {
        // After m_shootLightTime seconds in state 11 the shot fires once; setting the shared game
        // type to 2 makes any SnipeEnemy reaching this point afterwards skip its own shot.
        if (Time.time - backTime >= m_shootLightTime)
        {
            if (!m_hasShoot)
            {
                if (GameDataControl.getInstance.m_gameType != 2)
                {
                    m_shoot.m_isEndShoot = true;
                    m_hasShoot = true;
                    EnemyShoot shoot = m_selfTransform.GetComponent<EnemyShoot>();
                    if (shoot != null)
                    {
                        // The snipe effect is stopped before the hit effect is applied to the
                        // player.
                        shoot.stopSnipeEffect();
                    }
                    m_animator.SetInteger("states", 18);
                    GameDataControl.getInstance.m_gameType = 2;
                    Player.getInstance.EnemyShootEffectSet(m_selfTransform);
                }
            }
        }
    }

    void patrolToFight()
    {
        // Train enemies have no navMove, so nothing happens for them.
        if (m_navMove == null)
        {
            return;
        }
        m_navMove.loopType = SWS.navMove.LoopType.none;
        m_navMove.ChangeSpeed(m_shootRunSpeed);
        m_navMove.moveToPath = true;
        m_navMove.updateRotation = true;
        // Each waypoint of the fight path gets a Pause message so the enemy stops at each point on
        // the way.
        m_navMove.SetPath(SWS.WaypointManager.Paths[m_fightWayName]);
        //初始化消息框
        for (int i = 0; i < SWS.WaypointManager.Paths[m_fightWayName].waypoints.Length; i++)
        {
            SWS.MessageOptions mo = m_mes.GetMessageOption(i);
            mo.message.Add("Pause");
            m_mes.FillOptionWithValues(mo);
        }
        // The enemy starts moving along the fight path in this frame.
        m_navMove.Resume();
    }

    void doEnd()
    {
        // Freezes the animation and movement, then removes the enemy through CastBlood with the
        // DestoryDeath kind.
        m_animator.speed = 0;
        if (m_navMove != null)
        {
            m_navMove.Stop();
        }
        m_enemyHealth.CastBlood(0, EnumDeath.DestoryDeath, 0);
    }

    #endregion
}
