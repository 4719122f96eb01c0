/*
 * Drives an enemy that may start on a motorbike through an integer state machine, which Update
 * advances each frame once m_isCanFindPlayer is set. Start randomizes timers and caches
 * components. When the enemy is not on the train, Start loads the patrol or fight waypoint path
 * into navMove and adds a "Pause" message at every waypoint, so movement halts at each one. Each
 * doXxx method checks the Animator's current clip and the time since backTime, then writes both
 * m_states and the Animator's "states" integer to move on. In combat the enemy runs to a waypoint,
 * sits and shoots there, runs on, and calls doEnd at the last waypoint.
 */
using UnityEngine;
using SWS;

public class TakeMotoEnemy : Enemy
{
    /// <summary>
    /// Seconds of running before each fall-down roll in doRunToBunker. Start shifts it by -1.5 to
    /// +2.5, so 10 becomes something between 8.5 and 12.5.
    /// </summary>
    public float m_fallDownTime = 10f;//摔倒动画
    /// <summary>
    /// Shots fired at the current bunker stop. It is reset on arrival and after the first wait,
    /// raised by doShooting, and compared with m_shootNum.
    /// </summary>
    private int m_hasShootNum;
    /// <summary>
    /// Set to the start time. If no enemy has raised the alert after m_notShootEnemyShootTime
    /// seconds from this mark, this enemy raises it.
    /// </summary>
    public float m_activityBackTime;
    /// <summary>
    /// Latches to true once this enemy is in combat. Every patrol-phase state then jumps to the
    /// combat idle, state 4.
    /// </summary>
    private bool m_isInShooting;
    /// <summary>
    /// Set once a BombEnemy with no bombs left has detonated. After that, doStandOnBunker and
    /// doTurn return at once.
    /// </summary>
    private bool m_enemyHasbomb;//自爆兵有无炸弹

    void Start()
    {
        if (m_enemyType == EnemyTypeEnum.Person)
        {
            // Only Person enemies get their patrol sit and stand durations shifted by -0.5 to +1.5
            // s, which spreads out the timing of individual enemies.
            m_patrolsitTime = m_patrolsitTime + Random.Range(-0.5f, 1.5f);
            m_patrolstandTime = m_patrolstandTime + Random.Range(-0.5f, 1.5f);
        }

        m_fallDownTime = m_fallDownTime + Random.Range(-1.5f, 2.5f);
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
        // -1 matches no case in doStaus, so no state logic runs until StartShow sets 14 or 0.
        m_states = -1;
        // FindGameObjectWithTag returns null when no object is tagged Player, and reading
        // .transform on that null throws.
        m_playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        m_selfTransform = transform;
        backTime = Time.time;

        m_shoot = this.GetComponent<EnemyShoot>();
        m_activityBackTime = Time.time;

        m_enemyHealth = GetComponent<EnemyHealth>();

        StartShow();

        // Train enemies do not fetch m_agent or m_navMove here. The state methods null-check
        // m_navMove before they use it.
        if (!m_isOnTheTrain)
        {
            m_agent = GetComponent<NavMeshAgent>();
            m_navMove = GetComponent<navMove>();
            // m_mes has to be set before init(), which edits its per-waypoint messages.
            m_mes = m_navMove.messages;
            addToNavMove();
            init();
        }
    }

    /// <summary>
    /// Patrol-or-sit enemies start in state 14, the stand half of the sit/stand cycle. Other
    /// enemies get state 0 only while the game is not paused. When timeScale is 0, m_states keeps
    /// its value and Update calls this method again once m_isStandInit is set.
    /// </summary>
    public void StartShow()
    {
        if (m_patrolOrSit)
        {
            m_animator.SetInteger("states", 14);
            m_states = 14;
        }
        else
        {
            if (Time.timeScale != 0)
            {
                m_states = 0;
            }
        }
    }

