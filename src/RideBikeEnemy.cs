/*
 * Drives a bike-riding enemy through a numbered state machine. Start randomises timers, caches
 * components and, for enemies not on the train, prepares a waypoint mover. Each frame, Update
 * decides whether this enemy should start fighting and then calls doStaus, which runs one handler
 * chosen by m_states. The handlers share backTime as the start of the current wait. Most advance
 * only once an Animator clip has finished and enough time has passed, then set both m_states and
 * the Animator's integer "states" parameter. Movement goes through a SWS navMove that is paused,
 * resumed or moved from the patrol path to the fight path, and m_bike is told to run fast, run
 * slow or stop in step with the rider.
 */
using UnityEngine;
public class RideBikeEnemy : Enemy
{
    /// <summary>
    /// Shots fired at the current stop. doShooting increments it, phase 2 of doStandOnBunker
    /// compares it with m_shootNum, and it is reset to 0 on each arrival at a waypoint.
    /// </summary>
    private int m_hasShootNum;
    /// <summary>
    /// Set to Time.time in Start; Update measures the time since then against
    /// m_notShootEnemyShootTime to force the fight even when no other enemy has raised it.
    /// </summary>
    public float m_activityBackTime;  //如果超时 开始射击准备       
    /// <summary>
    /// Selects the right-side variants: Animator values 19 and 20 instead of 9 and 10, and the
    /// clips "right_look" and "right_shoot" instead of the left ones.
    /// </summary>
    public bool m_left_right;
    /// <summary>
    /// Latches once this enemy enters the fight. Every patrol-side handler checks it, so once set
    /// the enemy goes to state 4 and does not return to patrolling.
    /// </summary>
    private bool m_isInShooting;
    public EnemyBike m_bike ;
    /// <summary>
    /// Seconds between fall rolls on the fight path. Start adds a random offset between -1.5 and
    /// 2.5, so the default 10 becomes a value from 8.5 to 12.5.
    /// </summary>
    public float m_fallDownTime = 10;
    /// <summary>
    /// Gun model shown only while shooting from a stop; hidden in Start and again after the
    /// post-shot wait.
    /// </summary>
    public GameObject m_gunObj;
    /// <summary>
    /// Set when a bomb enemy detonates at a stop. From then on doStandOnBunker and doTurn return
    /// early, leaving the enemy in place.
    /// </summary>
    private bool m_enemyHasbomb;
         
    void Start()
    {
        if(m_enemyType==EnemyTypeEnum.Person)
        {
            // Each offset lies between -0.5 and 1.5 seconds, so the sit and stand durations of
            // Person-type enemies differ from one enemy to the next.
            m_patrolsitTime = m_patrolsitTime + Random.Range(-0.5f,1.5f);
            m_patrolstandTime = m_patrolstandTime + Random.Range(-0.5f,1.5f);
        }
       
        m_fallDownTime = m_fallDownTime + Random.Range(-1.5f, 2.5f);
        m_animator = GetComponent<Animator>();
        // Both branches set the same value, so the Animator starts in state 0 whether or not the
        // player has already been found.
        if (EnemyController.getInstance.m_enemyFindPlayer == false)
        {
            m_animator.SetInteger("states", 0);
        }
        else
        {
            m_animator.SetInteger("states", 0);
        }
        m_animator.SetBool("isdeath", false);
        m_patrolRunSpeed = 1f;
        m_castBloodWalkSpeed = 3f;
        // No case in doStaus matches -1, so nothing runs until StartShow, either here or when
        // Update consumes m_isStandInit, sets a real state.
        m_states = -1;
        m_playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        m_selfTransform = transform;
        // backTime is the shared start time that every handler measures its waits from; each
        // transition resets it.
        backTime = Time.time;
        m_shoot = GetComponent<EnemyShoot>();
        m_activityBackTime = Time.time;
        m_enemyHealth = GetComponent<EnemyHealth>();
        if (m_gunObj)
        {
            m_gunObj.SetActive(false);
        }
        StartShow();
        // Only enemies not on the train get the mover set up here. That is why the handlers check
        // m_navMove for null before pausing, resuming or changing speed.
        if (!m_isOnTheTrain)
        {
            m_agent = GetComponent<UnityEngine.NavMeshAgent>();
            m_navMove = GetComponent<SWS.navMove>();
            // m_mes must be assigned before init runs, because init uses it to add a "Pause"
            // message to the waypoints.
            m_mes = m_navMove.messages;
            addToNavMove();
            init();
        }
    }
    
