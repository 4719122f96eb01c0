/*
 * Tracks one mission's counts of kills, head kills, bomb kills and escapes per enemy type, and
 * decides each frame whether the mission has succeeded or failed. Start sizes the per-type arrays
 * and calls TaskInit, which reads the "_type", "_unit" and "_level" PlayerPrefs keys and picks one
 * setTaskInfo_TypeN call that sets the thresholds. Other scripts report events through addData, or
 * through testAddData followed by TestKill for tentative counts. Update counts down m_leftTime,
 * releases waiting spawners, and then runs SetType, whose JudKill compares counters with
 * thresholds and sets m_gameType. CheckStates then reports a result through GameControl. A
 * threshold of -1 switches its check off, because every check tests for a value above zero.
 */
using UnityEngine;

public class GameDataControl : MonoBehaviour
{

	/// <summary>
	/// Cached scene instance. The getter searches the scene with FindObjectOfType only while this
	/// is null, and returns null if the scene holds no GameDataControl.
	/// </summary>
	private static GameDataControl instance;
	public static GameDataControl getInstance {
		get {

			if (instance == null) {
				instance = (GameDataControl)FindObjectOfType (typeof(GameDataControl));
			}

			return instance;
		}
	}

	/// <summary>
	/// Time.time at the previous unpaused frame. Update subtracts it from the current time to get
	/// the seconds to take off m_leftTime.
	/// </summary>
	private float m_backTime;
	/// <summary>
	/// Outcome code: 0 while undecided, 1 once every success check passes (or a stop-on-success
	/// mission times out), and 2 on any failure.
	/// </summary>
	public int m_gameType;
	public bool m_runEndOfTime;
	public bool m_isShoot;
	public bool m_hasOther;
	public bool m_hasOtherEsc;
	/// <summary>
	/// Set by TestKill when the tentative counts would complete the mission. After that, TestKill
	/// stops resetting the tentative counts.
	/// </summary>
	public bool m_isFinalGun;	
	/// <summary>
	/// When true, meeting the kill targets does not end the mission. Success is only recorded once
	/// time runs out, and a time-out then counts as success instead of failure.
	/// </summary>
	public bool m_stopSuc;
	/// <summary>
	/// Set once the countdown reaches zero. JudKill reads it to release success that m_stopSuc is
	/// holding back.
	/// </summary>
	private bool m_isEndTime;
	/// <summary>
	/// Chooses when failKill is judged. When false, failKill is checked before success and calls
	/// PersonOrBombGameOver. When true, it is only checked after the success checks fail, and it
	/// sets the gameover status directly.
	/// </summary>
	private bool m_judLast;

	// for kill
	private int m_hasKillNum;
	/// <summary>
	/// Total non-Person kills needed. JudKillNum uses it only when m_hasOther is false, and -1
	/// disables it.
	/// </summary>
	public int m_sucNormKillNum = -1;

	private int m_testHasKillNum;
	/// <summary>
	/// Per-type kill counts sized [1, (int)ItemBombWithPerson] and indexed by (int)type - 1. Enum
	/// values from 1 up to ItemBombWithPerson fit, and a type with value 0 would index -1 and
	/// throw.
	/// </summary>
	private int[,] m_everyType;
	private int[,] m_testEveryType;

	private int m_killHeadNum;
	public int m_sucKillHeadNum = -1;
	private int m_testKillHeadNum;
	private int[,] m_everyTypeKillHead;
	private int[,] m_testEveryTypeKillHead;

	/// <summary>
	/// Mission length in seconds. SetType only times out while this is above zero, so the default
	/// -1 means no time limit.
	/// </summary>
	private float m_sucTime = -1;
	public EnemyTypeEnum m_sucKillType = EnemyTypeEnum.None;
	public int m_killTypeNum = -1;
	/// <summary>
	/// Selects the progress text in killNumberStr: 1 for total kills, 2 for escapes, 3 for none, 4
	/// for per-type head kills, and 5 for per-type kills.
	/// </summary>
	private int m_killNumberType = 1;

	public int m_sucUseGunType = -1;

	// for esc
	private int[] m_everyTpeEsc;

	public int m_failEscNum = -1;
	public EnemyTypeEnum m_EscType = EnemyTypeEnum.None;
	public int m_EscTypeNum = -1;

	// for bomb
	private int[] m_everyBomb;
	private int[] m_testEveryBomb;

	private int m_hasBomb;
	private int m_testHasBomb;
	public int m_sucBombNum = -1;
	public EnemyTypeEnum m_bombType = EnemyTypeEnum.None;
	public int m_bombNum = -1;

	// for killHead
	public EnemyTypeEnum m_killHeadType = EnemyTypeEnum.None;
	public int m_KillHeadTypeNum = -1;
		
	// for fail
	public EnemyTypeEnum m_failDeathType = EnemyTypeEnum.None;
	public int m_failDeathNum = -1;

	/// <summary>
	/// Setting the time also pushes it to the UI and copies it into m_leftTime, so every set
	/// restarts the countdown from the full length.
	/// </summary>
	public float SucTime {
		get {
			return m_sucTime;
		}
		set {
			m_sucTime = value;
			UIInputControl.getInstance.setTimeType (m_sucTime);
			m_leftTime = m_sucTime;
		}
	}

	public int KillNumber {
		get {
			return m_hasKillNum;
		}
	}
	/// <summary>
	/// Returns the live array itself, so a caller sees later counts and any change it makes alters
	/// the counts JudKill reads.
	/// </summary>
	public int[,] KillEveryNumber {
		get {
			return m_everyType;
		}
	}

	public int KillHeadNumber {
		get {
			return m_killHeadNum;
		}
	}
	public int[,] KillEveryHeadNumber {
		get {
			return m_everyTypeKillHead;
		}
	}

	public int[] EveryTypeEsc {
		get {
			return m_everyTpeEsc;
		}
	}
	public int[] EveryTypeBomb {
		get {
			return m_everyBomb;
		}
	}
	public int HasBomb {
		get {
			return m_hasBomb;
		}
	}

	/// <summary>
	/// Escapes of every type except Person. JudEsc compares it with m_failEscNum.
	/// </summary>
	private int m_escNum;
	/// <summary>
	/// Running total added to by AddDouble, and by TestKill when one tentative batch held two or
	/// more kills.
	/// </summary>
	private int m_doubleKill;

	public int EscNumber {
		get {
			return m_escNum;
		}
	}

	public int DoubleKill {
		get {
			return m_doubleKill;
		}
	}