    public override void init()
    {
        // Adds one "Pause" message per waypoint on whichever path is chosen below, using the same
        // flag. Each waypoint then stops navMove, and doPatrol or doRunToBunker react to the stop.
        if (EnemyController.getInstance.m_enemyFindPlayer)
        {
            for (int i = 0; i < WaypointManager.Paths[m_fightWayName].waypoints.Length; i++)
            {
                MessageOptions op = m_mes.GetMessageOption(i);
                op.message.Add("Pause");
                m_mes.FillOptionWithValues(op);
            }
        }
        else
        {
            for (int i = 0; i < WaypointManager.Paths[m_patrolWayName].waypoints.Length; i++)
            {
                MessageOptions op = m_mes.GetMessageOption(i);
                op.message.Add("Pause");
                m_mes.FillOptionWithValues(op);
            }
        }
        if (EnemyController.getInstance.m_enemyFindPlayer)//如果已经找到玩家
        {
            m_navMove.SetPath(WaypointManager.Paths[m_fightWayName]);
            m_navMove.loopType = navMove.LoopType.none;
            m_navMove.ChangeSpeed(m_shootRunSpeed);
        }
        else//巡逻
        {
            m_navMove.SetPath(WaypointManager.Paths[m_patrolWayName]);
            m_navMove.loopType = navMove.LoopType.pingPong;
            m_navMove.ChangeSpeed(m_patrolRunSpeed);
        }
        // StartMove followed by Pause primes the path without moving. The enemy walks only when a
        // state later calls Resume.
        m_navMove.StartMove();
        m_navMove.Pause();

        // While the enemy is still on the bike, both navigation components are stopped and
        // disabled. patrolToFight returns without doing anything while m_navMove is disabled.
        if (!m_runOutOfMoto)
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
        if (m_isCanFindPlayer)
        {
            if (m_isStandInit)
            {
                m_isStandInit = false;
                StartShow();
            }
            // If another enemy has already raised the global alert, this enemy just latches
            // combat. Otherwise, once m_notShootEnemyShootTime seconds have passed since Start
            // (for example 5 s), it sets the alert and records the player's position in
            // m_playPoint. Code that reads EnemyController's flag then sees combat as well.
            if (!m_isInShooting)
            {
                if (EnemyController.getInstance.m_enemyFindPlayer)
                {
                    m_isInShooting = true;
                }
                else
                {
                    if (Time.time - m_activityBackTime >= m_notShootEnemyShootTime)
                    {
                        EnemyController.getInstance.isPlay = true;
                        EnemyController.getInstance.m_playPoint = m_playerTransform.position;
                        m_isInShooting = true;
                        EnemyController.getInstance.m_enemyFindPlayer = true;
                    }
                }
            }
            doStaus();
        }
    }

    void doStaus()
    {
        // While the enemy is riding and has not left the bike, no state logic runs.
        if (m_isTakeMoto && !m_runOutOfMoto)
        {
            return;
        }
        // A dead enemy, or one in a hit reaction (m_isCastBlood), freezes on its current state
        // until that clears.
        if (m_enemyHealth && m_enemyHealth.m_IsDeath)
        {
            return;
        }

        if (m_enemyHealth.m_isCastBlood)
        {
            return;
        }
        // m_states is the switch key here, and the Animator "states" value is set on its own path.
        // The two often differ: state 2 plays animation 1, and state 7 plays 7 or 17 depending on
        // health.
        switch (m_states)
        {
            case 0://出生站立
                doBornStay();
                break;
            case 1://伸懒腰
                doYawn();
                break;
            case 2://巡逻
                doPatrol();
                break;
            case 3://转身
                doTurn();
                break;
            case 4://射击idle
                doShootingStay();
                break;
            case 5://观望
                doLookAround();
                break;
            case 6://下蹲站立
                doStaySit();
                break;
            case 7://跑动
                doRunToBunker();
                break;
            case 8://掩体站立
                doStandOnBunker();
                break;
            case 9://掩体下蹲
                doSitInBunker();
                break;
            case 10://射击
                doShooting();
                break;
            case 11://上匕首站立
                doKnifeStand();
                break;
            case 12://挥匕首
                doKnife();
                break;
            case 13://类巡逻
                doPatrolSit();
                break;
            case 14://类巡逻
                doPatrolStand();
                break;
            case 15:
                doEnd();
                break;
            case 16://摔倒动画
                doFallDown();
                break;
        }
    }