    /// <summary>
    /// Picks the first state. Enemies flagged m_patrolOrSit begin in 14 with a matching Animator
    /// value. Others go to 0 only while the game is not paused (Time.timeScale != 0); otherwise
    /// m_states keeps its current value.
    /// </summary>
    public void StartShow()
    {
        if(m_patrolOrSit)  //一开始就坐着
        {
            m_animator.SetInteger("states", 14);
            m_states = 14;
        }
        else if (Time.timeScale != 0)
        {
            m_states = 0;
        }
    }

    public override void init()
    {
        // Adds a "Pause" message to every waypoint of the fight path if the player has already
        // been found, and of the patrol path otherwise.
        if (EnemyController.getInstance.m_enemyFindPlayer == true)
        { 
            for (int i = 0; i < SWS.WaypointManager.Paths[m_fightWayName].waypoints.Length; i++)
            {
                var opts = m_mes.GetMessageOption(i);
                opts.message.Add("Pause");
                m_mes.FillOptionWithValues(opts);
            }
        }
        else
        {
            
            for (int i = 0; i < SWS.WaypointManager.Paths[m_patrolWayName].waypoints.Length; i++)
            {
                var opts = m_mes.GetMessageOption(i);
                opts.message.Add("Pause");
                m_mes.FillOptionWithValues(opts);
            }
        }
       
        // The fight path plays once at m_shootRunSpeed, while the patrol path ping-pongs at
        // m_patrolRunSpeed, which Start sets to 1.
        if (EnemyController.getInstance.m_enemyFindPlayer == true)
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
        // Starting and then pausing at once places the enemy on its path without moving;
        // doBornStay resumes the mover after the opening stand.
        m_navMove.StartMove();
        m_navMove.Pause();
    }


    void Update()
    {
        // All behaviour, including the timers that raise the fight, waits until m_isCanFindPlayer
        // is true.
        if (m_isCanFindPlayer == true)
        {
            // m_isStandInit is a one-shot request to re-pick the start state; it is cleared before
            // StartShow runs.
            if (m_isStandInit == true)
            {
                m_isStandInit = false;
                StartShow();
            }
            if (m_isInShooting == false)
            {
                if (EnemyController.getInstance.m_enemyFindPlayer == true )
                {
                    m_isInShooting = true;
                }
                else if ((Time.time - m_activityBackTime) >= m_notShootEnemyShootTime)
                {
                    EnemyController.getInstance.isPlay = true;
                    EnemyController.getInstance.m_playPoint = m_playerTransform.position;
                    m_isInShooting = true;
                    EnemyController.getInstance.m_enemyFindPlayer = true;
                }
            }
            doStaus();
        }
    }

