/*
 * Runs a heavy-gun enemy as a state machine keyed by m_states, which doStaus steps once per frame
 * unless the enemy rides a vehicle, is dead or is casting blood. The enemy idles, patrols, yawns
 * and turns on a navMove path. It stops when an alert comes, either global or raised by this enemy
 * after m_notShootEnemyShootTime seconds, which sends states 0 to 3 to state 4. From there
 * patrolToFight builds a private copy of the fight path, and the enemy runs to a bunker. At the
 * bunker the m_standInBunker sub-steps make it stand and sit, arm the heavy gun and enter state
 * 11. State 11 kills one living Person enemy per 1.5 real seconds. Reaching a path end in state 10
 * removes this enemy through CastBlood.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeavyEnemy : Enemy
{
    //发射时间
    public float m_activityBackTime = 0;//敌人存在时发射  
    /// <summary>
    /// Set when this enemy becomes alerted; states 0 to 3 then switch to state 4, and the bunker
    /// states do so unless m_shouldFix is set.
    /// </summary>
    private bool m_isInEsc = false;
    //是否拿到过装备
    public bool m_hasWounded=false;



    //重机枪出现的等待时间（不攻击场景里的人会出现的时间）
    public float m_standToEscTime = 1;
    /// <summary>
    /// Real-time moment at or after which doGameOver may kill its next target.
    /// </summary>
    float m_PersonDeadStartTime;
    /// <summary>
    /// Real-time seconds between kills in doGameOver.
    /// </summary>
    float m_PersonDeadTime = 1.5f;

    /// <summary>
    /// 重武器是否修理好了
    /// </summary>
    public bool m_shouldFix=false;

    /// <summary>
    /// Per-enemy copy of the fight path built by patrolToFight.
    /// </summary>
    public SWS.PathManager pa;
    public bool m_isRun = false;
    void Start()
    {
        // Forced true at start, whatever the Inspector holds.
        m_hasWounded = true;
        m_animator = GetComponent<Animator>();
        if (EnemyController.getInstance.m_enemyFindPlayer)
        {
            m_animator.SetInteger("states", 0);
        }
        else
        {
            m_animator.SetInteger("states", 0);
        }

        m_animator.SetBool("isdeath", false);
        // -1 matches no active case in doStaus, so the enemy holds until StartShow sets state 0.
        m_states = -1;

        m_playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        m_selfTransform = transform;
        backTime = Time.time;
        m_shoot = GetComponent<EnemyShoot>();
        // This enemy fires through EnemyShoot's one-shot mode.
        m_shoot.m_isSnipe = false;
        // Start time for the self-alert timer in Update.
        m_activityBackTime = Time.time;
        m_enemyHealth = GetComponent<EnemyHealth>();
        // Enemies on the train skip navigation setup and init, so m_navMove and m_agent are not
        // assigned here.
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

    public void StartShow()
    {
        if (m_patrolOrSit)
        {
            m_animator.SetInteger("states", 14);
            m_states = 0;
        }
        else
        {
            m_states = 0;
        }

    }

    /// <summary>
    /// Appends 'Pause' to the message options of every waypoint index of the chosen path: the fight
    /// path once any enemy has found the player, otherwise the patrol path.
    /// </summary>
    public override void init()
    {
        if (EnemyController.getInstance.m_enemyFindPlayer)
        {
            for (int i = 0; i < SWS.WaypointManager.Paths[m_fightWayName].waypoints.Length; i++)
            {
                SWS.MessageOptions mo = m_mes.GetMessageOption(i);

                mo.message.Add("Pause");

                m_mes.FillOptionWithValues(mo);
            }
        }
        else
        {
            for (int i = 0; i < SWS.WaypointManager.Paths[m_patrolWayName].waypoints.Length; i++)
            {
                SWS.MessageOptions mo = m_mes.GetMessageOption(i);

                mo.message.Add("Pause");

                m_mes.FillOptionWithValues(mo);
            }
        }
        // Fight paths run once at shooting speed; patrol paths ping-pong at patrol speed.
        if (EnemyController.getInstance.m_enemyFindPlayer)
        {
            m_navMove.SetPath(SWS.WaypointManager.Paths[m_fightWayName]);
            m_navMove.loopType = SWS.navMove.LoopType.none;
            m_navMove.ChangeSpeed(m_shootRunSpeed);
        }
        else
        {
            m_navMove.SetPath(SWS.WaypointManager.Paths[m_patrolWayName]);
            m_navMove.loopType = SWS.navMove.LoopType.pingPong;
            m_navMove.ChangeSpeed(m_patrolRunSpeed);
        }

        // Started and paused at once, so the walker holds the path until a state calls Resume.
        m_navMove.StartMove();
        m_navMove.Pause();
        // While riding a vehicle that has not run out, both movers are stopped and disabled, and
        // doStaus does nothing.
        if (!m_runOutOfMoto && m_isTakeMoto)
        {
            m_navMove.Stop();
            m_agent.Stop();
            m_navMove.enabled = false;
            m_agent.enabled = false;
        }
    }

    void Update()
    {
        // m_isStandInit is a one-frame request for StartShow.
        if (m_isStandInit)
        {
            m_isStandInit = false;
            StartShow();
        }
        if (!m_isInEsc)
        {
            // A global alert is adopted directly; otherwise, m_notShootEnemyShootTime seconds
            // after Start, this enemy raises the alert for all and records the player's position.
            if (EnemyController.getInstance.m_enemyFindPlayer)
            {
                m_isInEsc = true;
            }
            else
            {
                if (Time.time - m_activityBackTime >= m_notShootEnemyShootTime)
                {
                    EnemyController.getInstance.isPlay = true;
                    EnemyController.getInstance.m_playPoint = m_playerTransform.position;
                    m_isInEsc = true;
                    EnemyController.getInstance.m_enemyFindPlayer = true;
                }
            }
        }
        doStaus();

    }

    void doStaus()
    {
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
        // States 12 and -2, and any value without a case, are idle holds.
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
                runToEnd();
                break;
            case 11:
                doGameOver();
                break;
            case 12:
                break;
            case -2:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 出生时等待
    /// </summary>
    void doBornStay()
    {
        // Shared by states 0 to 3: an alert resets the timer, plays states 4, pauses the walker
        // and hands over to doShootingStay.
        if (EnemyController.getInstance.m_enemyFindPlayer || m_isInEsc)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", 4);
            if (m_navMove != null) m_navMove.Pause();
            m_states = 4;
            return;
        }
        AnimatorStateInfo t_info = m_animator.GetCurrentAnimatorStateInfo(0);
        // Walks the patrol path only after the idle clip has fully played and m_bornStandTime has
        // passed.
        if (t_info.nameHash == Animator.StringToHash("Base Layer.idle") && !m_animator.IsInTransition(0) && t_info.normalizedTime >= 1.0f && Time.time - backTime >= m_bornStandTime)
        {
            m_animator.SetInteger("states", 1);
            m_states = 2;
            if (m_navMove != null) m_navMove.Resume();
            backTime = Time.time;
        }
    }
    void doPatrol()
    {
        if (EnemyController.getInstance.m_enemyFindPlayer || m_isInEsc)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", 4);
            if (m_navMove != null) m_navMove.Pause();
            m_states = 4;
            return;
        }
        // When m_isYawn is set, a yawn is rolled every m_yawnStartTime seconds: Random.Range(1,
        // 100) gives 1 to 99, so 29 of 99 values start one, and backTime resets either way so the
        // next roll waits a full interval.
        if (Time.time - backTime >= m_yawnStartTime)
        {
            if (m_isYawn)
            {
                backTime = Time.time;
                int roll = Random.Range(1, 100);
                if (roll < 30)
                {
                    m_animator.SetInteger("states", 2);
                    if (m_navMove != null) m_navMove.Pause();
                    m_states = 1;
                    return;
                }
            }
        }
        // A stopped agent plus a walker no longer playing marks the end of a leg, where the enemy
        // turns.
        if (m_agent == null || m_agent.velocity.magnitude <= 0.01f)
        {
            if ((m_navMove != null && !m_navMove.isPlaying) || m_navMove == null)
            {
                m_animator.SetInteger("states", 3);
                m_states = 3;
            }
        }
    }
    void doTurn()
    {
        if (EnemyController.getInstance.m_enemyFindPlayer || m_isInEsc)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", 4);
            if (m_navMove != null) m_navMove.Pause();
            m_states = 4;
            return;
        }
        AnimatorStateInfo t_info = m_animator.GetCurrentAnimatorStateInfo(0);
        // Resumes walking once the turn clip has fully played and m_turnTime has passed.
        if (t_info.nameHash == Animator.StringToHash("Base Layer.turn") && !m_animator.IsInTransition(0) && t_info.normalizedTime >= 1.0f && Time.time - backTime >= m_turnTime)
        {
            m_states = 2;
            //rotate
            if (m_navMove != null) m_navMove.Resume();
            backTime = Time.time;
            //走路动画
            m_animator.SetInteger("states", 1);
        }
    }
    void doYawn()
    {
        if (EnemyController.getInstance.m_enemyFindPlayer || m_isInEsc)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", 4);
            if (m_navMove != null) m_navMove.Pause();
            m_states = 4;
            return;
        }
        AnimatorStateInfo t_info = m_animator.GetCurrentAnimatorStateInfo(0);
        // Walking resumes after the yawn clip completes and m_yawnTime elapses.
        if (t_info.nameHash == Animator.StringToHash("Base Layer.yawn") && !m_animator.IsInTransition(0) && t_info.normalizedTime >= 1.0f && Time.time - backTime >= m_yawnTime)
        {
            m_animator.SetInteger("states", 1);
            backTime = Time.time;
            m_states = 2;
            if (m_navMove != null) m_navMove.Resume();
        }
    }
    void doShootingStay()
    {
        // After m_findPlayerStayTime the enemy switches to its fight path; m_hasWounded is read
        // after patrolToFight, which sets it true whenever m_navMove exists.
        if (Time.time - backTime >= m_findPlayerStayTime)
        {
            backTime = Time.time;
            patrolToFight();
            doChangeWalk();
            if (!m_hasWounded)
            {
                m_states = 10;
            }
            else
            {
                m_states = 7;
            }

        }
    }
    void doLookAround()
    {
        AnimatorStateInfo t_info = m_animator.GetCurrentAnimatorStateInfo(0);
        // m_shootingStates decides whether a finished look-around leads to the bunker run (state
        // 7) or to a sit (state 6).
        if (t_info.nameHash == Animator.StringToHash("runToPoint.lookaround") && !m_animator.IsInTransition(0) && t_info.normalizedTime >= 1.0f && Time.time - backTime >= m_pshootingLookTime)
        {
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
                default:
                    break;
            }
        }
    }
    void doStaySit()
    {
        AnimatorStateInfo t_info = m_animator.GetCurrentAnimatorStateInfo(0);
        if (t_info.nameHash == Animator.StringToHash("runToPoint.staysitdown") && !m_animator.IsInTransition(0) && t_info.normalizedTime >= 1.0f && Time.time - backTime >= m_pshootingStaySit)
        {
            backTime = Time.time;
            patrolToFight();
            doChangeWalk();
            m_states = 7;
        }
    }

    void doRunToBunker()
    {
        // The first time the health ratio falls below 0.8, the run slows to the wounded speed and
        // plays states 17; m_isCastMove keeps this from repeating.
        if (!m_isCastMove && m_enemyHealth.Blood / m_enemyHealth.m_bloodMax < 0.8f)
        {
            if (m_navMove != null)
            {
                m_navMove.ChangeSpeed(m_castBloodWalkSpeed);
            }
            m_isCastMove = true;
            m_animator.SetInteger("states", 17);
        }

        // Arrival, with the agent stopped and the walker idle, starts the bunker stand at sub-step
        // 0.
        if ((m_agent == null || m_agent.velocity.magnitude <= 0.01f))
        {
            if ((m_navMove == null) || (m_navMove != null && !m_navMove.isPlaying))
            {
                backTime = Time.time;
                m_animator.SetInteger("states", 4);
                m_states = 8;
                m_standInBunker = 0; //出现在掩体的起始阶段
            }
        }
    }
    void doStandOnBunker()
    {
        // Sub-step 0: a first-end enemy removes itself; otherwise, after m_firstToBunkerStandTime,
        // it sits in state 9, arms the gun and snaps to the gun's position and rotation.
        if (m_standInBunker == 0)
        {
            if (m_isFirstEnd)
            {
                doEnd();
                return;
            }
            if (Time.time - backTime >= m_firstToBunkerStandTime)
            {
                backTime = Time.time;
                m_animator.SetInteger("states", 13);
                m_states = 9;
                m_standInBunker = 1; //站在掩体的阶段
                // Once set, an alert no longer pulls the enemy out of sub-step 1 or doSitInBunker,
                // and doSitInBunker can move on to state 11.
                m_shouldFix = true; //加载武器
                if (m_woundedTransform != null)
                {
                    m_woundedTransform.gameObject.GetComponent<EnemyHeavyGun>().shoot();
                    m_selfTransform.rotation = m_woundedTransform.rotation;
                    m_selfTransform.transform.position = m_woundedTransform.position;
                }
            }
        }
        else if (m_standInBunker == 1)
        {
            // Sub-step 1: an alert before arming returns to state 4; otherwise the enemy sits
            // again every m_patrolstandTime seconds.
            if (m_isInEsc && !m_shouldFix)
            {
                backTime = Time.time;
                m_animator.SetInteger("states", 4);     //掩体没修完，注意中断
                if (m_navMove != null) m_navMove.Pause();
                m_states = 4;
                return;
            }
            if (Time.time - backTime >= m_patrolstandTime)
            {
                backTime = Time.time;
                m_animator.SetInteger("states", 9);
                m_states = 9;
                m_standInBunker = 1;
            }
        }
        else if (m_standInBunker == 2)
        {

        }
        else if (m_standInBunker == 3)
        {
        }
        else if (m_standInBunker == 4)
        {
            // Sub-step 4, set by doSitInBunker: after m_standToEscTime the walker resumes and the
            // enemy runs to the path end.
            if (Time.time - backTime >= m_standToEscTime)
            {
                if (m_navMove != null) m_navMove.Resume();
                doChangeWalk();
                m_states = 10;
            }
        }
    }
    /// <summary>
    /// 掩体中坐的动画
    /// </summary>
    void doSitInBunker()
    {
        AnimatorStateInfo t_info = m_animator.GetCurrentAnimatorStateInfo(0);
        //敌人 sollider 轮流  //播完坐的动作立即起来
        if (m_patrolOrSit && !m_isInEsc)
        {
            // Unalerted patrol sitters loop with doStandOnBunker: each sit completed after
            // m_patrolsitTime returns to state 8 at sub-step 1.
            if (t_info.nameHash == Animator.StringToHash("shooting.sit") && !m_animator.IsInTransition(0) && t_info.normalizedTime >= 1.0f && Time.time - backTime >= m_patrolsitTime)
            {
                backTime = Time.time;
                m_states = 8;
                m_animator.SetInteger("states", 8);
                m_standInBunker = 1;
            }
            return;
        }
        if (m_isInEsc && !m_shouldFix)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", 4); //掩体没修完，注意中断
            if (m_navMove != null) m_navMove.Pause();
            m_states = 4;
            return;
        }
        // Once armed and m_killPeopleTime has passed, state 11 starts; setting
        // m_PersonDeadStartTime to now lets the next doGameOver call kill at once.
        if (m_shouldFix && Time.time - backTime >= m_killPeopleTime)
        {
            backTime = Time.time;
            m_PersonDeadStartTime = Time.realtimeSinceStartup;
            m_states = 11;
            m_standInBunker = 4; //站在掩体的阶段
        }
        else
        {
            //正常运行过程：播完坐的动作、延时开枪、站起来跑

            if (t_info.nameHash == Animator.StringToHash("shooting.sit") && !m_animator.IsInTransition(0) && t_info.normalizedTime >= 1.0f && Time.time - backTime >= m_bunkerSitTime)
            {
                backTime = Time.time;
                m_states = 10;

            }
        }
    }
    void runToEnd()
    {
        // At the path end the enemy freezes its animation, stops the walker and is removed through
        // a zero-blood DestoryDeath cast.
        if ((m_agent == null || m_agent.velocity.magnitude <= 0.01f))
        {
            if ((m_navMove == null) || (m_navMove != null && !m_navMove.isPlaying))
            {
                #region 做动画
                backTime = Time.time;
                m_animator.SetInteger("states", 4);  //到达则会停止寻路，做一个准备掩体的动作
                m_animator.speed = 0f;
                if (m_navMove != null) m_navMove.Stop();
                #endregion
                m_enemyHealth.CastBlood(0, EnumDeath.DestoryDeath, 0);
            }
        }
    }
    /// <summary>
    /// 鲜血
    /// </summary>
    void doChangeWalk()
    {
        // Below a 0.8 health ratio the run uses the wounded speed and states 17, otherwise
        // shooting speed and states 7; m_isCastMove records which.
        if (m_enemyHealth.Blood / m_enemyHealth.m_bloodMax < 0.8f)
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
    /// wolrdName 01 游戏结束
    /// </summary>
    void doGameOver()
    {
        // Timed on real time, so Time.timeScale does not change the pace of at most one kill per
        // 1.5 s.
        if (m_PersonDeadStartTime <= Time.realtimeSinceStartup)
        {
            m_PersonDeadStartTime = Time.realtimeSinceStartup + m_PersonDeadTime;
            Dictionary<string, Enemy> t_enemies = EnemyController.getInstance.Enemies;
            foreach (KeyValuePair<string,Enemy> t_item in t_enemies)
            {
                Enemy enemy = t_item.Value;
                // Takes the first living Person in the dictionary's order; while m_HeavyEnemyCount
                // is not -1 only the Person with that m_count qualifies, and if it is not alive no
                // one dies this tick.
                if (enemy.m_enemyType == EnemyTypeEnum.Person && enemy.m_enemyHealth.Blood > 0)
                {
                    if (m_HeavyEnemyCount != -1)
                    {
                        if (enemy.m_count != m_HeavyEnemyCount)
                        {
                            continue;
                        }
                    }

                    // Casts the target's full blood so it dies, adds a blood effect one unit above
                    // its origin and reports its position to the UI.
                    enemy.m_enemyHealth.CastBlood(enemy.m_enemyHealth.Blood, EnumDeath.CastBlood, 100f);
                    GameObject bloodObj = Instantiate(Gun.getInstance.m_Bullet_Blood_Hit, enemy.transform.position+new Vector3(0,1,0),
                                           enemy.transform.rotation) as GameObject;
                    bloodObj.transform.parent = enemy.transform;
                    UIInputControl.getInstance.SetStopPlayPos(enemy.transform.position, true);
                    // After the first designated kill any living Person qualifies; break limits
                    // each tick to one kill.
                    m_HeavyEnemyCount = -1;
                    break;
                }
            }
        }
    }
    void doEnd()
    {
        // Same removal as in runToEnd, without changing the animator state.
        m_animator.speed = 0f;
        if (m_navMove != null) m_navMove.Stop();
        m_enemyHealth.CastBlood(0, EnumDeath.DestoryDeath, 0);
    }

    void patrolToFight()
    {
        if (m_navMove == null)
        {
            return;
        }
        // The fight leg runs once at shooting speed, with moveToPath and rotation updates enabled.
        m_navMove.loopType = SWS.navMove.LoopType.none;
        #region 换路径前处理
        m_navMove.ChangeSpeed(m_shootRunSpeed);
        m_navMove.moveToPath = true;
        m_navMove.updateRotation = true;
        //原始路径加入出生点
        Transform[] t_temptranValue;
        // Waypoints start with the enemy's own transform, then the gun spot when m_hasWounded and
        // m_woundedTransform are set, then the fight path; a 5-point fight path gives 7 entries,
        // or 6 without the gun spot.
        if (m_hasWounded && m_woundedTransform)
        {
            t_temptranValue = new Transform[SWS.WaypointManager.Paths[m_fightWayName].waypoints.Length + 2];
            t_temptranValue[0] = m_selfTransform;
            m_woundedTransform.position = m_woundedTransform.position + new Vector3(0, 0, 0);
            t_temptranValue[1] = m_woundedTransform;
            for (int i = 0; i < SWS.WaypointManager.Paths[m_fightWayName].waypoints.Length; i++)
            {
                t_temptranValue[i + 2] = SWS.WaypointManager.Paths[m_fightWayName].waypoints[i];
            }
        }
        else
        {
            // Without a gun spot, m_hasWounded is still set true.
            m_hasWounded = true;
            t_temptranValue = new Transform[SWS.WaypointManager.Paths[m_fightWayName].waypoints.Length + 1];
            t_temptranValue[0] = m_selfTransform;
            for (int i = 0; i < SWS.WaypointManager.Paths[m_fightWayName].waypoints.Length; i++)
            {
                t_temptranValue[i + 1] = SWS.WaypointManager.Paths[m_fightWayName].waypoints[i];
            }
        }
        #endregion
        m_isRun = true;
        //实例化路径
        pa = Instantiate(SWS.WaypointManager.Paths[m_fightWayName], transform.position, transform.rotation) as SWS.PathManager;

        // Only the instantiated copy gets the new waypoint list, so the shared path in
        // WaypointManager keeps its own.
        pa.waypoints = t_temptranValue;
        pa.transform.parent = m_selfTransform;
        m_navMove.SetPath(pa);
        m_navMove.Resume();

        // Waypoint 0 gets 'Resume' and every later one 'Pause'; Add appends, so messages already
        // placed by init at those indices remain.
        SWS.MessageOptions mo = m_mes.GetMessageOption(0);
        mo.message.Add("Resume");
        m_mes.FillOptionWithValues(mo);
        for (int i = 1; i < pa.waypoints.Length; i++)
        {
            SWS.MessageOptions mo1 = m_mes.GetMessageOption(i);

            mo1.message.Add("Pause");

            m_mes.FillOptionWithValues(mo1);
        }
    }
}
