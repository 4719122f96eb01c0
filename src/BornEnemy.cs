/*
 * Creates enemies from the m_enemy prefab, one per successful SpawnEnemy call, up to m_enemyNum in
 * total. Each one gets an Enemy subclass picked by m_enemyType and a copy of this spawner's
 * settings. Start tries one spawn straight away. Without auto mode, Update calls SpawnEnemy every
 * frame, but m_canBorn gates it and SpawnEnemy clears that flag, so another spawn needs it set
 * true again. In auto mode, spawning is re-enabled every m_autoTime seconds while EnemyController
 * reports the player found. Spawned enemies go into the controller's Enemies collection, and
 * riders find their motos through MotoEnemies by m_bornId.
 */
using UnityEngine;
using System.Collections.Generic;

public class BornEnemy : MonoBehaviour {
	
	/// <summary>
	/// Spawn cap compared with m_hasBornEnemyNum. A value above 1 also makes JunGuan and HeavyEnemy
	/// spawns start standing.
	/// </summary>
	public int m_enemyNum; //生成敌人数量
	private int m_hasBornEnemyNum; //已经生成的数量
	/// <summary>
	/// The prefab needs EnemyHealth and NavMeshAgent components, because SpawnEnemy reads both
	/// without a null check.
	/// </summary>
	public Object m_enemy;
	/// <summary>
	/// Element 0 is the spawn position before the player is found, and the local position on the
	/// train, so the array must not be empty.
	/// </summary>
	public Transform [] patrolWayPoints; //巡逻点
	public Transform [] moveWayPoints;//移动点
	/// <summary>
	/// Copied to each enemy and matched against m_takeMotoBornId. A value of 0 also starts the UI
	/// focus on the enemy and the optional train show.
	/// </summary>
	public int m_bornId;
	public EnemyController m_enemyController;
	
	private GameObject _enemies;
	
	
	public string m_patrolWayName; //巡逻路线Id
	public string m_fightWayName; //战斗路线Id
	
	public bool m_isBornAuto;
	
	public bool IsBornAuto
	{
		get
		{
			return m_isBornAuto;	
		}
	}
	
	public EnemyTypeEnum m_enemyType;
	
	//敌人的出生状态
	public FightMoveStates m_findStates;
	
	
	public float m_notShootEnemyShootTime = 30;//30秒后开始射击
	public float m_patrolstandTime =2; //站立时间
	public float m_patrolsitTime = 2;//等待时间
	public float m_firstToBunkerStandTime = 1; //第一次进入掩体的时间
	public float m_bornStandTime = 1;
	
	public float m_findPlayerStayTime = 5;   //发现玩家后等待时间
	
	public float m_bunkerSitTime = 2;//等待时间
	
	public float m_pshootingStaySit = 2;
	
	public float m_pshootingStayTime = 0.5f;
	public float m_bunkerStandTime = 2;
	
	public float m_shootTime = 10;//射击时间
	public int m_shootNum = 1;//射击子弹数量
	public bool m_isShoot = true; //曾经射击过玩家
	public float m_time  = 10;//自动激活
	public float m_shootRunSpeed = 2.5f;
	public int m_enemyLevel = 1; //速度 1 正常  2 速度更快一点
	
	public float m_killPeopleTime = 2;  //匕首攻击一次所需要的时间
	
	
	/// <summary>
	/// Instantiated at m_boxPosition for TechnologyEnemy, and for HeavyEnemy when no shared gun is
	/// set. For HeavyEnemy it must carry an EnemyHeavyGun.
	/// </summary>
	public GameObject m_item; //重机枪
	
	public Vector3 m_boxAddRotate = Vector3.zero;
	
	public bool m_sitOrStandShoot = false;           //老兵蹲立射击
	/// <summary>
	/// Greater than 0 makes auto mode wait this many seconds after Start before it checks the
	/// timer.
	/// </summary>
	public float m_startAutoTime = 0;  //开始自动激活前延迟时间
	private float m_stratTime;                        //标记时间
	
	public bool m_isCanFindPlayer =true;        //是否可以发现玩家
	public float m_openAimTime = 2;
	
	public bool m_hasBomb = false;                      //默认为false,是否带有炸弹
	public bool m_autoBomb = false;                  //自动扔炸弹
	public int m_bombNum;
	
	
	/// <summary>
	/// SpawnEnemy sets this to false only after the game-over and moto checks pass, so an early
	/// return there leaves it true and the spawn is retried.
	/// </summary>
	public bool m_canBorn = true;
	