    void doStaus()
    {
        // While dead or taking a hit (m_isCastBlood), no handler runs, so no transition happens.
        // backTime keeps its value, so waits may already be over when handling resumes.
        if ( m_enemyHealth&&m_enemyHealth.m_IsDeath)
        {
            return;
        }
        if (m_enemyHealth.m_isCastBlood == true)
        {
            return;
        }
        // Values with no case, such as -1, do nothing. The Animator values 17, 19 and 20 are
        // written only to the Animator and never to m_states.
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
                //PatrolSit
                doPatrolSit();
                break;
            case 14:
                //PatrolStand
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


    void doBornStay()                               //进来时站着                                       
    {
        // The same block opens doPatrol, doTurn, doYawn, doPatrolSit and doPatrolStand. It
        // switches to the fight by setting Animator 4 and state 4 and pausing the mover, and it
        // resets backTime so that doShootingStay waits m_pshootingStayTime from this moment.
        if (EnemyController.getInstance.m_enemyFindPlayer == true||m_isInShooting)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", 4);
            if (m_navMove != null)
            {
                m_navMove.Pause();
            }
            m_states = 4;                                //转向shooting
            return;
        }
        AnimatorStateInfo stateinfo = m_animator.GetCurrentAnimatorStateInfo(0);
        // Leaves the opening stand only when the idle clip has finished at least once
        // (normalizedTime >= 1), no transition is in progress and m_bornStandTime has passed. It
        // then resumes the mover in state 2.
        if (stateinfo.nameHash == Animator.StringToHash("Base Layer.idle") && !m_animator.IsInTransition(0)
            && stateinfo.normalizedTime >= 1.0f && (Time.time - backTime) >= m_bornStandTime)
        {
            m_animator.SetInteger("states", 1);
            m_states = 2;                             //退出站立状态 转向patrol
            if (m_navMove != null)
            {
                m_navMove.Resume();
            }
            backTime = Time.time;
        }
    }

    void doPatrol()                                 //在路上run
    {
        if (EnemyController.getInstance.m_enemyFindPlayer == true||m_isInShooting)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", 4);
            if (m_navMove != null)
            {
                m_navMove.Pause();
            }
            
            m_states = 4;                                    //转向shooting
            return;
        }
        // The yawn roll is skipped for bike enemies. Random.Range(1, 100) on ints gives 1 to 99,
        // so roll < 30 succeeds for 29 of the 99 values. backTime is reset on each roll, so the
        // next roll comes m_yawnStartTime later.
        if (m_enemyType != EnemyTypeEnum.RideBikeEnemy && (Time.time - backTime) >= m_yawnStartTime && m_isYawn == true)
        {
            backTime = Time.time;
            int roll = Random.Range(1, 100);                              //run时是否yawn
            if (roll < 30)
            {
                m_animator.SetInteger("states", 2);
                if (m_navMove != null)
                {
                    m_navMove.Pause();
                }
                
                m_states = 1;                                         //打哈欠
                return;
            }
        }