	/// <summary>
	/// The arrays are allocated before TaskInit runs. The SucTime setter called from the task setup
	/// needs UIInputControl.getInstance to return an instance.
	/// </summary>
	void Start ()
	{
		// Real counts use row 0 only. Each column is one enemy type, shifted down by one.
		m_everyType = new int[ 1, (int)EnemyTypeEnum.ItemBombWithPerson ];
		m_everyTypeKillHead = new int[ 1, (int)EnemyTypeEnum.ItemBombWithPerson ];
		m_everyTpeEsc = new int[ (int)EnemyTypeEnum.ItemBombWithPerson ];
		m_everyBomb = new int[ (int)EnemyTypeEnum.ItemBombWithPerson ];

		// Tentative counts kept apart from the real ones. initTest later reallocates them after
		// each TestKill.
		m_testEveryType = new int[ 1, (int)EnemyTypeEnum.ItemBombWithPerson ];
		m_testEveryTypeKillHead = new int[ 1, (int)EnemyTypeEnum.ItemBombWithPerson ];
		m_testEveryBomb = new int[ (int)EnemyTypeEnum.ItemBombWithPerson ];

		// Seeds the frame timer so the first Update subtracts only the time since Start.
		m_backTime = Time.time;

		TaskInit ();
	}

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, which falls to the default case and logs. In
	/// that case, and for a type 1 unit outside 1 to 4, no threshold is set, and the mission keeps
	/// the field defaults with no time limit.
	/// </summary>
	private void TaskInit() {
		int nType = PlayerPrefs.GetInt("_type");
		int nUnit = PlayerPrefs.GetInt("_unit");
		switch(nType) {
		case 1:
			switch(nUnit) {
			case 1:
				U_1_T_1();
				break;
			case 2:
				U_2_T_1();
				break;
			case 3:
				U_3_T_1();
				break;
			case 4:
				U_4_T_1();
				break;
			}
			break;

		case 2:
			moneyTask(nUnit);
			break;

		case 3:
			dayTask();
			break;

		case 4:
			killTask();
			break;

		case 5:
			bossTask();
			break;

		default:
			Debug.Log("TaskInit Error!");
			break;
		}
	}