	public int m_DeadAnimation = -1;   //他的死亡模式
	
	public int m_limitNum =0;          //限制阵亡个数  哈哈 这个属性废除了，后者需求太变态了
	
	public bool m_sitOrPatrol = false;   //站着还是坐着
	
	public int m_enemyArmoredHat = 1;//是否开始护盔 1 0
	public bool m_enemyArmoredHead;
	public bool m_enemyArmoredFace;
	
	public bool m_isShowTrain = false;  //是否要显示火车
	public bool m_isOnTheTrain;
	public int m_TrainSpeed = 10;
	
	public Vector3 m_boxPosition;
	public Vector3 m_rotate;
	
	public bool m_isCanBeMedic =true;   //是否可以被医生
	
	

	public bool m_bikeStandLR;
	
	/// <summary>
	/// Only for RideMotoEnemy: registers the spawned moto in MotoEnemies so a spawner with
	/// m_isTakeMoto can seat a rider on it.
	/// </summary>
	public bool m_hasTakeMoto;
	public bool m_outMoto;
	
	public int m_takeMotoBornId;
	/// <summary>
	/// When true, SpawnEnemy waits until MotoEnemies holds a moto whose m_bornId equals
	/// m_takeMotoBornId.
	/// </summary>
	public bool m_isTakeMoto ;
	
	private bool m_isStartAutoTime;
	
	
	//missio相关

	public int m_KillMapEnemyArmored;  //土著杀所有带护盔的人 出现钥匙

	public int m_HeavyEnemyCount = -1; // 0或1机枪手个数
	
	public bool m_isBossLevel_Liu = false;
	
	public bool m_isFirstEnd = false;     //第一次可以不开枪执行beside
	
	public int  m_signLevel = 0;   //出现几个士官
	
	/// <summary>
	/// Assigned to the agent's areaMask bitmask; 1 allows only the first navigation area.
	/// </summary>
	public int NavAreaMaskValue = 1;

	/// <summary>
	/// A value of 0 or more makes a HeavyEnemy reuse m_UseOneHeavyGunTransform instead of
	/// instantiating m_item.
	/// </summary>
	public int m_UseOneHeavyGunNum = -1;
	public Transform m_UseOneHeavyGunTransform;	

    //结合隐藏模式下的时候。
    public bool m_bFallDown = true;
	// Use this for initialization
	void Start () {
		
		
		m_hasBornEnemyNum = 0;
		
		// Starting the timer here means auto mode's first interval is counted from Start.
		m_backTime = Time.time; //第一次开进来就检测生成
		m_stratTime = Time.time;
		if(_enemies == null)
		{
			_enemies = GameObject.FindGameObjectWithTag("enemies");
		}
		SpawnEnemy();
		
		// Only a positive delay turns on the wait handled in Update.
		if(m_startAutoTime > 0)
		m_isStartAutoTime = true;
	}
	
	/// <summary>
	/// Time of the last spawn attempt that passed the moto and game-over checks, even if the cap
	/// stopped it.
	/// </summary>
	private float m_backTime;
	
	public float m_autoTime = 10 ;   //激活时间
	
	// Update is called once per frame
	void Update () {
		
		
		if(m_isBornAuto )
		{
			if(m_isStartAutoTime)
			{
				if(Time.time < m_stratTime+m_startAutoTime)			
					return;
				else
				{
					m_isStartAutoTime = false;
					// Back-dating by m_autoTime makes the check below true at once. With
					// m_autoTime 10 at time 12, m_backTime becomes 2, the difference is 10, and a
					// wave spawns this frame if the player is found.
					m_backTime = Time.time - m_autoTime;
				}
			}
			// Both the interval and the player-found flag are required. Re-enabling m_canBorn here
			// overrides the flag that the last spawn cleared.
			if(Time.time - m_backTime >= m_autoTime && EnemyController.getInstance.m_enemyFindPlayer)
			{
				m_canBorn = true;
				SpawnEnemy();
				//自动创建一波
			}	
		}
		else
		{
			// Called every frame, but it returns immediately while m_canBorn is false.
			SpawnEnemy();
		}
	}
	
