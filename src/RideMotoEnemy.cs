/*
 * Drives an enemy riding a motorcycle through a per-frame state machine held in the integer
 * m_states, where most states advance only once the current animator clip has played through and a
 * timer measured from backTime has run out. Start gathers components and picks the first state,
 * and init loads either a slow ping-pong patrol path or a fast one-way fight path into navMove and
 * leaves it paused. Once m_isCanFindPlayer is set, Update switches to combat, either because the
 * shared EnemyController already reports the player found or because m_notShootEnemyShootTime has
 * passed, and then dispatches through doStaus. Idle states turn into ShootingStay when combat
 * starts. The enemy then runs along the fight path, stopping at each waypoint to sit, stand, shoot
 * and possibly drop its passenger or a bomb, and at the last waypoint it removes itself. The
 * companion EnemyMoto is told to run fast or stop as the rider moves or halts.
 */
using UnityEngine;
using SWS;

public class RideMotoEnemy : Enemy
{

    /// <summary>
    /// Counts finished shots at the current bunker stop; it is reset to 0 on arrival and compared
    /// with m_shootNum in the after-shot phase.
    /// </summary>
    private int m_hasShootNum;

    /// <summary>
    /// Time at which Start ran; Update measures m_notShootEnemyShootTime from it before this enemy
    /// raises the alarm on its own.
    /// </summary>
    public float m_activityBackTime;

    /// <summary>
    /// Latched true once this enemy enters combat and never cleared in this class; every idle
    /// handler checks it alongside the global found-player flag.
    /// </summary>
    private bool m_isInShooting;

    /// <summary>
    /// Jittered in Start by a random -1.5 to 2.5, so the default 10 becomes a value between 8.5 and
    /// 12.5 seconds.
    /// </summary>
    public float m_fallDownTime = 10f;

    /// <summary>
    /// Motorcycle object tied to this rider.
    /// </summary>
    public GameObject m_motoObj;

    /// <summary>
    /// Companion vehicle; its passenger m_enmy_en gets sit, look and escape commands, and
    /// setRunFast and setRunStop follow the rider's movement.
    /// </summary>
    public EnemyMoto m_moto;

    /// <summary>
    /// Hidden in Start when assigned.
    /// </summary>
    public GameObject m_gunObj;

    /// <summary>
    /// When true, a bunker stop with no bombs left ejects the passenger through doOutEnemy.
    /// </summary>
    public bool m_outMoto;
    /// <summary>
    /// Set once a bomb enemy detonates; it then freezes doTurn and the first bunker phase.
    /// </summary>
    private bool m_enemyHasbomb;
    /// <summary>
    /// Fixes the movement speeds (patrol 0.5, wounded 4, fight 4.5) before init reads them, so init
    /// must run after these assignments.
    /// </summary>
    private void Start()
    {
        m_isShoot = false;
        m_patrolRunSpeed = 0.5f;
        m_castBloodWalkSpeed = 4f;
        m_shootRunSpeed = 4.5f;
        if(m_enemyType == EnemyTypeEnum.Person)
        {
            // Person enemies get random patrol sit and stand times, e.g. a base of 3 becomes
            // anywhere from 2.5 to 4.5 seconds.
            m_patrolsitTime += Random.Range(-0.5f,1.5f);
            m_patrolstandTime += Random.Range(-0.5f,1.5f);
        }
        
        m_fallDownTime += Random.Range(-1.5f,2.5f);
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
        if (m_gunObj)
        {
            m_gunObj.SetActive(false);
        }
        // -1 matches no case in doStaus, so the enemy does nothing until StartShow assigns a real
        // state.
        m_states = -1;
        // Needs an object tagged Player to exist in the scene when Start runs.
        m_playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        m_selfTransform = transform;
        // backTime is the shared stamp every state timer measures from.
        backTime = Time.time;
        m_shoot = GetComponent<EnemyShoot>();
        m_activityBackTime = Time.time;
        m_enemyHealth = GetComponent<EnemyHealth>();
        // Picks the first state before any navigation is set up; the handlers for those states
        // guard all navMove calls with null checks.
        StartShow();
        // A train-mounted enemy skips fetching the agent and path mover here, so path-driven steps
        // in later handlers fall through their null checks.
        if(!m_isOnTheTrain)
        {
            m_agent = GetComponent<NavMeshAgent>();
            m_navMove = GetComponent<navMove>();
            // The message component is needed by init to attach messages to each waypoint.
            m_mes = m_navMove.messages;
            addToNavMove();
            init();
        }
    }