	/// <summary>
	/// The level is stored as a string and parsed with int.Parse, which throws on text that is not
	/// a whole number. A level with no case sets nothing. For example, level 12 calls
	/// setTaskInfo_Type1(80, 1, 3): 80 seconds, failure on the first escape, and success at 3
	/// kills.
	/// </summary>
	private void U_1_T_1() {
		string szLevel = PlayerPrefs.GetString("_level");
		if(szLevel != null) {
			int nLevel = int.Parse(szLevel);
			switch(nLevel) {
			case 1:
				setTaskInfo_Type1(600, 1, 1);
				break;
			case 2:
				setTaskInfo_Type1(600, 1, 1);
				break;
			case 3:
				setTaskInfo_Type1(600, 1, 2);
				break;
			case 4:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 5:
				setTaskInfo_Type3(600, EnemyTypeEnum.HeavyEnemy, 1);
				break;
			case 6:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.JunGuan, 1, 1);
				break;
			case 7:
				setTaskInfo_Type1(600, 1, 4);
				break;
			case 8:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 9:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 10:
				setTaskInfo_Type1(600, 1, 6);
				break;
			case 11:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 12:
				setTaskInfo_Type1(80, 1, 3);
				break;
			case 13:
				setTaskInfo_Type1(600, 1, 4);
				break;
			case 14:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.MedicEnemy, 2, 2);
				break;
			case 15:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.SnipeEnemy, 1, 1);
				break;
			case 16:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.SnipeEnemy, 1, 1);
				break;
			case 17:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.JunGuan, 1, 1);
				break;
			case 18:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 19:
				setTaskInfo_Type3(600, EnemyTypeEnum.HeavyEnemy, 1);
				break;
			case 20:
				setTaskInfo_Type1(600, 1, 2);
				break;
			case 21:
				setTaskInfo_Type1(600, 1, 4);
				break;
			case 22:
				setTaskInfo_Type1(600, 1, 2);
				break;
			case 23:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.BombWithEnemy, 2, 2);
				break;
			case 24:
				setTaskInfo_Type3(600, EnemyTypeEnum.BombEnemy, 1);
				break;
			case 25:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.DogrobberEnemy, 3, 3);
				break;
			case 26:
				setTaskInfo_Type1(75, 1, 2);
				break;
			case 27:
				setTaskInfo_Type1(600, 1, 2);
				break;
			case 28:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.NormalEnemy, 2, 2);
				break;
			case 29:
				setTaskInfo_Type4(600, 2);
				break;
			case 30:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.SnipeEnemy, 1, 1);
				break;
			case 31:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.SnipeEnemy, 7, 7);
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Unit 2 of the type 1 tasks. For example, level 3 calls setTaskInfo_Type5 with MedicEnemy
	/// three times: one head kill of that type wins, and one escape or one non-head kill of it can
	/// fail the mission.
	/// </summary>
	private void U_2_T_1() {
		string szLevel = PlayerPrefs.GetString("_level");
		if(szLevel != null) {
			int nLevel = int.Parse(szLevel);
			switch(nLevel) {
			case 1:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 2:
				setTaskInfo_Type1(600, 2, 3);
				break;
			case 3:
				setTaskInfo_Type5(600, EnemyTypeEnum.MedicEnemy, 1, EnemyTypeEnum.MedicEnemy, 1, EnemyTypeEnum.MedicEnemy, 1);
				break;
			case 4:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.NormalEnemy, 3, 3);
				break;
			case 5:
				setTaskInfo_Type5(600, EnemyTypeEnum.JunGuan, 1, EnemyTypeEnum.JunGuan, 1, EnemyTypeEnum.JunGuan, 1);
				break;
			case 6:
				setTaskInfo_Type3(600, EnemyTypeEnum.HeavyEnemy, 3);
				break;
			case 7:
				setTaskInfo_Type3(600, EnemyTypeEnum.BombWithEnemy, 1);
				break;
			case 8:
				setTaskInfo_Type1(600, 3, 4);
				break;
			case 9:
				setTaskInfo_Type3(600, EnemyTypeEnum.BombEnemy, 1);
				break;
			case 10:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.JunGuan, 2, 2);
				break;
			case 11:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 12:
				setTaskInfo_Type1(600, 4, 3);
				break;
			case 13:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.SnipeEnemy, 2, 2);
				break;
			case 14:
				setTaskInfo_Type3(600, EnemyTypeEnum.BombEnemy, 2);
				break;
			case 15:
				setTaskInfo_Type1(600, 1, 2);
				break;
			case 16:
				setTaskInfo_Type1(600, 1, 2);
				break;
			case 17:
				setTaskInfo_Type3(600, EnemyTypeEnum.HeavyEnemy, 5);
				break;
			case 18:
				setTaskInfo_Type1 (600, 1, 2);
				break;
			case 19:
				setTaskInfo_Type3(600, EnemyTypeEnum.BombEnemy, 1);
				break;
			case 20:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.JunGuan, 2, 2);
				break;
			case 21:
				setTaskInfo_Type3(600, EnemyTypeEnum.HeavyEnemy, 6);
				break;
			case 22:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.DogrobberEnemy, 2, 2);
				break;
			case 23:
				setTaskInfo_Type3(600, EnemyTypeEnum.BombEnemy, 2);
				break;
			case 24:
				setTaskInfo_Type1 (600, 3, 4);
				break;

			case 25:
				setTaskInfo_Type3(600, EnemyTypeEnum.HeavyEnemy, 3);
				break;
			case 26:
				setTaskInfo_Type1 (600, 1, 3);
				break;
			case 27:
				setTaskInfo_Type1 (600, 1, 2);
				break;
			case 28:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 29:
				setTaskInfo_Type1 (600, 1, 3);
				break;
			case 30:
				setTaskInfo_Type3(40, EnemyTypeEnum.DogrobberEnemy, 1);
				break;
			case 31:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.JunGuan, 2, 2);
				break;
			case 32:
				setTaskInfo_Type3(600, EnemyTypeEnum.BombEnemy, 2);
				break;
			case 33:
				setTaskInfo_Type1 (600, 1, 3);
				break;
			case 34:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 35:
				setTaskInfo_Type4 (600, 4);
				break;
			}
		}
	}

	/// <summary>
	/// Unit 3 table. The setTaskInfo_Type6 levels (4, 13, 23, 33) are timed holds of 45 to 65
	/// seconds that fail on the first escape or on killing a Person.
	/// </summary>
	private void U_3_T_1() {
		string szLevel = PlayerPrefs.GetString("_level");
		if(szLevel != null) {
			int nLevel = int.Parse(szLevel);
			switch(nLevel) {
			case 1:
				setTaskInfo_Type3(600, EnemyTypeEnum.BombEnemy, 1);
				break;
			case 2:
				setTaskInfo_Type3(600, EnemyTypeEnum.BombEnemy, 1);
				break;
			case 3:
				setTaskInfo_Type5(600, EnemyTypeEnum.JunGuan, 1, EnemyTypeEnum.JunGuan, 1, EnemyTypeEnum.JunGuan, 1);
				break;
			case 4:
				setTaskInfo_Type6(45, 1);
				break;
			case 5:
				setTaskInfo_Type3(600, EnemyTypeEnum.BombEnemy, 2);
				break;
			case 6:
				setTaskInfo_Type1 (600, 1, 6);
				break;
			case 7:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.MedicEnemy, 2, 2);
				break;
			case 8:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.TechnologyEnemy, 2, 2);
				break;
			case 9:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.JunGuan, 2, 2);
				break;
			case 10:
				setTaskInfo_Type1 (600, 1, 3);
				break;
			case 11:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.DogrobberEnemy, 1, 1);
				break;
			case 12:
				setTaskInfo_Type1 (600, 1, 3);
				break;
			case 13:
				setTaskInfo_Type6(50, 1);
				break;
			case 14:
				setTaskInfo_Type3(600, EnemyTypeEnum.HeavyEnemy, 2);
				break;
			case 15:
				setTaskInfo_Type1 (600, 1, 3);
				break;
			case 16:
				setTaskInfo_Type1(600, 1, 4);
				break;
			case 17:
				setTaskInfo_Type1 (600, 1, 3);
				break;
			case 18:
				setTaskInfo_Type1 (600, 1, 3);
				break;
			case 19:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.DogrobberEnemy, 2, 2);
				break;
			case 20:
				setTaskInfo_Type3(600, EnemyTypeEnum.HeavyEnemy, 3);
				break;
			case 21:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.MedicEnemy, 1, 1);
				break;
			case 22:
				setTaskInfo_Type4(600, 4);
				break;
			case 23:
				setTaskInfo_Type6(65, 1);
				break;
			case 24:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.MedicEnemy, 3, 3);
				break;
			case 25:
				setTaskInfo_Type4(600, 3);
				break;
			case 26:
				setTaskInfo_Type1 (600, 1, 6);
				break;
			case 27:
				setTaskInfo_Type1 (600, 1, 4);
				break;
			case 28:
				setTaskInfo_Type5(600, EnemyTypeEnum.TechnologyEnemy, 2, EnemyTypeEnum.TechnologyEnemy, 1, EnemyTypeEnum.TechnologyEnemy, 2);
				break;
			case 29:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.JunGuan, 2, 2);
				break;
			case 30:
				setTaskInfo_Type4(600, 3);
				break;
			case 31:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.MedicEnemy, 1, 1);
				break;
			case 32:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.JunGuan, 2, 2);
				break;
			case 33:
				setTaskInfo_Type6(60, 1);
				break;
			case 34:
				setTaskInfo_Type1 (600, 1, 8);
				break;
			case 35:
				setTaskInfo_Type5(600, EnemyTypeEnum.DogrobberEnemy, 2, EnemyTypeEnum.DogrobberEnemy, 1, EnemyTypeEnum.DogrobberEnemy, 2);
				break;
			case 36:
				setTaskInfo_Type4(600, 3);
				break;
			case 37:
				setTaskInfo_Type1 (50, 1, 2);
				break;
			case 38:
				setTaskInfo_Type5(600, EnemyTypeEnum.TechnologyEnemy, 2, EnemyTypeEnum.TechnologyEnemy, 1, EnemyTypeEnum.TechnologyEnemy, 2);
				break;
			case 39:
				setTaskInfo_Type1 (600, 1, 4);
				break;
			case 40:
				setTaskInfo_Type1 (600, 1, 3);
				break;
			}
		}
	}

	/// <summary>
	/// Unit 4 table. Most entries are 600-second limits, but levels 30, 33, 35 and 39 use shorter
	/// limits of 60 or 120 seconds.
	/// </summary>
	private void U_4_T_1() {
		string szLevel = PlayerPrefs.GetString("_level");
		if(szLevel != null) {
			int nLevel = int.Parse(szLevel);
			switch(nLevel) {
			case 1:
				setTaskInfo_Type1(600, 1, 1);
				break;
			case 2:
				setTaskInfo_Type5(600, EnemyTypeEnum.JunGuan, 1, EnemyTypeEnum.JunGuan, 1, EnemyTypeEnum.JunGuan, 1);
				break;
			case 3:
				setTaskInfo_Type1(600, 1, 2);
				break;
			case 4:
				setTaskInfo_Type6(45, 1);
				break;
			case 5:
				setTaskInfo_Type1(600, 1, 2);
				break;
			case 6:
				setTaskInfo_Type5(600, EnemyTypeEnum.TechnologyEnemy, 1, EnemyTypeEnum.TechnologyEnemy, 1, EnemyTypeEnum.TechnologyEnemy, 1);
				break;
			case 7:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.MedicEnemy, 2, 2);
				break;
			case 8:
				setTaskInfo_Type4(600, 3);
				break;
			case 9:
				setTaskInfo_Type3(600, EnemyTypeEnum.BombEnemy, 2);
				break;
			case 10:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 11:
				setTaskInfo_Type1(600, 1, 5);
				break;
			case 12:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.JunGuan, 2, 2);
				break;
			case 13:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.MedicEnemy, 3, 3);
				break;
			case 14:
				setTaskInfo_Type1(600, 1, 2);
				break;
			case 15:
				setTaskInfo_Type6(50, 1);
				break;
			case 16:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.SnipeEnemy, 2, 2);
				break;
			case 17:
				setTaskInfo_Type3(600, EnemyTypeEnum.BombEnemy, 2);
				break;
			case 18:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 19:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.TechnologyEnemy, 2, 2);
				break;
			case 20:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.MedicEnemy, 2, 2);
				break;
			case 21:
				setTaskInfo_Type1(600, 1, 6);
				break;
			case 22:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 23:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 24:
				setTaskInfo_Type4(600, 4);
				break;
			case 25:
				setTaskInfo_Type6(55, 1);
				break;
			case 26:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 27:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 28:
				setTaskInfo_Type3(600, EnemyTypeEnum.HeavyEnemy, 1);
				break;
			case 29:
				setTaskInfo_Type5(600, EnemyTypeEnum.JunGuan, 2, EnemyTypeEnum.JunGuan, 1, EnemyTypeEnum.JunGuan, 2);
				break;
			case 30:
				setTaskInfo_Type1(120, 1, 3);
				break;
			case 31:
				setTaskInfo_Type1(600, 1, 8);
				break;
			case 32:
				setTaskInfo_Type2(600, 1, EnemyTypeEnum.TechnologyEnemy, 2, 2);
				break;
			case 33:
				setTaskInfo_Type1(120, 1, 2);
				break;
			case 34:
				setTaskInfo_Type4(600, 3);
				break;
			case 35:
				setTaskInfo_Type5(60, EnemyTypeEnum.JunGuan, 1, EnemyTypeEnum.JunGuan, 1, EnemyTypeEnum.JunGuan, 1);
				break;
			case 36:
				setTaskInfo_Type1(600, 1, 2);
				break;
			case 37:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 38:
				setTaskInfo_Type6(60, 1);
				break;
			case 39:
				setTaskInfo_Type4(120, 3);
				break;
			case 40:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 41:
				setTaskInfo_Type1(600, 1, 4);
				break;
			case 42:
				setTaskInfo_Type1(600, 1, 5);
				break;
			case 43:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 44:
				setTaskInfo_Type1(600, 1, 3);
				break;
			case 45:
				setTaskInfo_Type1(600, 1, 3);
				break;
			}
		}
	}

	/// <summary>
	/// Pure kill-count tasks with escape failure switched off (-1). Units 3 and 4 raise the target
	/// above other units. For example, level 2 with unit 4 gives 60 seconds and 7 kills, and any
	/// other unit gives 5. Levels outside 1 to 6 set nothing.
	/// </summary>
	private void moneyTask(int nUnit) {
		string szLevel = PlayerPrefs.GetString("_level");
		if(szLevel != null) {
			int nLevel = int.Parse(szLevel);
			switch(nLevel) {
			case 1:
				if(nUnit == 3) {
					setTaskInfo_Type1(85, -1, 5);
				}
				else if(nUnit == 4) {
					setTaskInfo_Type1(85, -1, 6);
				}
				else {
					setTaskInfo_Type1(85, -1, 4);
				}
				break;
			case 2:
				if(nUnit == 3) {
					setTaskInfo_Type1(60, -1, 6);
				}
				else if(nUnit == 4) {
					setTaskInfo_Type1(60, -1, 7);
				}
				else {
					setTaskInfo_Type1(60, -1, 5);
				}
				break;
			case 3:
				if(nUnit == 3) {
					setTaskInfo_Type1(60, -1, 7);
				}
				else if(nUnit == 4) {
					setTaskInfo_Type1(60, -1, 8);
				}
				else {
					setTaskInfo_Type1(60, -1, 6);
				}
				break;
			case 4:
				if(nUnit == 3) {
					setTaskInfo_Type1(60, -1, 9);
				}
				else if(nUnit == 4) {
					setTaskInfo_Type1(60, -1, 9);
				}
				else {
					setTaskInfo_Type1(60, -1, 7);
				}
				break;
			case 5:
				if(nUnit == 3) {
					setTaskInfo_Type1(60, -1, 9);
				}
				else if(nUnit == 4) {
					setTaskInfo_Type1(60, -1, 10);
				}
				else {
					setTaskInfo_Type1(60, -1, 7);
				}
				break;
			case 6:
				if(nUnit == 3) {
					setTaskInfo_Type1(60, -1, 10);
				}
				else if(nUnit == 4) {
					setTaskInfo_Type1(60, -1, 11);
				}
				else {
					setTaskInfo_Type1(60, -1, 8);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Depends on the daily gun held in JFPlayerData. With GunType.FuYi, the mission is one kill of
	/// JunGuan within 600 seconds. With any other gun, it is 10 kills within 150 seconds with
	/// escape failure off.
	/// </summary>
	private void dayTask() {
		int nGun = JFPlayerData.Instance.getDailyGun().m_gunType;
		if(nGun == GunType.FuYi ) {
			setTaskInfo_Type2(600, 1, EnemyTypeEnum.JunGuan, 1, 1);
		}
		else {
			setTaskInfo_Type1(150, -1, 10);
		}
	}

	/// <summary>
	/// Cycles three kinds of task. For example, level 3 calls setTaskInfo_Type7(100, 15): the
	/// mission fails at 15 escapes, otherwise it succeeds when the 100 seconds end. Levels outside
	/// 1 to 29 set nothing.
	/// </summary>
	private void killTask() {
		string szLevel = PlayerPrefs.GetString("_level");
		if(szLevel != null) {
			int nLevel = int.Parse(szLevel);
			switch(nLevel) {
			case 1:
				setTaskInfo_Type1(600, -1, 30);
				break;
			case 2:
				setTaskInfo_Type1(120, -1, 12);
				break;
			case 3:
				setTaskInfo_Type7(100, 15);
				break;
			case 4:
				setTaskInfo_Type1(120, -1, 25);
				break;
			case 5:
				setTaskInfo_Type7(120, 10);
				break;
			case 6:
				setTaskInfo_Type6(60, -1);
				break;
			case 7:
				setTaskInfo_Type6(120, -1);
				break;
			case 8:
				setTaskInfo_Type7(120, 10);
				break;
			case 9:
				setTaskInfo_Type1(120, -1, 35);
				break;
			case 10:
				setTaskInfo_Type7(120, 8);
				break;
			case 11:
				setTaskInfo_Type6(150, -1);
				break;
			case 12:
				setTaskInfo_Type1(60, -1, 12);
				break;
			case 13:
				setTaskInfo_Type7(100, 9);
				break;
			case 14:
				setTaskInfo_Type6(60, -1);
				break;
			case 15:
				setTaskInfo_Type1(90, -1, 20);
				break;
			case 16:
				setTaskInfo_Type7(100, 8);
				break;
			case 17:
				setTaskInfo_Type6(140, -1);
				break;
			case 18:
				setTaskInfo_Type1(60, -1, 16);
				break;
			case 19:
				setTaskInfo_Type7(100, 8);
				break;
			case 20:
				setTaskInfo_Type6(70, -1);
				break;
			case 21:
				setTaskInfo_Type1(50, -1, 13);
				break;
			case 22:
				setTaskInfo_Type7(100, 7);
				break;
			case 23:
				setTaskInfo_Type6(80, -1);
				break;
			case 24:
				setTaskInfo_Type1(45, -1, 13);
				break;
			case 25:
				setTaskInfo_Type7(130, 2);
				break;
			case 26:
				setTaskInfo_Type6(120, -1);
				break;
			case 27:
				setTaskInfo_Type7(150, 1);
				break;
			case 28:
				setTaskInfo_Type6(150, -1);
				break;
			case 29:
				setTaskInfo_Type7(180, 1);
				break;
			}
		}
	}

	/// <summary>
	/// Reads the unit again and parses the level with no guard, so a missing or non-numeric
	/// "_level" throws here. An unmatched unit sets nothing. For example, unit 4 level 4 falls to
	/// setTaskInfo_Type1(600, 1, 1).
	/// </summary>
	private void bossTask() {
		int nUnit = PlayerPrefs.GetInt("_unit");
		string szLevel = PlayerPrefs.GetString("_level");
		int nLevel = int.Parse(szLevel);
		switch(nUnit) {
		case 1:
			if(nLevel == 3) {
				setTaskInfo_Type5(600, EnemyTypeEnum.SnipeEnemy, 1, EnemyTypeEnum.SnipeEnemy, 1, EnemyTypeEnum.SnipeEnemy, 1);
			}
			else {
				setTaskInfo_Type1(600, 1, 1);
			}
			break;

		case 2:
			if(nLevel == 1) {
				setTaskInfo_Type5(600, EnemyTypeEnum.MedicEnemy, 1, EnemyTypeEnum.MedicEnemy, 1, EnemyTypeEnum.MedicEnemy, 1);
			}
			else if(nLevel == 2) {
				setTaskInfo_Type5(600, EnemyTypeEnum.DogrobberEnemy, 1, EnemyTypeEnum.DogrobberEnemy, 1, EnemyTypeEnum.DogrobberEnemy, 1);
			}
			else if(nLevel == 3) {
				setTaskInfo_Type5(600, EnemyTypeEnum.HeavyEnemy, 1, EnemyTypeEnum.HeavyEnemy, 1, EnemyTypeEnum.HeavyEnemy, 1);
			}
			else if(nLevel == 4) {
				setTaskInfo_Type5(600, EnemyTypeEnum.JunGuan, 1, EnemyTypeEnum.JunGuan, 1, EnemyTypeEnum.JunGuan, 1);
			}
			else {
				setTaskInfo_Type1(600, 1, 1);
			}
			break;

		case 3:
			if(nLevel == 1) {
				setTaskInfo_Type5(600, EnemyTypeEnum.SnipeEnemy, 1, EnemyTypeEnum.SnipeEnemy, 1, EnemyTypeEnum.SnipeEnemy, 1);
			}
			else if(nLevel == 2) {
				setTaskInfo_Type5(600, EnemyTypeEnum.BombEnemy, 1, EnemyTypeEnum.BombEnemy, 1, EnemyTypeEnum.BombEnemy, 1);
			}
			else if(nLevel == 3) {
				setTaskInfo_Type5(600, EnemyTypeEnum.SnipeEnemy, 1, EnemyTypeEnum.SnipeEnemy, 1, EnemyTypeEnum.SnipeEnemy, 1);
			}
			else {
				setTaskInfo_Type1(600, 1, 1);
			}
			break;

		case 4:
			if(nLevel == 1 || nLevel == 2 || nLevel == 3) {
				setTaskInfo_Type5(600, EnemyTypeEnum.JunGuan, 1, EnemyTypeEnum.JunGuan, 1, EnemyTypeEnum.JunGuan, 1);
			}
			else if(nLevel == 5) {
				setTaskInfo_Type5(600, EnemyTypeEnum.NormalEnemy, 1, EnemyTypeEnum.NormalEnemy, 1, EnemyTypeEnum.NormalEnemy, 1);
			}
			else {
				setTaskInfo_Type1(600, 1, 1);
			}
			break;
		}
	}

	/// <summary>
	/// Plain total-kill task: the mission succeeds at taskInfo_sucNormKillNum non-Person kills and
	/// fails once escapes reach taskInfo_failEscNum. Passing -1 for the escape limit disables that
	/// failure.
	/// </summary>
	private void setTaskInfo_Type1(float taskInfo_SucTime, int taskInfo_failEscNum, int taskInfo_sucNormKillNum, bool taskInfo_runEndOfTime = false) {
		SucTime = taskInfo_SucTime;
		m_failEscNum = taskInfo_failEscNum;
		m_sucNormKillNum = taskInfo_sucNormKillNum;
		m_runEndOfTime = taskInfo_runEndOfTime;

		m_killNumberType = 1;
	}

	/// <summary>
	/// Kill-a-type task. JudKillNum counts taskInfo_Type kills toward m_killTypeNum, and m_hasOther
	/// stops the total-kill check from also applying. Because m_hasOtherEsc is set and m_EscTypeNum
	/// is 1, a single escape of that same type fails the mission through JudEsc.
	/// </summary>
	private void setTaskInfo_Type2(float taskInfo_SucTime, int taskInfo_failEscNum, EnemyTypeEnum taskInfo_Type, int taskInfo_killTypeNum, int taskInfo_sucNormKillNum, bool taskInfo_runEndOfTime = false) {
		SucTime = taskInfo_SucTime;
		m_failEscNum = taskInfo_failEscNum;
		m_sucKillType = taskInfo_Type;
		m_killTypeNum = taskInfo_killTypeNum;
		m_EscType = taskInfo_Type;
		m_EscTypeNum = 1;
		m_hasOther = true;
		m_sucNormKillNum = taskInfo_sucNormKillNum;
		m_runEndOfTime = taskInfo_runEndOfTime;
		m_hasOtherEsc = true;

		m_hasOther = true;
		m_judLast = true;
		m_killNumberType = 5;
	}

	/// <summary>
	/// Kill-a-type task that fails on killing one Person. m_EscTypeNum is not set, so it keeps -1
	/// unless an earlier call set it, and JudEsc then returns false and escapes cannot fail the
	/// mission. With m_judLast false, the Person death goes through PersonOrBombGameOver.
	/// </summary>
	private void setTaskInfo_Type3(float taskInfo_SucTime, EnemyTypeEnum taskInfo_Type, int taskInfo_killTypeNum, bool taskInfo_runEndOfTime = false) {
		SucTime = taskInfo_SucTime;
		m_failDeathType = EnemyTypeEnum.Person;
		m_failDeathNum = 1;
		m_hasOther = true;
		m_hasOtherEsc = true;
		m_runEndOfTime = taskInfo_runEndOfTime;
		m_sucKillType = taskInfo_Type;
		m_killTypeNum = taskInfo_killTypeNum;
		m_killNumberType = 5;
	}

	/// <summary>
	/// Only the total kill count and the Person-death failure are set. m_killNumberType keeps its
	/// value, which is 1 by default, so the progress text shows total kills.
	/// </summary>
	private void setTaskInfo_Type4(float taskInfo_SucTime, int taskInfo_sucNormKillNum, bool taskInfo_runEndOfTime = false) {
		SucTime = taskInfo_SucTime;
		m_failDeathType = EnemyTypeEnum.Person;
		m_failDeathNum = 1;
		m_runEndOfTime = taskInfo_runEndOfTime;
		m_sucNormKillNum = taskInfo_sucNormKillNum;
	}

	/// <summary>
	/// Head-kill-a-type task shown as progress type 4. m_killTypeNum stays -1 and m_hasOther is
	/// true, so JudKillNum passes and success rests on JudKillHead. For example, with JunGuan, 1
	/// for every count: a head kill of JunGuan adds to both arrays and succeeds first, while a body
	/// kill of it fails through failKill because m_judLast is set.
	/// </summary>
	private void setTaskInfo_Type5(float taskInfo_SucTime, EnemyTypeEnum taskInfo_KillType, int taskInfo_killHeadNum, EnemyTypeEnum taskInfo_EscType, int taskInfo_EscNum, EnemyTypeEnum taskInfo_FailType, int taskInfo_FailNum, bool taskInfo_runEndOfTime = false) {
		SucTime = taskInfo_SucTime;
		m_killHeadType = taskInfo_KillType;
		m_KillHeadTypeNum = taskInfo_killHeadNum;
		m_EscType = taskInfo_EscType;
		m_EscTypeNum = taskInfo_EscNum;
		m_sucNormKillNum = taskInfo_killHeadNum;
		m_failDeathType = taskInfo_FailType;
		m_failDeathNum = taskInfo_FailNum;

		m_runEndOfTime = false;

		m_hasOtherEsc = true;
		m_hasOther = true;
		m_judLast = true;
		m_killNumberType = 4;
	}

	/// <summary>
	/// Timed hold with no kill target. Every success check passes trivially, but m_stopSuc makes
	/// JudKill wait for the countdown, and SetType then sets m_gameType to 1. Killing a Person or
	/// reaching the escape limit fails first. The first assignment to m_failEscNum is overwritten
	/// by the second.
	/// </summary>
	private void setTaskInfo_Type6(float taskInfo_SucTime, int taskInfo_failEscNum = 1) {
		SucTime = taskInfo_SucTime;
		m_failDeathType = EnemyTypeEnum.Person;
		m_runEndOfTime = false;
		m_failDeathNum = 1;
		m_sucNormKillNum = -1;
		m_stopSuc = true;
		m_killNumberType = 3;

		m_failEscNum = -1;
		m_failEscNum = taskInfo_failEscNum;
	}

	/// <summary>
	/// Escape-limit task. The mission fails when taskInfo_EscNum escapes are reached, otherwise it
	/// succeeds at time-out because m_stopSuc holds success back. Progress type 2 shows escapes out
	/// of the limit.
	/// </summary>
	private void setTaskInfo_Type7(float taskInfo_SucTime, int taskInfo_EscNum) {
		SucTime = taskInfo_SucTime;
		m_failEscNum = taskInfo_EscNum;
		m_sucNormKillNum = -1;
		m_stopSuc = true;
		m_runEndOfTime = false;
		m_killNumberType = 2;
	}

	/// <summary>
	/// Bomb-kill task: JudKillBomb needs taskInfo_SucBombNum bomb kills of non-Person types. One
	/// escape fails the mission, and NormalEnemy kills are counted against taskInfo_failDeathNum
	/// only after success checks fail, because m_judLast is set.
	/// </summary>
	private void setTaskInfo_Type8(float taskInfo_SucTime, int taskInfo_failDeathNum, int taskInfo_SucBombNum) {
		SucTime = taskInfo_SucTime;
		m_hasOther = true;
		m_runEndOfTime = false;
		m_failEscNum = 1;
		m_sucBombNum = taskInfo_SucBombNum;
		m_failDeathType = EnemyTypeEnum.NormalEnemy;
		m_failDeathNum = 1;
		m_judLast = true;
	}

	/// <summary>
	/// Progress text pattern, for example "(2/3)" for two of three.
	/// </summary>
	private string m_format = "({0}/{1})";
	/// <summary>
	/// Returns an empty string for type 3 and for any value outside 1 to 5. Cases 4 and 5 index the
	/// per-type arrays with the stored type minus one, so they need m_killHeadType or m_sucKillType
	/// to be a real type.
	/// </summary>
	public string killNumberStr() {
		string szKill = string.Empty;
		switch( m_killNumberType ) {
		case 1:
			szKill = string.Format( m_format, KillNumber, m_sucNormKillNum );
			break;
		case 2:
			szKill = string.Format( m_format, EscNumber, m_failEscNum );
			break;
		case 3:

			break;
		case 4:
			szKill = string.Format( m_format, KillEveryHeadNumber[ 0, (int)m_killHeadType - 1 ], m_KillHeadTypeNum );
			break;
		case 5:
			szKill = string.Format( m_format, m_everyType[ 0, (int)m_sucKillType - 1 ], m_killTypeNum );
			break;
		}

		return szKill;
	}

	/// <summary>
	/// Seconds remaining. The SucTime setter resets it, and Update lowers it only on unpaused
	/// frames.
	/// </summary>
	private float m_leftTime;
	void Update ()
	{
		// On paused frames, only m_backTime moves forward, so time spent paused is never taken off
		// m_leftTime.
		if (GameControl.getInstance.GameStatus != GameControl.enGameStatus.pause) {
			float offset = Time.time - m_backTime;
			m_backTime = Time.time;
			m_leftTime -= offset;
            //--------------检查刷怪条件------------
			if (EnemyController.getInstance.Borns != null) {
				foreach (BornEnemy go in EnemyController.getInstance.Borns.Values) {            
					// `go` tests Unity's destroyed-object check. A spawner that cannot spawn yet
					// and has a positive m_limitNum is switched on once total non-Person kills
					// reach that limit.
					if (go && !go.m_canBorn && go.m_limitNum > 0 && go.m_limitNum <= m_hasKillNum) {
                    
						go.m_isBornAuto = true;
						go.m_canBorn = true;
					}
				}
			}

			// Judging runs before CheckStates so that an outcome decided this frame is reported in
			// the same frame.
			SetType ();
			CheckStates ();
		} else {
			m_backTime = Time.time;
		}
	}

	/// <summary>
	/// Records one real event for an enemy type. An escape is counted only as an escape and returns
	/// early. A head kill or bomb kill also counts as a kill, so a non-Person head kill raises
	/// m_killHeadNum, the per-type head cell, m_hasKillNum and the per-type kill cell. Person
	/// events still reach the per-type arrays, which failKill reads.
	/// </summary>
	public void addData (EnemyTypeEnum type, int killType)
	{
		if (killType == (int)BaseEnemy.KillType.ESCAPE) {
			m_everyTpeEsc [(int)type - 1]++;
			if (type != EnemyTypeEnum.Person) {
				m_escNum++;
			}
			return;
		}

		int idx = 0;
		if (killType == (int)BaseEnemy.KillType.HEAD) {
			if (type != EnemyTypeEnum.Person) {
				m_killHeadNum++;
			}
			m_everyTypeKillHead [idx, (int)type - 1]++;
		}

		if (killType == (int)BaseEnemy.KillType.BOMB) {
			m_everyBomb [(int)type - 1]++;
			if (type != EnemyTypeEnum.Person) {
				m_hasBomb++;
			}
		}

		if (type != EnemyTypeEnum.Person) {
			m_hasKillNum++;
		}
		m_everyType [idx, (int)type - 1]++;

	}

	/// <summary>
	/// Same counting as addData but into the tentative fields. Escapes are ignored. The counts last
	/// until TestKill calls initTest.
	/// </summary>
	public void testAddData (EnemyTypeEnum type, int killType)
	{
		if (killType == (int)BaseEnemy.KillType.ESCAPE) {
			return;
		}

		int idx = 0;
		if (killType == (int)BaseEnemy.KillType.HEAD) {
			if (type != EnemyTypeEnum.Person) {
				m_testKillHeadNum++;
			}
			m_testEveryTypeKillHead [idx, (int)type - 1]++;
		}

		if (killType == (int)BaseEnemy.KillType.BOMB) {
			m_testEveryBomb [(int)type - 1]++;
			if (type != EnemyTypeEnum.Person) {
				m_testHasBomb++;
			}
		}

		if (type != EnemyTypeEnum.Person) {
			m_testHasKillNum++;
		}
		m_testEveryType [idx, (int)type - 1]++;

	}

	/// <summary>
	/// Negative values are ignored. Zero adds nothing.
	/// </summary>
	public void AddDouble (int num)
	{
		if (num >= 0) {
			m_doubleKill += num;
		}
	}

	/// <summary>
	/// With m_runEndOfTime, the mission is judged only once the countdown has ended. Otherwise
	/// JudKill runs every frame, and time-out is applied only if it left m_gameType at 0. For
	/// example, in setTaskInfo_Type1(80, 1, 3), 3 kills set m_gameType to 1, while 80 seconds
	/// without them set 2.
	/// </summary>
	private void SetType ()
	{
		if (m_runEndOfTime) {
			if (m_sucTime > 0) {
				if (m_leftTime <= 0) {
					JudKill();
					if (m_gameType == 0) {
						m_isEndTime = true;
						if (m_stopSuc) {
							m_gameType = 1;
							GameControl.getInstance.GameStatus = GameControl.enGameStatus.gameover;
						}
						else {
							m_gameType = 2;
							GameControl.getInstance.GameStatus = GameControl.enGameStatus.gameover;
						}
					}
				}
			}
		} else {
			JudKill();
			if (m_gameType == 0) {
				if (m_sucTime > 0) {
					if (m_leftTime <= 0) {
						m_isEndTime = true;
						if (m_stopSuc) {
							m_gameType = 1;
							GameControl.getInstance.GameStatus = GameControl.enGameStatus.gameover;
						}
						else {
							m_gameType = 2;
							GameControl.getInstance.GameStatus = GameControl.enGameStatus.gameover;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// A true result means escape failure. With m_hasOtherEsc, only the tracked type counts, and
	/// m_EscTypeNum below zero disables the check. Otherwise, total non-Person escapes are compared
	/// with m_failEscNum, and a limit of zero or less disables it.
	/// </summary>
	private bool JudEsc ()
	{
		if (m_hasOtherEsc) {
			if (m_EscTypeNum < 0) {
				return false;
			}
			if (m_everyTpeEsc [(int)m_EscType - 1] < m_EscTypeNum) {
				return false;
			}
			return true;
		}

		if (m_failEscNum > 0) {
			if (m_escNum >= m_failEscNum) {
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	/// <summary>
	/// The total head-kill target takes precedence over the per-type target. With neither target
	/// set, or m_hasOther false, it returns true so it never blocks success.
	/// </summary>
	private bool JudKillHead ()
	{
		if (m_hasOther) {
			if (m_sucKillHeadNum > 0) {
				if (KillHeadNumber >= m_sucKillHeadNum) {
					return true;
				} else {
					return false;
				}
			}

			if (m_KillHeadTypeNum > 0) {
				if (KillEveryHeadNumber[0, (int)m_killHeadType - 1] >= m_KillHeadTypeNum) {
					return true;
				} else {
					return false;
				}
			}

			return true;
		} else {
			return true;
		}
	}

	/// <summary>
	/// Same as JudKillHead, but real and tentative head kills are added together.
	/// </summary>
	private bool TestJudKillHead ()
	{
		if (m_hasOther) {
			if (m_sucKillHeadNum > 0) {
				if (KillHeadNumber + m_testKillHeadNum >= m_sucKillHeadNum) {
					return true;
				} else {
					return false;
				}
			}

			if (m_KillHeadTypeNum > 0) {
				if (KillEveryHeadNumber[0, (int)m_killHeadType - 1] + m_testEveryTypeKillHead[0, (int)m_killHeadType - 1] >= m_KillHeadTypeNum) {
					return true;
				} else {
					return false;
				}
			}

			return true;
		} else {
			return true;
		}
	}

	/// <summary>
	/// The total bomb target takes precedence over the per-type target. With no target set, or
	/// m_hasOther false, it passes.
	/// </summary>
	private bool JudKillBomb ()
	{
		// has other
		if (m_hasOther) {
			if (m_sucBombNum > 0) {
				if (m_hasBomb >= m_sucBombNum) {
					return true;
				} else {
					return false;
				}
			}

			if (m_bombNum > 0) {
				if (m_everyBomb[(int)m_bombType - 1] >= m_bombNum) {
					return true;
				} else {
					return false;
				}
			}

			return true;
		} else {
			return true;
		}
	}

	/// <summary>
	/// Adds the tentative bomb counts to the real ones before comparing.
	/// </summary>
	private bool TestJudKillBomb ()
	{
		if (m_hasOther) {
			if (m_sucBombNum > 0) {
				if (m_hasBomb + m_testHasBomb >= m_sucBombNum) {
					return true;
				} else {
					return false;
				}
			}

			if (m_bombNum > 0) {
				if (m_everyBomb[(int)m_bombType - 1] + m_testEveryBomb[(int)m_bombType - 1] >= m_bombNum) {
					return true;
				} else {
					return false;
				}
			}

			return true;
		} else {
			return true;
		}
	}

	/// <summary>
	/// A per-type target decides alone when set. The total target applies only without m_hasOther.
	/// With neither target set, it passes.
	/// </summary>
	private bool JudKillNum ()
	{
		if (m_killTypeNum > 0) {
			if (m_everyType[0, (int)m_sucKillType - 1] >= m_killTypeNum) {
				return true;
			} else {
				return false;
			}
		}

		if (m_sucNormKillNum > 0 && !m_hasOther) {
			if (m_hasKillNum >= m_sucNormKillNum) {
				return true;
			} else {
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Compares all kills of m_failDeathType, Person included, with m_failDeathNum. A limit of zero
	/// or less never fails.
	/// </summary>
	private bool failKill() {
		if (m_failDeathNum > 0) {
			if (m_everyType[0, (int)m_failDeathType - 1] >= m_failDeathNum) {
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	/// <summary>
	/// Checks the same kill targets as JudKillNum using real plus tentative counts.
	/// </summary>
	private bool TestJudKillNum ()
	{
		if (m_killTypeNum > 0) {
			if (m_everyType[0, (int)m_sucKillType - 1] + m_testEveryType[0, (int)m_sucKillType - 1] >= m_killTypeNum) {
				return true;
			} else {
				return false;
			}
		}

		if (m_sucNormKillNum > 0 && !m_hasOther) {
			if (m_hasKillNum + m_testHasKillNum >= m_sucNormKillNum) {
				return true;
			} else {
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// A tentative batch of two or more kills is added to the double-kill total. If the batch would
	/// complete every target and success is not being held back, m_isFinalGun is set. After that
	/// first success, later calls return before initTest, so tentative counts stay uncleared.
	/// </summary>
	public void TestKill() {
		if (m_testHasKillNum >= 2) {
			AddDouble(m_testHasKillNum);
		}
		if (m_isFinalGun) {
			return;
		}

		if (TestJudKillHead() && TestJudKillBomb() && TestJudKillNum() && !m_stopSuc) {
			m_isFinalGun = true;
			initTest();
		}
		else {
			initTest();
		}
	}

	/// <summary>
	/// Order matters. Escape failure ends the game at once. Death failure without m_judLast sets 2
	/// and reports once through PersonOrBombGameOver without setting gameover. Success sets 1
	/// unless m_stopSuc is waiting for time-out. Death failure with m_judLast is checked only after
	/// success fails.
	/// </summary>
	private void JudKill() {
		if (JudEsc()) {
			m_gameType = 2;
			GameControl.getInstance.GameStatus = GameControl.enGameStatus.gameover;
			return;
		}

		if (failKill() && !m_judLast) {
			m_gameType = 2;
			if( !_isPersonOrBombGameOvered )
			{
				_isPersonOrBombGameOvered = true;
				GameControl.getInstance.PersonOrBombGameOver();
			}
			return;
		}

		if (JudKillHead() && JudKillBomb() && JudKillNum()) {
			if (m_stopSuc && !m_isEndTime) {
				return;
			}
			m_gameType = 1;
		} else {
			if (failKill() && m_judLast) {
				m_gameType = 2;
				GameControl.getInstance.GameStatus = GameControl.enGameStatus.gameover;
				return;
			}
		}

	}

	/// <summary>
	/// Clears the tentative counts. The per-type arrays are rebuilt with zeros rather than cleared
	/// in place.
	/// </summary>
	private void initTest() {
		m_testHasKillNum = 0;
		m_testKillHeadNum = 0;
		m_testHasBomb = 0;

		m_testEveryType = null;
		m_testEveryTypeKillHead = null;
		m_testEveryBomb = null;

		m_testEveryType = new int[ 2, (int)EnemyTypeEnum.ItemBombWithPerson ];
		m_testEveryTypeKillHead = new int[ 2, (int)EnemyTypeEnum.ItemBombWithPerson ];
		m_testEveryBomb = new int[ (int)EnemyTypeEnum.ItemBombWithPerson ];
	}

	/// <summary>
	/// Shared by JudKill and CheckStates so that PersonOrBombGameOver is called at most once per
	/// mission.
	/// </summary>
	private bool _isPersonOrBombGameOvered = false;
	/// <summary>
	/// Does nothing while the outcome is 0 or the game is already in gameover. A success (1) with
	/// m_isShoot false triggers the single PersonOrBombGameOver call. A failure (2) reaching here
	/// is left as it is.
	/// </summary>
	private void CheckStates ()
	{
		if (m_gameType == 0) {
			if( GameControl.getInstance.GameStatus == GameControl.enGameStatus.gameover ) {
				return;
			}
		}
		else {
			if( GameControl.getInstance.GameStatus == GameControl.enGameStatus.gameover ) {
				return;
			}
			if( m_gameType == 1 && !m_isShoot ) {
				if( !_isPersonOrBombGameOvered )
				{
					_isPersonOrBombGameOvered = true;
					GameControl.getInstance.PersonOrBombGameOver();
				}
			}
		}
	}
}