        // The end of a leg is detected when the agent is nearly still (speed at most 0.01) and the
        // mover is not playing. Then the turn is played as state 3.
        if (m_agent == null || m_agent.velocity.magnitude <= 0.01)               //沿着path 走
        {
            if (m_navMove == null || (!m_navMove.isPlaying&&m_enemyHealth.m_isCastBlood==false))
            {
                m_animator.SetInteger("states", 3);
                
                m_states = 3;
            }
        }
    }

    void doTurn()                                    //run时转身
    {
        if (EnemyController.getInstance.m_enemyFindPlayer == true||m_isInShooting)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", 4);
            if (m_navMove != null)
            {
                m_navMove.Pause();
            }
            
            m_states = 4;                                    //转向shooting
            return;
        }
        // After a detonation this enemy stays in the turn state and never resumes.
        if (m_enemyHasbomb)
        {
            return;
        }
        // Once the turn clip has finished and m_turnTime has passed, the enemy goes back to
        // patrolling in state 2 and the mover resumes.
        AnimatorStateInfo stateinfo = m_animator.GetCurrentAnimatorStateInfo(0);
        if (stateinfo.nameHash == Animator.StringToHash("Base Layer.turn") && !m_animator.IsInTransition(0)
            && stateinfo.normalizedTime >= 1.0f && (Time.time - backTime) >= m_turnTime)
        {
            m_states = 2;                                   //播放完转身 继续run
            if (m_navMove != null)
            {
                m_navMove.Resume();
            }
            backTime = Time.time;
            m_animator.SetInteger("states", 1);
        }
    }

    void doYawn()                                          //在run状态打哈欠
    {
        if (EnemyController.getInstance.m_enemyFindPlayer == true || m_isInShooting)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", 4);
            if (m_navMove != null)
            {
                m_navMove.Pause();
            }
            
            m_states = 4;                                    //转向shooting
            return;
        }
        // Same completion test as the other clips: the yawn clip is done, there is no transition,
        // and m_yawnTime has passed. Then the run resumes.
        AnimatorStateInfo stateinfo = m_animator.GetCurrentAnimatorStateInfo(0);
        if (stateinfo.nameHash == Animator.StringToHash("Base Layer.yawn") && !m_animator.IsInTransition(0)
            && stateinfo.normalizedTime >= 1.0f && (Time.time - backTime) >= m_yawnTime)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", 1);
            
            m_states = 2;                                  //退出打哈欠 run
            if (m_navMove != null)
            {
                m_navMove.Resume();
            }
        }
    }

    void doShootingStay()
    {
        // After the wait, patrolToFight moves the mover onto the fight path, doChangeWalk picks
        // speed and bike pace from health, and state 7 starts the run to the next stop.
        if ((Time.time - backTime) >= m_pshootingStayTime)                      //跑到发现player的点 
        {
             backTime = Time.time;                          
              patrolToFight();
              doChangeWalk();
            m_states = 7;
        }
        else
        {

        }
    }

    void doLookAround()
    {
        AnimatorStateInfo stateinfo = m_animator.GetCurrentAnimatorStateInfo(0);
        // When the look-around clip ends, m_shootingStates picks between running on (7) and
        // sitting (6). For any other value backTime is reset and the enemy waits again.
        if (stateinfo.nameHash == Animator.StringToHash("runToPoint.lookaround") && !m_animator.IsInTransition(0) && stateinfo.normalizedTime >= 1.0f && (Time.time - backTime) >= m_pshootingLookTime)          // 跑到POINT   往右看完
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
            }
        }
    }

    void doStaySit()
    {
        AnimatorStateInfo stateinfo = m_animator.GetCurrentAnimatorStateInfo(0);
        if (stateinfo.nameHash == Animator.StringToHash("runToPoint.staysitdown") && !m_animator.IsInTransition(0) && stateinfo.normalizedTime >= 1.0f && (Time.time - backTime) >= m_pshootingStaySit)
        {
            // A Person-type enemy stays seated once the clip is done. backTime is not reset, so
            // this check repeats every frame.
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

    void doRunToBunker()                                                 //Run to next point
    {
          // The fall roll is skipped for bike enemies. For others, every m_fallDownTime seconds
          // there is a 29-in-99 chance of entering state 16, with the mover paused.
          if(m_enemyType!=EnemyTypeEnum.RideBikeEnemy && (Time.time - backTime) >= m_fallDownTime)
          {
              backTime = Time.time;
              int roll = Random.Range(1, 100);                              //是否摔倒
              if (roll < 30)
              {
                  m_animator.SetInteger("states", 16);
                  if (m_navMove != null)
                  {
                      m_navMove.Pause();
                  }                  
                  m_states = 16;                                         //摔倒
                  return;
              }
          }

        // The first time health falls below 80% of the maximum (e.g. 79 of 100), the enemy
        // switches to m_castBloodWalkSpeed (3 from Start) and a slow bike with Animator 17.
        // m_isCastMove stops this from repeating every frame.
        if (m_isCastMove == false && (m_enemyHealth.Blood / m_enemyHealth.m_bloodMax) < 0.8f)
        {
            if (m_navMove != null)
            {
                m_navMove.ChangeSpeed(m_castBloodWalkSpeed);
            }
            m_isCastMove = true;
            m_bike.setRunSlow();
            m_animator.SetInteger("states", 17);
        }


        // Arrival at a waypoint is detected when the agent is nearly still and the mover has
        // stopped playing.
        if (m_agent == null || m_agent.velocity.magnitude <= 0.01)                        //自主寻路方式
        {
            if (m_navMove == null || (!m_navMove.isPlaying&&m_enemyHealth.m_isCastBlood==false))
            {
                // If currentPoint has reached the last index of the fight path, state 15 ends the
                // enemy through doEnd on the next frame. With 5 waypoints, for example, arriving
                // at index 4 ends it.
                if (m_navMove != null && m_navMove.currentPoint >= SWS.WaypointManager.Paths[m_fightWayName].waypoints.Length - 1)
                {
                    m_states = 15;
                    return;
                }
                // Otherwise the stop begins: the enemy faces the player and enters state 8 with
                // phase 0 and a zero shot count.
                backTime = Time.time;

                m_animator.SetInteger("states", 8);
                
                m_selfTransform.LookAt(m_playerTransform);
                m_states = 8;
                m_standInBunker = 0;
                m_hasShootNum = 0;
            }
        }

    }

    void doStandOnBunker()                                                                    //站立状态 分两次站
    {
        // m_standInBunker holds the phase of a stop: 0 for the first wait after arriving, 1 to
        // decide between shooting and moving on, and 2 for the wait after a shot.
        if (m_standInBunker == 0)
        {
            if (m_enemyHasbomb)                                                                     
            {
                return;
            }

            // m_isFirstEnd ends the enemy at its first stop instead of standing there.
            if (m_isFirstEnd == true)
            {
                doEnd();
                return;
            }
            if ((Time.time - backTime) >= m_firstToBunkerStandTime)
            {
                // m_bombNum counts down by one at each stop, so a bomb enemy starting with 2
                // detonates at its third stop. Detonating stops the mover, spawns
                // m_enemyHealth.m_bomb at the enemy's position, explodes it and destroys the
                // spawned object after 10 seconds.
                if (m_enemyType == EnemyTypeEnum.BombEnemy && m_bombNum == 0)
                {
                    m_enemyHasbomb = true;
                    if (m_navMove != null)
                    {
                        m_navMove.Stop();
                    }
                    
                    GameObject fireParticle = Instantiate(m_enemyHealth.m_bomb, transform.position, transform.rotation) as GameObject;
                    fireParticle.GetComponent<EnemyBomb>().Explode(null,true);
                    Destroy(fireParticle, 10f);
                    return;
                }
                else
                {
                    if (m_bombNum > 0)
                    {
                        m_bombNum--;
                    }
                }
                    // The look plays on the chosen side, the bike stops and state 9 waits for the
                    // look clip; the enemy then turns to face the player.
                    backTime = Time.time;

                    if (m_left_right == false)
                    {
                        m_animator.SetInteger("states", 9);
                    }
                    else
                    {
                        m_animator.SetInteger("states", 19);
                    }
                    
                    m_bike.setRunStop();
                    m_states = 9;                                                               //第一次站立开始
            
                m_selfTransform.LookAt(m_playerTransform);
                m_standInBunker = 1;
                m_hasShootNum = 0;
            }
        }
        else if (m_standInBunker == 1)
        {
            // After m_bunkerStandTime, an enemy with m_isShoot false simply runs on to the next
            // waypoint. A shooter enters state 10 with its gun shown and moves to phase 2.
            if ((Time.time - backTime) >= m_bunkerStandTime)
            {
                if (m_isShoot == false)
                {
                    backTime = Time.time;
                    doChangeWalk();
                    m_states = 7;
                    if (m_navMove != null)
                    {
                        m_navMove.Resume();
                    }
                }
                else
                {
                    backTime = Time.time;
                    if (m_left_right == false)
                    {
                        m_animator.SetInteger("states", 10);
                    }
                    else
                    {
                        m_animator.SetInteger("states", 20);
                    }
                    
                    m_states = 10;
                    m_standInBunker = 2;
                    m_selfTransform.LookAt(m_playerTransform);
                    if (m_gunObj)
                    {
                        m_gunObj.SetActive(true);
                    }
                }
                
            }
        }
        else if (m_standInBunker == 2)
        {
            // After m_bunkerAfterShootStandTime the gun is hidden. With m_shootNum 2, the first
            // shot gives a count of 1, so the enemy looks and shoots again; at a count of 2 it
            // runs on.
            if ((Time.time - backTime) >= m_bunkerAfterShootStandTime)
            {
                if (m_gunObj)
                {
                    m_gunObj.SetActive(false);
                }
                if (m_hasShootNum >= m_shootNum)
                {
                    backTime = Time.time;
                    m_states = 7;
                    doChangeWalk();
                    if (m_navMove != null)
                    {
                        m_navMove.Resume();
                    }
                }
                else
                {
                    backTime = Time.time;
                    if (m_left_right == false)
                    {
                        m_animator.SetInteger("states", 9);
                    }
                    else
                    {
                        m_animator.SetInteger("states", 19);
                    }
                    m_states = 9;
                    m_standInBunker = 1;
                }
                
            }
        }
    }

    void doSitInBunker()
    {
        // Waits for the left or right look clip to finish and m_bunkerSitTime to pass, then
        // returns to state 8 in phase 1, where doStandOnBunker decides what comes next.
        AnimatorStateInfo stateinfo = m_animator.GetCurrentAnimatorStateInfo(0);
        string leftRightString = "look.left_look";
        if (m_left_right == true)
        {
            leftRightString = "look.right_look";
        }
        if (stateinfo.nameHash == Animator.StringToHash(leftRightString) && !m_animator.IsInTransition(0) && stateinfo.normalizedTime >= 1.0f && (Time.time - backTime) >= m_bunkerSitTime)
        {
            backTime = Time.time;
            m_animator.SetInteger("states", 8);
            m_states = 8;
            m_standInBunker = 1;
            m_selfTransform.LookAt(m_playerTransform);
        }
    }

    void doShooting()
    {
        AnimatorStateInfo stateinfo = m_animator.GetCurrentAnimatorStateInfo(0);
        string leftRightString = "shoot.left_shoot";
        if(m_left_right==true)
        {
            leftRightString = "shoot.right_shoot";
        }

        // The shot is fired when the shoot clip has finished and m_shootTing has passed. Setting
        // the EnemyShoot flag and calling shootEffect counts as one shot, and the enemy returns to
        // state 8 in phase 2.
        if (stateinfo.nameHash == Animator.StringToHash(leftRightString) && !m_animator.IsInTransition(0)
            && stateinfo.normalizedTime >= 1.0f && (Time.time - backTime) >= m_shootTing)
        {
            backTime = Time.time;
            m_shoot.m_isShooting = true;
            m_animator.SetInteger("states", 8);
            m_states = 8;
            m_selfTransform.LookAt(m_playerTransform);
            m_standInBunker =2 ;
            m_shoot.shootEffect();
            m_hasShootNum++;
        }
    }
    void doKnifeStand()
    {
        AnimatorStateInfo stateinfo = m_animator.GetCurrentAnimatorStateInfo(0);
        // m_standKnife alternates the wait. Phase 0 waits m_beforKnifeStandTime before attacking
        // in state 12. doKnife returns to 11 with the phase still 1, so the next wait uses
        // m_afterKnifeStandTime and then resets to phase 0.
        if (m_standKnife == 0)
        {
            if (stateinfo.nameHash == Animator.StringToHash("knife.idle") && !m_animator.IsInTransition(0)
                && stateinfo.normalizedTime >= 1.0f && (Time.time - backTime) >= m_beforKnifeStandTime)
            {
                backTime = Time.time;

                m_animator.SetInteger("states", 12);

                m_states = 12;
                m_standKnife = 1;
            }
        }
        else if (m_standKnife == 1)
        {
            if (stateinfo.nameHash == Animator.StringToHash("knife.idle") && !m_animator.IsInTransition(0)
                && stateinfo.normalizedTime >= 1.0f && (Time.time - backTime) >= m_afterKnifeStandTime)
            {
                backTime = Time.time;
                m_animator.SetInteger("states", 11);

                m_states = 11;
                m_standKnife = 0;
            }
        }
    }

    void doKnife()
    {
        AnimatorStateInfo stateinfo = m_animator.GetCurrentAnimatorStateInfo(0);
        // The attack ends only when the attack clip has finished and m_afterKnifeStandTime has
        // passed since the attack started.
        if (stateinfo.nameHash == Animator.StringToHash("knife.attack") && !m_animator.IsInTransition(0)
            && stateinfo.normalizedTime >= 1.0f && (Time.time - backTime) >= m_afterKnifeStandTime)
        {
            backTime = Time.time;
            m_states = 11;
            m_animator.SetInteger("states", 11);
        }
    }
    void doPatrolSit()
    {
      
        if (EnemyController.getInstance.m_enemyFindPlayer == true || m_isInShooting)                      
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

        // Patrol sit and stand alternate: 13 waits for the staySit clip and m_patrolsitTime, then
        // goes to 14.
        AnimatorStateInfo stateinfo = m_animator.GetCurrentAnimatorStateInfo(0);
        if (stateinfo.nameHash == Animator.StringToHash("Base Layer.staySit") && !m_animator.IsInTransition(0)
            && stateinfo.normalizedTime >= 1.0f && (Time.time - backTime) >= m_patrolsitTime)
        {
            backTime = Time.time;
            m_states = 14;
            m_animator.SetInteger("states", 14);
        }
    }
    void doPatrolStand()
    {
           
        if (EnemyController.getInstance.m_enemyFindPlayer == true || m_isInShooting)                      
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
            // Unlike sitting, standing waits on time alone. Going back to state 13 sets the
            // Animator to 15, so here the two values differ.
            if ((Time.time - backTime) >= m_patrolstandTime)
            {
                backTime = Time.time;
                m_states = 13;
                m_animator.SetInteger("states", 15);
            }
    }
    void doEnd()
    {
        // Reached from state 15 at the last waypoint and from the m_isFirstEnd check. It freezes
        // the animation, stops the mover and removes the enemy through CastBlood with
        // DestoryDeath.
        m_animator.speed = 0;
        if(m_navMove!=null)
        {
            m_navMove.Stop();
        }      
        m_enemyHealth.CastBlood(0, EnumDeath.DestoryDeath, 0, false, false);
    }

    void doFallDown()
    {
        AnimatorStateInfo stateinfo = m_animator.GetCurrentAnimatorStateInfo(0);
        // There is no time condition here: once the fall clip finishes, the enemy resumes the
        // fight path in state 7 at a speed that depends on its health.
        if (stateinfo.nameHash == Animator.StringToHash("runToPoint.fallDown") && !m_animator.IsInTransition(0)
            && stateinfo.normalizedTime >= 1.0f )                     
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

    void doChangeWalk()
    {
        // A health ratio of 50 of 100 gives 0.5, which means slow speed and a slow bike. A ratio
        // of 90 of 100 means m_shootRunSpeed, a fast bike and Animator 7. Clearing m_isCastMove on
        // the fast branch lets doRunToBunker switch to slow again later.
        if ((m_enemyHealth.Blood / m_enemyHealth.m_bloodMax) < 0.8f)         //chagebac navmove
        {
            if (m_navMove != null)
            {
                m_navMove.ChangeSpeed(m_castBloodWalkSpeed);
            }
            m_isCastMove = true;
            m_bike.setRunSlow();
            m_animator.SetInteger("states", 17);
        }
        else
        {
            if (m_navMove != null)
            {
                m_navMove.ChangeSpeed(m_shootRunSpeed);
            }
            m_isCastMove = false;
            m_bike.setRunFast();
            m_animator.SetInteger("states", 7);
        }
    }

    void patrolToFight()
    {
        if(m_navMove==null)
        {
           return;
        }
        // The move to the fight path is one-way (no loop). moveToPath and updateRotation are
        // switched on and the speed is set to m_shootRunSpeed before the path is assigned.
        m_navMove.loopType = SWS.navMove.LoopType.none;
        m_navMove.ChangeSpeed(m_shootRunSpeed);
        m_navMove.moveToPath = true;

        m_navMove.updateRotation = true;
        m_navMove.SetPath(SWS.WaypointManager.Paths[m_fightWayName]);
        // A "Pause" message goes on each fight waypoint so the mover halts there, which
        // doRunToBunker detects as arriving at a stop.
        for (int i = 0; i < SWS.WaypointManager.Paths[m_fightWayName].waypoints.Length; i++)
        {
            var opts = m_mes.GetMessageOption(i);
            opts.message.Add("Pause");
            m_mes.FillOptionWithValues(opts);
        }
        m_navMove.Resume();
    }
}