    /// <summary>
    /// Sets the opening state, which Update can also re-run once through m_isStandInit.
    /// </summary>
    public void StartShow()
    {
        // Patrolling enemies start standing; the others start in BornStay.
        if (m_patrolOrSit)
        {
            m_animator.SetInteger("states", (int)MotoEnemyStates.PatrolStand);
            m_states = (int)MotoEnemyStates.PatrolStand;
        }
        else if(Time.timeScale!=0)
        {
            m_states = (int)MotoEnemyStates.BornStay;
        }
    }

    /// <summary>
    /// Picks the fight path when the player is already found and the patrol path otherwise. It adds
    /// a Pause message to each waypoint's options of that path, then assigns the path, loop type
    /// and speed. It ends with StartMove followed at once by Pause, so the agent is placed on the
    /// path but waits until a state handler calls Resume.
    /// </summary>
    public override void init()
    {
        if (EnemyController.getInstance.m_enemyFindPlayer)
        {
            // One message option per waypoint; a path of 5 points gets 5 Pause entries.
            for (int i = 0; i < WaypointManager.Paths[m_fightWayName].waypoints.Length; ++i)
            {
                MessageOptions option = m_mes.GetMessageOption(i);
                option.message.Add("Pause");
                m_mes.FillOptionWithValues(option);
            }
        }
        else
        {
            for (int i = 0; i < WaypointManager.Paths[m_patrolWayName].waypoints.Length; ++i)
            {
                MessageOptions option = m_mes.GetMessageOption(i);
                option.message.Add("Pause");
                m_mes.FillOptionWithValues(option);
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
            m_navMove.SetPath(WaypointManager.Paths[m_patrolWayName]);
            m_navMove.loopType = navMove.LoopType.pingPong;
            m_navMove.ChangeSpeed(m_patrolRunSpeed);
        }
        m_navMove.StartMove();
        m_navMove.Pause();
    }

    /// <summary>
    /// Nothing runs until m_isCanFindPlayer is true, so the enemy stays frozen in its state until
    /// then.
    /// </summary>
    private void Update()
    {
        if(m_isCanFindPlayer)
        {
            // One-shot request to rerun StartShow, cleared first so it fires only once.
            if(m_isStandInit)
            {
                m_isStandInit = false;
                StartShow();
            }
            if (!m_isInShooting)
            {
                if (EnemyController.getInstance.m_enemyFindPlayer)
                {
                    m_isInShooting = true;
                }
                else
                {
                    // Example: Start at t=2 with m_notShootEnemyShootTime 5 raises the alarm at
                    // t>=7 if no other enemy has already done so.
                    if (Time.time - m_activityBackTime >= m_notShootEnemyShootTime)
                    {
                        EnemyController.getInstance.isPlay = true;
                        // Records where the player stood and sets the shared flag, which every
                        // other enemy's idle handlers read and react to on their next frame.
                        EnemyController.getInstance.m_playPoint = m_playerTransform.position;
                        m_isInShooting = true;
                        EnemyController.getInstance.m_enemyFindPlayer = true;
                    }
                }
            }
            doStaus();
        }
    }

    /// <summary>
    /// Dispatches one handler per frame according to m_states; values with no case here, such as -1
    /// or RunToBunkerMiao, do nothing that frame.
    /// </summary>
    private void doStaus()
    {
        if (m_enemyHealth && m_enemyHealth.m_IsDeath)
            return;
        // While the health component reports a hit reaction, the state machine pauses so no
        // timer-driven transition runs over it.
        if (m_enemyHealth.m_isCastBlood)
            return;
        switch (m_states)
        {

            case (int)MotoEnemyStates.BornStay:
                doBornStay();
                break;
            case (int)MotoEnemyStates.Yawn:
                doYawn();
                break;
            case (int)MotoEnemyStates.Patrol:
                doPatrol();
                break;
            case (int)MotoEnemyStates.Turn:
                doTurn();
                break;
            case (int)MotoEnemyStates.ShootingStay:
                doShootingStay();
                break;
            case (int)MotoEnemyStates.LookAround:
                doLookAround();
                break;
            case (int)MotoEnemyStates.SitAndStay:
                doStaySit();
                break;
            case (int)MotoEnemyStates.RunToBunker:
                doRunToBunker();
                break;
            case (int)MotoEnemyStates.StandOnBunker:
                doStandOnBunker();
                break;
            case (int)MotoEnemyStates.SitInBunker:
                doSitInBunker();
                break;
            case (int)MotoEnemyStates.Shooting:
                doShooting();
                break;
            case (int)MotoEnemyStates.KnofeStand:
                doKnifeStand();
                break;
            case (int)MotoEnemyStates.Knofe:
                doKnife();
                break;
            case (int)MotoEnemyStates.PatrolSit:
                doPatrolSit();
                break;
            case (int)MotoEnemyStates.PatrolStand:
                doPatrolStand();
                break;
            case (int)MotoEnemyStates.End:
                doEnd();
                break;
            case (int)MotoEnemyStates.FallDown:
                doFallDown();
                break;
        }
    }
    /// <summary>
    /// 到达站立等待
    /// </summary>
    private void doBornStay()
    {
        // Combat interrupts the wait: pause the path, show ShootingStay and reveal the moto's
        // enemy parent object.
        if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", (int)MotoEnemyStates.ShootingStay);
            if (m_navMove != null)
            {
                m_navMove.Pause();
            }

            m_states = (int)MotoEnemyStates.ShootingStay;
            m_moto.m_enemyParent.SetActive(true);
            return;
        }
        AnimatorStateInfo currentInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        // Waits until the idle clip is fully played (normalizedTime 1 or more), no transition is
        // running and m_bornStandTime has elapsed.
        if (currentInfo.nameHash == Animator.StringToHash("Base Layer.idle") && !m_animator.IsInTransition(0) && currentInfo.normalizedTime >= 1 && Time.time - backTime >= m_bornStandTime)
        {
            // The animator receives the Yawn value while the logic state goes straight to Patrol
            // and the path resumes.
            m_animator.SetInteger("states", (int)MotoEnemyStates.Yawn);
            m_states = (int)MotoEnemyStates.Patrol;
            if (m_navMove != null)
            {
                m_navMove.Resume();
            }

            backTime = Time.time;
            m_moto.m_enemyParent.SetActive(true);
        }
    }