    void doBornStay()//出生站立
    {
        // Every patrol-phase state opens with this same check. On alert it plays animation 4,
        // pauses movement and enters state 4. It also resets backTime so the timer in
        // doShootingStay starts now.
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
        // Waits until the idle clip has played through at least once, with no transition running,
        // and m_bornStandTime has passed. Then the enemy walks (animation 1, state 2) and navMove
        // resumes.
        if (stateInfo.nameHash == Animator.StringToHash("Base Layer.idle") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1 && Time.time - backTime >= m_bornStandTime)
        {
            m_animator.SetInteger("states", 1);
            m_states = 2;
            if (m_navMove != null)
            {
                m_navMove.Resume();
            }
            backTime = Time.time;
        }
    }
    void doPatrol()//巡逻
    {
        //如果已经找到玩家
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

        // Every m_yawnStartTime seconds while m_isYawn is set, the enemy rolls to yawn.
        // Random.Range(1, 100) on ints gives 1 to 99, so values 1 to 29 give a 29 in 99 chance.
        // backTime resets on every roll, so a failed roll waits a full interval before the next
        // one.
        if (Time.time - backTime >= m_yawnStartTime && m_isYawn)
        {
            backTime = Time.time;
            int temp = Random.Range(1, 100);
            if (temp < 30)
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
        // Near-zero agent velocity together with navMove not playing means a waypoint Pause
        // message has stopped the enemy, so it plays the turn (animation 3, state 3).
        if (m_agent == null || m_agent.velocity.magnitude <= 0.01f)//速度等于0代表没动
        {
            if (m_navMove == null || (!m_navMove.isPlaying && !m_enemyHealth.m_isCastBlood))
            {
                m_animator.SetInteger("states", 3);
                m_states = 3;
            }
        }
    }
    void doTurn()//转身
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
        if (m_enemyHasbomb)
        {
            return;
        }
        AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        // After the turn clip has finished and m_turnTime has passed, the enemy goes back to
        // walking along the ping-pong patrol path.
        if (stateInfo.nameHash == Animator.StringToHash("Base Layer.turn") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1 && Time.time - backTime >= m_turnTime)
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
    void doYawn()//伸懒腰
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
        // Same pattern as the idle wait: the enemy walks on only after the yawn clip has completed
        // and m_yawnTime has passed.
        if (stateInfo.nameHash == Animator.StringToHash("Base Layer.yawn") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1 && Time.time - backTime >= m_yawnTime)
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
    void doShootingStay()//开枪idle
    {
        // After m_pshootingStayTime seconds in combat idle, m_shootingStates picks the next step.
        // Both look-around variants go to state 5, Sit goes to 6, and Run switches to the fight
        // path and starts running. Any other value stays in state 4, but backTime still resets, so
        // the choice is checked again each interval.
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
                    patrolToFight();
                    doChangeWalk();
                    m_states = 7;
                    break;
            }
        }
    }
    void doLookAround()//观望
    {
        AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        // When the look-around clip has finished and m_pshootingLookTime has passed,
        // LookAroundToRun starts the run and LookAroundToSit crouches. Other values stay in this
        // state and are checked again after another full wait.
        if (stateInfo.nameHash == Animator.StringToHash("runToPoint.lookaround") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1 && Time.time - backTime >= m_pshootingLookTime)
        {
            backTime = Time.time;
            switch (m_shootingStates)
            {
                case FightMoveStates.LookAroundToRun:
                    {
                        patrolToFight();
                        doChangeWalk();
                        m_states = 7;
                    }
                    break;
                case FightMoveStates.LookAroundToSit:
                    {
                        m_animator.SetInteger("states", 6);
                        m_states = 6;
                    }
                    break;
            }
        }
    }
    void doStaySit()//下蹲站立
    {
        AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        // A Person enemy stays crouched for good. It returns before backTime resets, so this check
        // runs again every frame.
        if (stateInfo.nameHash == Animator.StringToHash("runToPoint.staysitdown") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1 && Time.time - backTime >= m_pshootingStaySit)
        {
            if (m_enemyType == EnemyTypeEnum.Person)
            {
                return;
            }
            backTime = Time.time;
            patrolToFight();
            doChangeWalk();
            m_states = 7;
        }
    }
    void doRunToBunker()//跑动
    {
        // Fall roll, like the yawn roll: every m_fallDownTime seconds there is a 29 in 99 chance
        // to pause and play the fall, state 16.
        if (Time.time - backTime >= m_fallDownTime)
        {
            backTime = Time.time;
            int temp = Random.Range(1, 100);
            if (temp < 30)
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

        // The first time health drops below 80% during a run (for example 75 of 100), the enemy
        // slows to m_castBloodWalkSpeed and plays the wounded walk, animation 17. m_isCastMove
        // keeps this from repeating.
        if (!m_isCastMove)//低于一定血量置换动画
        {
            if (m_enemyHealth.Blood / m_enemyHealth.m_bloodMax < 0.8f)
            {
                if (m_navMove != null)
                {
                    m_navMove.ChangeSpeed(m_castBloodWalkSpeed);
                }
                m_isCastMove = true;
                m_animator.SetInteger("states", 17);
            }
        }
        // The enemy has stopped at a waypoint. If currentPoint is the last index (4 on a
        // 5-waypoint path), it goes to state 15 and doEnd. Otherwise it faces the player in bunker
        // phase 0 with the shot count cleared.
        if (m_agent == null || m_agent.velocity.magnitude <= 0.01f)
        {
            if (m_navMove == null || (!m_navMove.isPlaying && !m_enemyHealth.m_isCastBlood))
            {
                if (m_navMove != null && m_navMove.currentPoint >= WaypointManager.Paths[m_fightWayName].waypoints.Length - 1)
                {
                    m_states = 15;
                    return;
                }

                backTime = Time.time;
                m_animator.SetInteger("states", 8);
                m_selfTransform.LookAt(m_playerTransform);
                m_states = 8;
                m_standInBunker = 0;
                m_hasShootNum = 0;
            }
        }
    }
    void doStandOnBunker()//掩体站立
    {
        // m_standInBunker holds the bunker sub-phase. 0 is just arrived, 1 is ready to shoot, and
        // 2 is just fired.
        if (m_standInBunker == 0)
        {
            if (m_enemyHasbomb)//如果是炸弹兵还有炸弹
            {
                return;
            }
            else if (m_isFirstEnd)
            {
                doEnd();
                return;
            }
            // After m_firstToBunkerStandTime, a BombEnemy with no bombs left spawns m_bomb at its
            // own position, calls Explode on it, and destroys the clone after 10 s. Any enemy with
            // bombs left uses one per bunker instead. With m_bombNum 2, the enemy goes 2 to 1,
            // then 1 to 0, and explodes at the third bunker.
            if (Time.time - backTime >= m_firstToBunkerStandTime)
            {
                if (m_enemyType == EnemyTypeEnum.BombEnemy && m_bombNum == 0)
                {
                    m_enemyHasbomb = true;
                    if (m_navMove != null)
                    {
                        m_navMove.Stop();
                    }

                    GameObject m_bomb = Instantiate(m_enemyHealth.m_bomb, transform.position, transform.rotation) as GameObject;
                    m_bomb.GetComponent<EnemyBomb>().Explode(null, true);
                    Destroy(m_bomb, 10);

                    return;
                }
                else if (m_bombNum > 0)
                {
                    m_bombNum--;
                }
                backTime = Time.time;
                m_animator.SetInteger("states", 9);
                m_states = 9;
                m_selfTransform.LookAt(m_playerTransform);
                m_standInBunker = 1;
                m_hasShootNum = 0;
            }
        }
        else if (m_standInBunker == 1)
        {
            // Enemies with m_isShoot false run on after m_bunkerStandTime. Shooters play the shot
            // (state 10) and trigger m_shoot.shootEffect.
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
                m_animator.SetInteger("states", 10);//射击
                m_states = 10;
                m_standInBunker = 2;
                m_selfTransform.LookAt(m_playerTransform);
                m_shoot.shootEffect();
            }
        }
        else if (m_standInBunker == 2)
        {
            // Once m_hasShootNum reaches m_shootNum, the enemy runs to the next bunker. Otherwise
            // it crouches again for another cycle. With m_shootNum 3, the cycle is shoot, sit,
            // shoot, sit, shoot, then run.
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
               backTime = Time.time;
               m_animator.SetInteger("states", 9);
               m_states = 9;
               m_standInBunker = 1;
               

            }
        }
    }
    void doSitInBunker()//掩体下蹲
    {
        AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        // When the sit clip has finished and m_bunkerSitTime has passed, the enemy stands in phase
        // 1. From there doStandOnBunker decides whether to shoot.
        if (stateInfo.nameHash == Animator.StringToHash("shooting.sit") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1 && Time.time - backTime >= m_bunkerSitTime)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", 8);
            m_states = 8;
            m_standInBunker = 1;
            m_selfTransform.LookAt(m_playerTransform);
        }
    }
    void doShooting()//射击
    {
        AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        // When the shoot clip has finished and m_shootTing has passed, this sets
        // m_shoot.m_isShooting, counts one shot, and returns to standing in phase 2.
        if (stateInfo.nameHash == Animator.StringToHash("shooting.shoot") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1 && Time.time - backTime >= m_shootTing)
        {
            backTime = Time.time;
            m_shoot.m_isShooting = true;
            m_animator.SetInteger("states", 8);
            m_states = 8;
            m_selfTransform.LookAt(m_playerTransform);
            m_standInBunker = 2;

            m_hasShootNum++;
        }
    }
    void doKnifeStand()//上匕首站立
    {
        AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        // m_standKnife alternates the wait around each strike. Phase 0 waits m_beforKnifeStandTime
        // in knife.idle and then attacks, setting phase 1. Back in state 11, phase 1 waits
        // m_afterKnifeStandTime and resets to phase 0.
        if (m_standKnife == 0)
        {
            if (stateInfo.nameHash == Animator.StringToHash("knife.idle") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1 && Time.time - backTime >= m_beforKnifeStandTime)
            {
                backTime = Time.time;
                m_animator.SetInteger("states", 12);
                m_states = 12;
                m_standKnife = 1;
            }
        }
        else if (m_standKnife == 1)
        {
            if (stateInfo.nameHash == Animator.StringToHash("knife.idle") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1 && Time.time - backTime >= m_afterKnifeStandTime)
            {
                backTime = Time.time;
                m_animator.SetInteger("states", 11);
                m_states = 11;
                m_standKnife = 0;
            }
        }
    }
    void doKnife()//挥匕首
    {
        AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        // When the attack clip has finished, this returns to state 11 and leaves m_standKnife at
        // 1, so the after-strike wait comes next.
        if (stateInfo.nameHash == Animator.StringToHash("knife.attack") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1 && Time.time - backTime >= m_afterKnifeStandTime)
        {
            backTime = Time.time;
            m_states = 11;
            m_animator.SetInteger("states", 11);
        }
    }
    void doPatrolSit()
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
        // States 13 and 14 form the sit/stand patrol cycle. This half waits for the staySit clip
        // to finish and for m_patrolsitTime, then switches to the stand half.
        if (stateInfo.nameHash == Animator.StringToHash("Base Layer.staySit") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1 && Time.time - backTime >= m_patrolsitTime)
        {
            backTime = Time.time;
            m_states = 14;
            m_animator.SetInteger("states", 14);
        }
    }
    void doPatrolStand()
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
        // The stand half is purely time-based. After m_patrolstandTime it sets m_states to 13 and
        // the Animator value to 15.
        if (Time.time - backTime >= m_patrolstandTime)
        {
            backTime = Time.time;
            m_states = 13;
            m_animator.SetInteger("states", 15);
        }
    }
    void doEnd()
    {
        // Freezes the animation and stops navigation before handing the enemy to CastBlood with
        // EnumDeath.DestoryDeath. doStandOnBunker also reaches here when m_isFirstEnd is set.
        m_animator.speed = 0;
        if (m_navMove != null)
        {
            m_navMove.Stop();
        }
        m_enemyHealth.CastBlood(0, EnumDeath.DestoryDeath, 0);
    }

    void doFallDown()//摔倒
    {
        AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        // This waits only for the fall clip to finish, with no timer, and then resumes running.
        // doChangeWalk re-applies the speed and animation that fit the current health.
        if (stateInfo.nameHash == Animator.StringToHash("runToPoint.fallDown") && !m_animator.IsInTransition(0) && stateInfo.normalizedTime >= 1)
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
    void doChangeWalk()//切换文动画
    {
        // Called each time a run starts. At exactly 80% health (80 of 100) the ratio is not below
        // 0.8, so the enemy gets the normal run. Unlike the check in doRunToBunker, this branch
        // also clears m_isCastMove.
        if (m_enemyHealth.Blood / m_enemyHealth.m_bloodMax < 0.8f)//低于一定血量置换动画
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

    void patrolToFight()
    {
        // Returns without any change when navMove is missing or disabled, as init leaves it while
        // the enemy rides.
        if (m_navMove == null)
        {
            return;
        }
        if (!m_navMove.enabled)
        {
            return;
        }
        // Marks the enemy as off the bike, so doStaus no longer returns early. It then loads the
        // fight path as a non-looping route at combat speed, adds a Pause at each waypoint, and
        // starts and resumes movement right away.
        m_runOutOfMoto = true;
        m_navMove.loopType = navMove.LoopType.none;
        m_navMove.ChangeSpeed(m_shootRunSpeed);
        m_navMove.moveToPath = true;
        m_navMove.updateRotation = true;
        m_navMove.SetPath(WaypointManager.Paths[m_fightWayName]);

        for (int i = 0; i < WaypointManager.Paths[m_fightWayName].waypoints.Length; i++)
        {
            MessageOptions op = m_mes.GetMessageOption(i);
            op.message.Add("Pause");
            m_mes.FillOptionWithValues(op);
        }
        m_navMove.StartMove();
        m_navMove.Resume();
    }
}