	/// <summary>
	/// Spawns the enemy.
	/// </summary>
	public void SpawnEnemy()
	{
		if(!m_canBorn)
			return;
		
		if(this.m_isTakeMoto)
		{
			bool find = false;
			// Only checks that a matching moto exists yet; the rider is attached further down.
			foreach(Enemy m in m_enemyController.MotoEnemies.Values)
			{
				if(m && m.m_bornId==m_takeMotoBornId)
				{
					find = true;
					break;
				}
			}
			
			if(!find) return;
		}


        if (GameControl.getInstance.GameStatus == GameControl.enGameStatus.gameover)
        {
            return;
        }

		

		
		
		// Resets the auto timer even when the cap below stops the spawn.
		m_backTime = Time.time;
		m_canBorn = false;
		if(m_hasBornEnemyNum >= m_enemyNum)
		{
			return ;
		}
		
		GameObject go;
		
		// Spawn point depends on alert state: the first patrol point while unalerted, otherwise
		// the first move point.
		if(!EnemyController.getInstance.m_enemyFindPlayer)
			go = Instantiate(m_enemy, patrolWayPoints[0].position, transform.rotation) as GameObject;
		else
			go = Instantiate(m_enemy, moveWayPoints[0].position, transform.rotation) as GameObject;
		
		Enemy t_enemy = null;
		
		// Several types share a component: MedicEnemy uses TechnologyEnemy, and bomb, person and
		// dogrobber types use NormalEnemy. Any value not listed leaves t_enemy null, which is
		// caught below.
		switch(m_enemyType)
		{
			case EnemyTypeEnum.NormalEnemy:
			t_enemy = go.AddComponent<NormalEnemy>();
			break;
			
			case EnemyTypeEnum.SnipeEnemy:
			t_enemy =  go.AddComponent<SnipeEnemy>();
			break;
			
			case EnemyTypeEnum.TechnologyEnemy :
			t_enemy =  go.AddComponent<TechnologyEnemy>();
			break;
			case EnemyTypeEnum.MedicEnemy:
			t_enemy = go.AddComponent<TechnologyEnemy>();
			break;
			case EnemyTypeEnum.ZombieEnemy:
			t_enemy =  go.AddComponent<ZombieEnemy>();
			break;
			
			case EnemyTypeEnum.JunGuan:
			t_enemy =  go.AddComponent<NormalGuan>();
			if(m_enemyNum > 1)
				t_enemy.m_isStandInit = true;
			break;
			
			case EnemyTypeEnum.BombEnemy:
			t_enemy = go.AddComponent<NormalEnemy>();
			break;
			
			case EnemyTypeEnum.Person:
			t_enemy = go.AddComponent<NormalEnemy>();
			break;
			
			case EnemyTypeEnum.BombWithEnemy:
			t_enemy = go.AddComponent<NormalEnemy>();
			break;
			case EnemyTypeEnum.HeavyEnemy:
			t_enemy = go.AddComponent<HeavyEnemy>();
			if(m_enemyNum > 1)
				t_enemy.m_isStandInit = true;
			break;
			
			
			case EnemyTypeEnum.DogrobberEnemy:
			t_enemy = go.AddComponent<NormalEnemy>();
			break;
			
			case EnemyTypeEnum.RideBikeEnemy:
			t_enemy = go.AddComponent<RideBikeEnemy>();
			((RideBikeEnemy)t_enemy).m_left_right = this.m_bikeStandLR;
			break;
			
			case EnemyTypeEnum.RideMotoEnemy:
			t_enemy = go.AddComponent<RideMotoEnemy>();
			((RideMotoEnemy)t_enemy).m_outMoto = this.m_outMoto;
			break;
		}
		
		
		
		if(!t_enemy)
		{
			Debug.LogError("生成敌人失败");
			return;
		}
		
		// Post-increment: this enemy takes the current counter value and the shared counter moves
		// on by one.
		t_enemy.m_count = (EnemyController.getInstance.m_EnemyId)++;
		if(_enemies == null)
		{
			_enemies = GameObject.FindGameObjectWithTag("enemies");
		}	
		
		go.transform.parent = _enemies.transform;
		
		// Every behaviour setting is copied once here, so later edits on the spawner don't affect
		// enemies already spawned.
		t_enemy.m_notShootEnemyShootTime = m_notShootEnemyShootTime;
		t_enemy.m_patrolstandTime = m_patrolstandTime;
		t_enemy.m_firstToBunkerStandTime = m_firstToBunkerStandTime;
		
		t_enemy.m_pshootingStaySit = m_pshootingStaySit;
		t_enemy.m_bunkerSitTime = m_bunkerSitTime;
		t_enemy.m_patrolsitTime= m_patrolsitTime;
		t_enemy.m_bornStandTime = m_bornStandTime;
		t_enemy.m_pshootingStayTime = m_pshootingStayTime;
		t_enemy.m_bunkerStandTime = m_bunkerStandTime;
		t_enemy.m_shootTime = m_shootTime;
		t_enemy.m_shootNum = m_shootNum;
		t_enemy.m_findPlayerStayTime = m_findPlayerStayTime;
		t_enemy.m_isShoot =this.m_isShoot;
		t_enemy.m_sitOrStandShoot = this.m_sitOrStandShoot;
		
		t_enemy.m_isTakeMoto = this.m_isTakeMoto;
		// Back-reference to this spawner on the enemy's health component.
		go.GetComponent<EnemyHealth>().m_born = this;
		
		
		t_enemy.m_patrolWayName = m_patrolWayName;
		t_enemy.m_fightWayName = m_fightWayName;
		t_enemy.m_enemyType =m_enemyType;
		t_enemy.m_shootingStates = m_findStates;
		
		t_enemy.m_isContainBomb = m_hasBomb;
		t_enemy.m_autoBomb = m_autoBomb;
		t_enemy.m_isAutoBorn = m_isBornAuto;
		t_enemy.m_patrolOrSit = m_sitOrPatrol;
		
		t_enemy.m_enemyArmoredHead = m_enemyArmoredHead;
		
		t_enemy.m_bornId = m_bornId;
		
		t_enemy.m_enemyArmoredFace = m_enemyArmoredFace;
		
		t_enemy.m_shootRunSpeed = m_shootRunSpeed;
		
		t_enemy.m_bombNum = m_bombNum;
		
		
		t_enemy.m_openAimTime = m_openAimTime;
		t_enemy.m_isCanFindPlayer = m_isCanFindPlayer;
		
		t_enemy.m_isFirstEnd = m_isFirstEnd;
		
		
		t_enemy.m_enemyLevel = m_enemyLevel;
		
		t_enemy.m_signLevel = m_signLevel;
		
		t_enemy.m_killPeopleTime = m_killPeopleTime;
		
		t_enemy.m_isBossLevel_Liu = m_isBossLevel_Liu;
		
		t_enemy.m_DeadAnimation = m_DeadAnimation;
		t_enemy.m_isOnTheTrain = m_isOnTheTrain;
		
		t_enemy.m_enemyArmoredHat = m_enemyArmoredHat;
		
		t_enemy.m_KillMapEnemyArmored = m_KillMapEnemyArmored;
		t_enemy.m_isCanBeMedic = m_isCanBeMedic;
		
		t_enemy.m_HeavyEnemyCount = m_HeavyEnemyCount;
		
		t_enemy.m_bFallDown = m_bFallDown;
		
		
		
		go.GetComponent<EnemyHealth>().m_time = m_time;
		
		go.GetComponent<UnityEngine.NavMeshAgent>().areaMask = NavAreaMaskValue;
		
		
		if(m_enemyType == EnemyTypeEnum.TechnologyEnemy )
		{
			if(m_item != null)
			{
				GameObject m_obj = Instantiate(m_item, m_boxPosition , transform.rotation) as GameObject;
				t_enemy.m_woundedTransform = m_obj.transform;
				m_obj.transform.parent = _enemies.transform;
			}
		}
		else if(m_enemyType == EnemyTypeEnum.HeavyEnemy)
		{
			// Heavy gunners share the scene's existing gun when a shared gun number is set;
			// otherwise each gets its own gun instance, rotated by m_rotate and with its barrel
			// adjusted by m_boxAddRotate.
			if(m_UseOneHeavyGunNum >= 0)
			{
				t_enemy.m_woundedTransform = m_UseOneHeavyGunTransform;
			}
			else if(m_item != null)
			{
				GameObject m_obj = Instantiate(m_item, m_boxPosition , transform.rotation) as GameObject;
				m_obj.transform.Rotate(m_rotate);
				m_obj.transform.parent = _enemies.transform;
				m_obj.GetComponent<EnemyHeavyGun>().setBulletGunRotate(m_boxAddRotate);
				t_enemy.m_woundedTransform = m_obj.transform;
			}
		}
		
		
		// Enemies is keyed by the id as a string, while MotoEnemies uses the integer id.
		m_enemyController.Enemies.Add(t_enemy.m_count+string.Empty,t_enemy);
		
		if(m_enemyType==EnemyTypeEnum.RideMotoEnemy && m_hasTakeMoto)
		{
			m_enemyController.MotoEnemies.Add(t_enemy.m_count, t_enemy);
		}
		
		// The first matching moto takes the rider and is then removed from MotoEnemies, so a later
		// rider with the same id finds nothing.
		if(this.m_isTakeMoto)
		{
			Enemy moto = null;
			foreach(Enemy m in m_enemyController.MotoEnemies.Values)
			{
				if(m && m.m_bornId==m_takeMotoBornId)
				{
					moto = m;
					break;
				}
			}
			
			if(moto != null)
			{
				
				// Seats the rider on the moto's rider anchor at its local origin and links the
				// rider and the enemies root into EnemyMoto.
				t_enemy.transform.parent = ((RideMotoEnemy)moto).m_motoObj.GetComponent<EnemyMoto>().m_enemyParent.transform;
 				t_enemy.transform.localPosition = new Vector3(0,0,0);
				t_enemy.transform.localRotation = new Quaternion(0,0,0,t_enemy.transform.localRotation.w);
				((RideMotoEnemy)moto).m_motoObj.GetComponent<EnemyMoto>().m_enemyAllParent = this._enemies;
				
				((RideMotoEnemy)moto).m_motoObj.GetComponent<EnemyMoto>().m_enemy = t_enemy.gameObject;
				((RideMotoEnemy)moto).m_motoObj.GetComponent<EnemyMoto>().m_enmy_en = t_enemy;
				m_enemyController.MotoEnemies.Remove(moto.m_count);
				moto.GetComponent<EnemyHealth>().m_takeMotoBorn = this;
			}
			else
			{
				t_enemy.dorunOutOf();
			}
		}
		
		
		EnemySet m_set = go.GetComponent<EnemySet>();
		if(m_set != null)
			m_set.setEquip();
		
		// Counted only after full setup; earlier returns do not use up the cap.
		m_hasBornEnemyNum++;     //生成数量
		
		
		
		Train t  = null;
		// On a train, the enemy and its route objects are reparented to the object named Train,
		// keeping their position values as local offsets. The agent is disabled so the enemy moves
		// with the train.
		if(m_isOnTheTrain)
		{
			GameObject train = GameObject.Find("Train");
			if(train != null)
			{
				 t  = train.GetComponent<Train>();
				go.transform.parent = train.transform;
				go.transform.localPosition = patrolWayPoints[0].position;
				go.transform.localRotation = transform.localRotation;
				go.GetComponent<NavMeshAgent>().enabled = false;
				
				if(m_enemyType == EnemyTypeEnum.HeavyEnemy)
				{
					// Saves the gun's world position and writes it back as its local position
					// under the train.
					Vector3 backPoint = t_enemy.m_woundedTransform.position;
					Quaternion backQua = t_enemy.m_woundedTransform.localRotation;
					
					t_enemy.m_woundedTransform.parent = train.transform;
					
					t_enemy.m_woundedTransform.localPosition = backPoint;
					t_enemy.m_woundedTransform.localRotation = backQua;
				}
				
				GameObject b;
				b = GameObject.Find(m_patrolWayName);
				if(b != null)
				{
					Vector3 point = b.transform.localPosition;
					b.transform.parent = train.transform;
					b.transform.localPosition = point;
					b = null;
				}
				
				b = GameObject.Find(m_fightWayName);
				if(b != null)
				{
					Vector3 point = b.transform.localPosition;
					b.transform.parent = train.transform;
					b.transform.localPosition = point;
					b = null;

				}
			}
		}
		
		// Spawner id 0 drives the UI focus and the train start.
		if(m_bornId == 0)
		{
			
			UIInputControl.getInstance.StartShowByEnemy(t_enemy.transform);
			if(m_isShowTrain)
			{
				if(t == null)
					t = GameObject.Find("Train").GetComponent<Train>();
				t.reSetRunTime(m_TrainSpeed);
				t.TrainShow(m_isShowTrain);
			}
		}
	}
}