    /// <summary>
    /// 巡逻状态
    /// </summary>
    private void doPatrol() //这里判断
    {
        if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", (int)MotoEnemyStates.ShootingStay);
            if (m_navMove != null)
            {
                m_navMove.Pause();
            }

            m_states = (int)MotoEnemyStates.ShootingStay;
            return;
        }
        if (m_agent == null || m_agent.velocity.magnitude <= 0.01f)
        {
            if (m_navMove == null || (!m_navMove.isPlaying && !m_enemyHealth.m_isCastBlood))
            {
                m_animator.SetInteger("states", (int)MotoEnemyStates.Turn);
                m_states = (int)MotoEnemyStates.Turn;
            }
        }
    }

    /// <summary>
    /// 转身
    /// </summary>
    private void doTurn()
    {
        if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", (int)MotoEnemyStates.ShootingStay);
            if (m_navMove != null)
            {
                m_navMove.Pause();
            }

            m_states = (int)MotoEnemyStates.ShootingStay;
            return;
        }
        // Once the bomb has gone off, the enemy stays in this state for good.
        if(m_enemyHasbomb)
        {
            return;
        }
        AnimatorStateInfo currentInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        if (currentInfo.nameHash == Animator.StringToHash("Base Layer.turn") && !m_animator.IsInTransition(0) && currentInfo.normalizedTime >= 1 && Time.time - backTime >= m_turnTime)
        {
            m_states = (int)MotoEnemyStates.Patrol;
            if (m_navMove != null)
            {
                m_navMove.Resume();
            }

            backTime = Time.time;
            m_animator.SetInteger("states", (int)MotoEnemyStates.Yawn);
        }
    }
    /// <summary>
    /// 打哈欠
    /// </summary>
    private void doYawn()
    {
        if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", (int)MotoEnemyStates.ShootingStay);
            if (m_navMove != null)
            {
                m_navMove.Pause();
            }

            m_states = (int)MotoEnemyStates.ShootingStay;
            return;
        }
        AnimatorStateInfo currentInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        if (currentInfo.nameHash == Animator.StringToHash("Base Layer.yawn") && !m_animator.IsInTransition(0) && currentInfo.normalizedTime >= 1 && Time.time - backTime >= m_yawnTime)
        {

            m_animator.SetInteger("states", (int)MotoEnemyStates.Yawn);
            backTime = Time.time;
            m_states = (int)MotoEnemyStates.Patrol;
            if (m_navMove != null)
            {
                m_navMove.Resume();
            }
        }
    }
    /// <summary>
    /// 射击等待
    /// </summary>
    private void doShootingStay()
    {
        if (Time.time - backTime >= m_pshootingStayTime)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", (int)MotoEnemyStates.SitAndStay);
            m_states = (int)MotoEnemyStates.SitAndStay;
        }
    }

    /// <summary>
    /// 左右顾盼
    /// </summary>
    private void doLookAround()
    {
        AnimatorStateInfo currentInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        if (currentInfo.nameHash == Animator.StringToHash("runToPoint.lookaround") && !m_animator.IsInTransition(0) && currentInfo.normalizedTime >= 1 && Time.time - backTime >= m_pshootingLookTime)
        {
            backTime = Time.time;
            switch (m_shootingStates)
            {
                case FightMoveStates.LookAroundToRun:
                    patrolToFight();
                    doChangeWalk();
                    m_states = (int)MotoEnemyStates.RunToBunker;
                    break;
                case FightMoveStates.LookAroundToSit:
                    m_animator.SetInteger("states", (int)MotoEnemyStates.SitAndStay);
                    m_states = (int)MotoEnemyStates.SitAndStay;
                    break;
            }
        }
    }
    /// <summary>
    /// 坐姿等待
    /// </summary>
    private void doStaySit()
    {
        AnimatorStateInfo currentInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        if (currentInfo.nameHash == Animator.StringToHash("runToPoint.staysitdown") && !m_animator.IsInTransition(0) && currentInfo.normalizedTime >= 1 && Time.time - backTime >= m_pshootingStaySit)
        {
            if (m_enemyType == EnemyTypeEnum.Person)
            {
                return;
            }
            backTime = Time.time;
            patrolToFight();
            doChangeWalk();
            m_states = (int)MotoEnemyStates.RunToBunker;
        }
    }
    /// <summary>
    /// 跑到掩体
    /// </summary>
    private void doRunToBunker()
    {
        // Applies once per run: e.g. Blood 70 of m_bloodMax 100 gives 0.7, below 0.8, so speed
        // drops to 4 and the limping run animation plays.
        if (!m_isCastMove && m_enemyHealth.Blood / m_enemyHealth.m_bloodMax < 0.8f)
        {
            if (m_navMove != null)
            {
                m_navMove.ChangeSpeed(m_castBloodWalkSpeed);
            }
            m_isCastMove = true;
            m_animator.SetInteger("states", (int)MotoEnemyStates.RunToBunkerMiao);
        }
        if (m_agent == null || m_agent.velocity.magnitude <= 3f)
        {
            if (m_navMove == null || (!m_navMove.isPlaying && !m_enemyHealth.m_isCastBlood))
            {
                // Quadrants 2 and 4 from GetDeadAngle turn the enemy the negative way, and 1 and 3
                // the positive way.
                int angle = Tools.GetDeadAngle(m_selfTransform, m_playerTransform);
                int flag = 1;
                switch (angle)
                {
                    case 1:
                        break;
                    case 2:
                        flag = -1;
                        break;
                    case 3:
                        break;
                    case 4:
                        flag = -1;
                        break;
                }
                // Turn speed grows with the yaw gap: a 90 degree difference at deltaTime 0.02
                // turns 1.8 degrees this frame.
                m_selfTransform.Rotate(new Vector3(0f, (float)flag, 0f), Time.deltaTime * Mathf.Abs(m_selfTransform.rotation.eulerAngles.y - m_playerTransform.rotation.eulerAngles.y));
            }
        }
        if (m_agent == null || m_agent.velocity.magnitude <= 0.01f)
        {
            if (m_navMove == null || (!m_navMove.isPlaying && !m_enemyHealth.m_isCastBlood))
            {
                // Reaching the last waypoint index (length minus 1) ends the run instead of
                // starting another bunker stop.
                if (m_navMove != null && m_navMove.currentPoint >= WaypointManager.Paths[m_fightWayName].waypoints.Length - 1)
                {
                    m_states = (int)MotoEnemyStates.End;
                    return;
                }
                backTime = Time.time;
                m_animator.SetInteger("states", (int)MotoEnemyStates.StandOnBunker);
                m_states = (int)MotoEnemyStates.StandOnBunker;
                // Each new stop starts in bunker phase 0 with the shot counter cleared.
                m_standInBunker = 0;
                m_hasShootNum = 0;
            }
        }
    }
    /// <summary>
    /// 让敌人滚出去
    /// </summary>
    private void doOutEnemy()
    {
        if(m_moto.m_enemy != null && m_moto.m_enmy_en.m_enemyHealth.Blood > 0)
        {
            m_moto.m_enmy_en.dorunOutOf();
            m_moto.m_enmy_en.gameObject.transform.parent = m_moto.m_enemyAllParent.transform;
            m_moto.m_enmy_en = null;
            m_moto.m_enemy = null;
        }
    }

    /// <summary>
    /// 站在掩体上
    /// </summary>
    private void doStandOnBunker()
    {
        if (m_standInBunker == 0)
        {
            if(m_enemyHasbomb) //说明敌人有炸弹
            {
                return;
            }
            if (m_isFirstEnd)
            {
                doEnd();
                return;
            }
            if (Time.time - backTime >= m_firstToBunkerStandTime)
            {
                // A bomb enemy with no bombs left detonates a copy of the health component's bomb
                // prefab at its own position and stops moving. The copy is destroyed after 10
                // seconds.
                if (m_enemyType == EnemyTypeEnum.BombEnemy && m_bombNum == 0)
                {
                    m_enemyHasbomb = true;
                    if (m_navMove != null)
                    {
                        m_navMove.Stop();
                    }
                    GameObject bomb = (GameObject)GameObject.Instantiate(m_enemyHealth.m_bomb, transform.position, transform.rotation);
                    bomb.GetComponent<EnemyBomb>().Explode(null, true);
                    GameObject.Destroy(bomb, 10);
                }
                else
                {
                    // m_bombNum counts stops down: with 2, the first two stops only decrement it,
                    // and the third stop ejects the passenger when m_outMoto is set.
                    if (m_bombNum <= 0 && m_outMoto)
                    {
                        doOutEnemy();
                    }
                    if (m_bombNum > 0)
                    {
                        m_bombNum--;
                    }
                    if(m_moto.m_enmy_en != null)
                    {
                        m_moto.m_enmy_en.doSitLook();
                    }
                    // The moto stops while the rider sits, and doChangeWalk makes it run fast
                    // again on departure.
                    m_moto.setRunStop();
                    backTime = Time.time;
                    m_animator.SetInteger("states", (int)MotoEnemyStates.SitInBunker);
                    m_states = (int)MotoEnemyStates.SitInBunker;
                    m_standInBunker = 1;
                    m_hasShootNum = 0;
                }
                
            }
        }
        else if (m_standInBunker == 1)
        {
            if (Time.time - backTime >= m_bunkerStandTime)
            {
                // A non-shooting enemy leaves after one sit and stand cycle, sending its passenger
                // back to its escape pose and resuming the path.
                if (!m_isShoot)
                {
                    backTime = Time.time;
                    doChangeWalk();
                    m_states = (int)MotoEnemyStates.RunToBunker;
                    if(m_moto.m_enmy_en != null)
                    {
                        m_moto.m_enmy_en.doSitEsc();
                    }

                    if (m_navMove != null)
                    {
                        m_navMove.Resume();
                    }
                    
                }
                else
                {
                    backTime = Time.time;
                    m_animator.SetInteger("states", (int)MotoEnemyStates.Shooting);
                    m_states = (int)MotoEnemyStates.Shooting;
                    m_standInBunker = 2;
                    // Fires the shot effect when the shooting animation starts; doShooting counts
                    // the shot once the clip finishes.
                    m_shoot.shootEffect();
                }
            }
        }
        else if (m_standInBunker == 2)
        {
            if (Time.time - backTime >= m_bunkerAfterShootStandTime)
            {
                // Example with m_shootNum 2: shoot (1), sit, stand, shoot (2), then leave. With
                // m_shootNum 0 or 1, the enemy leaves after a single shot.
                if (m_hasShootNum >= m_shootNum)
                {
                    backTime = Time.time;
                    doChangeWalk();
                    m_states = (int)MotoEnemyStates.RunToBunker;
                    if(m_moto.m_enmy_en != null)
                    {
                        m_moto.m_enmy_en.doSitEsc();
                    }
                    if(m_navMove != null)
                    {
                        m_navMove.Resume();
                    }
                }
                else
                {
                    backTime = Time.time;
                    m_animator.SetInteger("states", (int)MotoEnemyStates.SitInBunker);
                    m_states = (int)MotoEnemyStates.SitInBunker;
                    m_standInBunker = 1;
                }
            }
        }
    }
    /// <summary>
    /// 坐着进入坐到完毕
    /// </summary>
    private void doSitInBunker()
    {
        AnimatorStateInfo currentInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        if (currentInfo.nameHash == Animator.StringToHash("shooting.sit") && !m_animator.IsInTransition(0) && currentInfo.normalizedTime >= 1 && Time.time - backTime >= m_bunkerSitTime)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", (int)MotoEnemyStates.StandOnBunker);
            m_states = (int)MotoEnemyStates.StandOnBunker;
            m_standInBunker = 1;
        }
    }
    /// <summary>
    /// 射击
    /// </summary>
    private void doShooting()
    {
        AnimatorStateInfo currentInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        if (currentInfo.nameHash == Animator.StringToHash("shooting.shoot") && !m_animator.IsInTransition(0) && currentInfo.normalizedTime >= 1 && Time.time - backTime >= m_shootTing)
        {
            backTime = Time.time;
            m_shoot.m_isShooting = true;
            m_animator.SetInteger("states", (int)MotoEnemyStates.StandOnBunker);
            m_states = (int)MotoEnemyStates.StandOnBunker;
            m_standInBunker = 2;
            m_hasShootNum++;

        }
    }
    /// <summary>
    /// 刀进入站立
    /// </summary>
    private void doKnifeStand()
    {
        AnimatorStateInfo currentInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        if (m_standKnife == 0)
        {
            if (currentInfo.nameHash == Animator.StringToHash("knife.idle") && !m_animator.IsInTransition(0) && currentInfo.normalizedTime >= 1 && Time.time - backTime >= m_beforKnifeStandTime)
            {
                backTime = Time.time;
                m_animator.SetInteger("states", (int)MotoEnemyStates.Knofe);
                m_states = (int)MotoEnemyStates.Knofe;
                m_standKnife = 1;
            }
        }
        else if (m_standKnife == 1)
        {
            if (currentInfo.nameHash == Animator.StringToHash("knife.idle") && !m_animator.IsInTransition(0) && currentInfo.normalizedTime >= 1 && Time.time - backTime >= m_afterKnifeStandTime)
            {
                backTime = Time.time;
                m_animator.SetInteger("states", (int)MotoEnemyStates.KnofeStand);
                m_states = (int)MotoEnemyStates.KnofeStand;
                m_standKnife = 0;
            }
        }
    }
    /// <summary>
    /// 刀
    /// </summary>
    private void doKnife()
    {
        AnimatorStateInfo currentInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        if (currentInfo.nameHash == Animator.StringToHash("knife.attack") && !m_animator.IsInTransition(0) && currentInfo.normalizedTime >= 1 && Time.time - backTime >= m_afterKnifeStandTime)
        {
            backTime = Time.time;
            m_states = (int)MotoEnemyStates.KnofeStand;
            m_animator.SetInteger("states", (int)MotoEnemyStates.KnofeStand);
        }
    }
    /// <summary>
    /// 巡边坐着
    /// </summary>
    private void doPatrolSit()
    {
        if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", (int)MotoEnemyStates.ShootingStay);
            if (m_navMove != null)
            {
                m_navMove.Pause();
            }

            m_states = (int)MotoEnemyStates.ShootingStay;
            return;
        }
        AnimatorStateInfo currentInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        if (currentInfo.nameHash == Animator.StringToHash("Base Layer.staySit") && !m_animator.IsInTransition(0) && currentInfo.normalizedTime >= 1 && Time.time - backTime >= m_patrolsitTime)
        {
            backTime = Time.time;
            m_states = (int)MotoEnemyStates.PatrolStand;
            m_animator.SetInteger("states", (int)MotoEnemyStates.PatrolStand);
        }
    }
    /// <summary>
    /// 巡边站立
    /// </summary>
    private void doPatrolStand()
    {
        if (EnemyController.getInstance.m_enemyFindPlayer || m_isInShooting)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", (int)MotoEnemyStates.ShootingStay);
            if (m_navMove != null)
            {
                m_navMove.Pause();
            }

            m_states = (int)MotoEnemyStates.ShootingStay;
            return;
        }
        if (Time.time - backTime >= m_patrolstandTime)
        {
            backTime = Time.time;
            m_states = (int)MotoEnemyStates.PatrolSit;
            m_animator.SetInteger("states", (int)MotoEnemyStates.End);
        }
    }
    /// <summary>
    /// 终点
    /// </summary>
    private void doEnd()
    {
        m_animator.speed = 0f;
        if (m_navMove != null)
        {
            m_navMove.Stop();
        }
        doOutEnemy();
        m_enemyHealth.CastBlood(0f, EnumDeath.DestoryDeath, 0f, false, false);
    }
    /// <summary>
    /// Once the fallDown clip finishes, the enemy resumes the path and picks its run speed from
    /// current health.
    /// </summary>
    private void doFallDown()
    {
        AnimatorStateInfo currentInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        if (currentInfo.nameHash == Animator.StringToHash("runToPoint.fallDown") && !m_animator.IsInTransition(0) && currentInfo.normalizedTime >= 1 )
        {
            backTime = Time.time;
            m_states = (int)MotoEnemyStates.RunToBunker;
            if (m_navMove != null)
            {
                m_navMove.Resume();
            }
            doChangeWalk();
        }
    }

    /// <summary>
    /// Chooses the run style from health: below 80 percent it limps at m_castBloodWalkSpeed,
    /// otherwise it runs at m_shootRunSpeed. It also resets m_isCastMove so doRunToBunker can apply
    /// the slowdown again later. The moto is always told to run fast.
    /// </summary>
    private void doChangeWalk()
    {
        if (m_enemyHealth.Blood / m_enemyHealth.m_bloodMax < 0.8f)
        {
            if (m_navMove != null)
            {
                m_navMove.ChangeSpeed(m_castBloodWalkSpeed);
            }
            m_isCastMove = true;
            m_animator.SetInteger("states", (int)MotoEnemyStates.RunToBunkerMiao);
        }
        else
        {
            if (m_navMove != null)
            {
                m_navMove.ChangeSpeed(m_shootRunSpeed);
            }
            m_isCastMove = false;
            m_animator.SetInteger("states", (int)MotoEnemyStates.RunToBunker);
        }
        m_moto.setRunFast();
    }
    /// <summary>
    /// 巡逻路线变为掩体点
    /// </summary>
    private void patrolToFight()
    {
        if (m_navMove == null)
        {
            return;
        }
        if (m_moto.m_enmy_en != null)
        {
            m_moto.m_enmy_en.doSitEsc();
        }
        m_navMove.loopType = navMove.LoopType.none;
        m_navMove.ChangeSpeed(m_shootRunSpeed);
        m_navMove.moveToPath = true;
        m_navMove.updateRotation = true;
        m_navMove.SetPath(WaypointManager.Paths[m_fightWayName]);
        for (int i = 0; i < WaypointManager.Paths[m_fightWayName].waypoints.Length; ++i)
        {
            MessageOptions option = m_mes.GetMessageOption(i);
            option.message.Add("Pause");
            m_mes.FillOptionWithValues(option);
        }
        // Resume is called after the path swap so movement starts on the new path.
        m_navMove.Resume();
    }
}
