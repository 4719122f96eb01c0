/*
 * Runs the player's weapon as a Unity component: it zooms the scope through the main camera's
 * field of view, fires by casting from the screen centre, applies damage and impact effects by
 * collider tag, and shakes the camera for recoil and scope sway. Update drives the per-frame work
 * (zoom easing, recoil, sway, auto-scope) unless the game is paused, over, or the bullet camera is
 * running. Shots arrive through shoot_CallBack, which calls BulletShoot. BulletShoot casts, sorts
 * the hits and ejects a shell, then isFinalShoot decides whether BulletCameraRun or BulletRun
 * handles the hits. Nearly every member reads m_main_Info, the GunInfo of the active gun, so Start
 * must run GunInit before mainGunInit.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Gun : MonoBehaviour
{
	/// <summary>
	/// Start caches this object's Camera. Recoil and sway rotate its transform, and mainGunInit
	/// moves it to the active gun's start position.
	/// </summary>
	public GameObject m_MainCameraObj;
	private Camera m_mainCamera;
	
	/// <summary>
	/// Disabled while a type 1 gun is scoped and re-enabled when the scope closes; Dead turns it
	/// off for good.
	/// </summary>
	public Camera m_GunCamera;
	
	private Transform m_selfTransform;
	
	public Transform m_BulletParent;
	
	/// <summary>
	/// Target field of view that aimUpdate eases toward while scoped; only aimControl_CallBack sets
	/// it.
	/// </summary>
	private float ZoomScale;
	
	/// <summary>
	/// Field of view read in Start. It is the unscoped target and the denominator of aimScale.
	/// </summary>
	private float m_aimDefault;
	
	/// <summary>
	/// Slider fraction used as the t of Mathf.Lerp, which clamps it to 0..1 for the camera zoom;
	/// the displayed zoom number uses it unclamped.
	/// </summary>
	private float m_AimSliderValue;
	
	/// <summary>
	/// Active gun object; change_CallBack swaps it with m_secondary_gun.
	/// </summary>
	private GameObject m_main_gun;
	private GameObject m_secondary_gun;
	public Transform m_GunsTransform;
	/// <summary>
	/// GunInfo of the active gun. It is null until Start, so properties that read it, such as
	/// mainGunType, cannot be used before then.
	/// </summary>
	private GunInfo m_main_Info;
	
	/// <summary>
	/// Current field of view divided by the default one: 1 when unscoped and smaller when zoomed.
	/// It scales the type 3 recoil, so zoomed recoil looks steady on screen.
	/// </summary>
	private float aimScale = 1f;
	
	public GameObject m_Bullet;
	
	public GameObject m_Bullet_wei;
	
	/// <summary>
	/// Multiplied by m_bulletSpread to give the length of every cast in this class; the defaults
	/// give 5 * 5 = 25 units.
	/// </summary>
	public int m_BulletLifeTime = 5;
	
	public int m_bulletSpread = 5;
	
	public LayerMask m_maskLayer;
	
	public LayerMask m_nameMaskLayer;
	
	public BulletCamera m_BulletCamera;
	
	/// <summary>
	/// Recoil flags read by shootUpdate, one per gun type. shoot_CallBack sets the flag for the
	/// active type, and shootUpdate clears it when the recoil cycle ends.
	/// </summary>
	private bool m_isGun_1_Shooting;
	
	private bool m_isGun_2_Shooting;
	
	private bool m_isGun_3_Shooting;
	
	/// <summary>
	/// Loaded from the "autoAim" player preference in Start. When true, type 2 and 3 guns open the
	/// scope automatically and set their zoom from the target's distance.
	/// </summary>
	private bool bAutoOpenAim = true;
	
	/// <summary>
	/// Impact-effect prefabs; BulletRun picks one from the tag of the collider that was hit.
	/// </summary>
	public GameObject m_Bullet_Hit;
	
	public GameObject m_Bullet_Tu_Hit;
	
	public GameObject m_Bullet_Di_Hit;
	
	public GameObject m_Bullet_Jin_Hit;
	
	public GameObject m_Bullet_Mu_Hit;
	
	public GameObject m_Bullet_Shi_Hit;
	
	public GameObject m_Bullet_Blood_Hit;
	
	public GameObject m_BoxHit;
	
	public GameObject m_Bullet_End;
	
	public GameObject m_KillShow;

	public	Camera m_nguiCamera;
	
	public	GameObject	m_BoxShow;
	/// <summary>
	/// Counts oil drums and breakable boxes destroyed by BulletRun.
	/// </summary>
	public	int			m_BoxShowNum = 0;
	
	/// <summary>
	/// Filled lazily by getInstance and reset by clean, so the next access searches the scene
	/// again.
	/// </summary>
	private static Gun _instance = null;
	
	/// <summary>
	/// Set by clean so Update returns before touching the references clean has just nulled.
	/// </summary>
	private bool _isCleanAll = false;
	
	private bool _isAim;
	
	public bool _isPlayerShootEffect = false;
	
	/// <summary>
	/// Enemy under the crosshair while scoped. Only this enemy keeps m_isSignOn true; every path
	/// that replaces or drops it turns the flag off first.
	/// </summary>
	private Enemy tmpShootNameEnemy;
	
	/// <summary>
	/// Name shown for any targeted enemy on snipe maps; Start loads it from the current mission.
	/// </summary>
	private string m_BossShootName;
	
	
	//auto open aim
	
	private List<EnemyHealth> EnemyHealthList = new List<EnemyHealth>();
	/// <summary>
	/// m_count values of the enemies already handled in the current hit pass, so an enemy whose
	/// head and arm are both hit takes damage only once. isFinalShoot and BulletRun clear it when
	/// they finish.
	/// </summary>
	private List<int> EnemyNumList = new List<int>();
	
	/// <summary>
	/// Real-time deadlines set by isAutoOpenAim and checked by AutoOpenAim and AutoCloseAim.
	/// </summary>
	private float m_AutoOpenTime;
	
	private float m_AutoCloseTime;
	
	/// <summary>
	/// Whether the last auto-aim probe found a living enemy.
	/// </summary>
	private bool _isAutoOpenShow;
	
	private Vector3 ShellEjectDirection = new Vector3( 1, 1, 1 );
	
	/// <summary>
	/// Set when a type 3 gun starts firing. After that, shootOver_CallBack delays the stop by 0.5
	/// seconds unless the bullet camera is starting.
	/// </summary>
	private bool m_isGun_3_ShootingStart;
	
	/// <summary>
	/// Counts type 3 shots in slow motion so that only every third one ejects a shell.
	/// </summary>
	private int _nBulletEndNum = 0;
	
	/// <summary>
	/// Compared with getAimDistance, which is already scaled by 10, so it is in the same displayed
	/// units.
	/// </summary>
	private int _Type3OutDistance = 800;
	
	/// <summary>
	/// Reset at the start of each BulletShoot. While true, every enemy hit takes a flat 10 damage
	/// in place of the per-part ratios.
	/// </summary>
	private bool _isType3Out = false;
	
	/// <summary>
	/// Recoil counters: 2 upward frames and 14 downward frames per cycle, restored to these values
	/// when the cycle ends. Types 1 and 2 share them, but shootUpdate runs at most one cycle per
	/// frame.
	/// </summary>
	private Vector3 tmpCameraRot;
	private int tmpnUpTime = 2;
	private int tmpnDownTime = 14;
	private bool tmpShootMove = true;
	
	/// <summary>
	/// Time at which a delayed shell and shoot animation play for slow type 2 guns; -1 means
	/// nothing is pending.
	/// </summary>
	private float tmpType2ShootTime = -1;
	
	/// <summary>
	/// Deadline for stopping type 3 fire after release; -1 means no stop is pending.
	/// </summary>
	private float _Gun_3_Shooting_Update = -1;
	
	/// <summary>
	/// State of the timed scope-close sequence in shootUpdate, started through shootAimShoot.
	/// </summary>
	private bool tmpIsAimShoot = false;
	private int tmpAimShootNum = 0;
	
	//Accuracy
	private bool _isAccuracyUpdate = false;
	
	/// <summary>
	/// Selects which of five drift patterns AccuracyUpdate applies next, cycling 0 to 4.
	/// </summary>
	private int tmpIsAccuracy = 0;
	
	/// <summary>
	/// Rot_1 is eased toward the target Rot_3, and Rot_2 is the anchor recorded when a new target
	/// is chosen.
	/// </summary>
	private Vector3 tmpAccuracyRot_1;
	
	private Vector3 tmpAccuracyRot_2;
	
	private Vector3 tmpAccuracyRot_3;
	
	/// <summary>
	/// LastRot is the blended point for this frame, and LastRot2 is the anchor it is subtracted
	/// from.
	/// </summary>
	private Vector3 tmpAccuracyLastRot;
	
	private Vector3 tmpAccuracyLastRot2;
	
	/// <summary>
	/// Starts at 200 so the first AccuracyUpdate call chooses a drift target at once.
	/// </summary>
	private float tmpAccuracyTime = 200f;
	
	
	//guns
	private List<Transform> Guns = new List<Transform>();
	
	/// <summary>
	/// Lazily finds the scene's Gun with FindObjectOfType and caches it until clean resets the
	/// cache.
	/// </summary>
	public static Gun getInstance
	{
		get
		{
			if ( _instance == null )
			{
				_instance = ( Gun )FindObjectOfType( typeof( Gun ) );
			}
			
			return _instance;
		}
	}
	
	/// <summary>
	/// Drops every scene reference and the cached instance, and sets _isCleanAll so Update stops at
	/// once. After this, any method other than Update would hit null references.
	/// </summary>
	public void clean()
	{
		_isCleanAll = true;
		
		m_MainCameraObj = null;
		m_mainCamera = null;
		m_GunCamera = null;
		m_selfTransform = null;
		m_BulletParent = null;
		m_main_gun = null;
		m_secondary_gun = null;
		Guns.Clear();
		m_GunsTransform = null;
		m_main_Info = null;
		m_Bullet = null;
		m_Bullet_wei = null;
		m_BulletCamera = null;
		m_Bullet_Hit = null;
		m_Bullet_Tu_Hit = null;
		m_Bullet_Di_Hit = null;
		m_Bullet_Jin_Hit = null;
		m_Bullet_Mu_Hit = null;
		m_Bullet_Shi_Hit = null;
		m_Bullet_Blood_Hit = null;
		m_BoxHit = null;
		m_Bullet_End = null;
		m_KillShow = null;
		m_nguiCamera = null;
		EnemyHealthList.Clear();
		EnemyNumList.Clear();
		_instance = null;
	}

	/// <summary>
	/// Applies the active gun's local position and rotation from its GunInfo, plays "cartridge",
	/// moves the main camera to the gun's start point, and pushes the gun info and ammo label to
	/// the UI. It needs m_main_gun to be set already.
	/// </summary>
	private void mainGunInit()
	{
		m_main_Info = m_main_gun.GetComponent<GunInfo>();
		m_main_gun.transform.localPosition = m_main_Info.m_GunInfo_Position;
		m_main_gun.transform.localEulerAngles = m_main_Info.m_GunInfo_EulerAngles;
		m_main_Info.PlayAnima( "cartridge" );
		m_MainCameraObj.transform.position = m_main_Info.m_GunInfo_StartPosition.position;
		UIInputControl.getInstance.setGunInfoType( m_main_Info );
		setCartridgeLabel();
	}
	
	/// <summary>
	/// Takes the direct children of m_GunsTransform in hierarchy order: the first becomes the main
	/// gun (Init(1)) and the second the hidden secondary gun (Init(2)). Later children are stored
	/// in Guns but not used here. At least one child is required, or Guns[0] throws.
	/// </summary>
	private void GunInit()
	{
		foreach( Transform child in m_GunsTransform )
		{
			Guns.Add( child );
		}
		
		m_main_gun = Guns[0].gameObject;
		m_main_gun.GetComponent<GunInfo>().Init( 1 );
		
		if( Guns.Count > 1 )
		{
			m_secondary_gun = Guns[1].gameObject;
			m_secondary_gun.SetActive( false );
			m_secondary_gun.GetComponent<GunInfo>().Init( 2 );
		}
	}
	
	void Start()
	{
		m_selfTransform = transform;
		m_mainCamera = m_MainCameraObj.GetComponent<Camera>();
		
		m_aimDefault = m_mainCamera.fieldOfView;
		
		// The mission list is indexed from the 1-based region and black-ops numbers, hence the
		// subtractions.
		if( JFPlayerData.Instance.getStartGameType() == MapType.SnipMap )
		{
			m_BossShootName = TSingleton<MapManage>.Instance.m_map[JFPlayerData.Instance.MapRegion - 1].m_snipJob[JFPlayerData.Instance.MapBlackOps-1].getSnipName();
		}
		
		// On first run the preference is written as 1, so auto-scope defaults to on.
		if( !PlayerPrefs.HasKey( "autoAim" ) )
		{
			PlayerPrefs.SetInt( "autoAim", 1 );
			bAutoOpenAim = true;
		}
		else
		{
			if( PlayerPrefs.GetInt( "autoAim" ) == 1 )
				bAutoOpenAim = true;
			else
				bAutoOpenAim = false;
		}
		
		GunInit();
		
		mainGunInit();
		
		// Computes the initial ZoomScale and, for type 1 or manual aim, the displayed zoom.
		aimControl_CallBack();
	}
	
	void Update()
	{
		if( _isCleanAll )
			return;
		
		// While the bullet camera plays, all per-frame weapon handling halts, including recoil and
		// pending timers.
		if( UIInputControl.getInstance.isBulletCameraRun )
			return;
		
		if( GameControl.getInstance.GameStatus != GameControl.enGameStatus.pause &&
			GameControl.getInstance.GameStatus != GameControl.enGameStatus.gameover )
		{
			aimUpdate();
			
			shootUpdate();
			
			//Accuracy
			if( UIInputControl.getInstance.m_techShouldMove )
				AccuracyUpdate();
			
			//auto open aim
			AutoOpenAimUpdate();
		}
	}
	
	/// <summary>
	/// The setter routes to openAim and closeAim, which ignore requests that would not change the
	/// state.
	/// </summary>
	public bool isAim
	{
		get
		{
			return _isAim;
		}
		set
		{
			if( value )
				openAim();
			else
				closeAim();
		}
	}
	
	/// <summary>
	/// True only while the active gun's GunInfo reports its "aim" animation state.
	/// </summary>
	public bool isCanAim
	{
		get
		{
			return m_main_Info.isAnimaing( "aim" );
		}
	}
	
	/// <summary>
	/// Recomputes ZoomScale first, so the zoom target reflects the current slider or target
	/// distance. Only type 1 guns hide the gun camera, resume sway and show the slider items; every
	/// type updates the aim button.
	/// </summary>
	private void openAim()
	{
		if( isCanAim && !_isAim )
		{
			_isAim = true;
			
			aimControl_CallBack();
			
			if( mainGunType == enGunInfoType.Gun_Type_1 )
			{
				m_GunCamera.enabled = false;
				
				Player.getInstance.isPauseSnooper = false;
				
				// inputbar
				UIInputControl.getInstance.setAimActive( true );
				
				UIInputControl.getInstance.m_AimSlider.openAim_Item();
				
				//Accuracy
				_isAccuracyUpdate = true;
			}
			
			UIInputControl.getInstance.setAimBtnObj( true );
		}
	}
	
	/// <summary>
	/// Reverses openAim's type 1 changes. The field of view itself returns through aimUpdate over
	/// the following frames.
	/// </summary>
	private void closeAim()
	{
		if( _isAim )
		{
			_isAim = false;
			
			if( mainGunType == enGunInfoType.Gun_Type_1 )
			{
				m_GunCamera.enabled = true;
				
				Player.getInstance.isPauseSnooper = true;
				
				// inputbar
				UIInputControl.getInstance.setAimActive( false );
				
				UIInputControl.getInstance.m_AimSlider.closeAim_Item();
				
				//Accuracy
				_isAccuracyUpdate = false;
			}
			
			UIInputControl.getInstance.setAimBtnObj( false );
		}
	}
	
	/// <summary>
	/// Each frame moves the field of view one fifth of the remaining gap, stopping within 0.01.
	/// Example: default 60, target 10 gives 50, 42, 35.6 and so on, with aimScale 50/60 ≈ 0.83
	/// after the first frame. The speed depends on the frame rate.
	/// </summary>
	private void aimUpdate()
	{
		if( _isAim )
		{
			if( Mathf.Abs( m_mainCamera.fieldOfView - ZoomScale ) > 0.01f )
			{
				m_mainCamera.fieldOfView += ( ZoomScale - m_mainCamera.fieldOfView ) / 5;
				
				aimScale = m_mainCamera.fieldOfView / m_aimDefault;
			}
		}
		else
		{
			if( Mathf.Abs( m_mainCamera.fieldOfView - m_aimDefault ) > 0.01f )
			{
				m_mainCamera.fieldOfView += ( m_aimDefault - m_mainCamera.fieldOfView ) / 5;
				
				aimScale = m_mainCamera.fieldOfView / m_aimDefault;
			}
			else
			{
				// A pending enemy shoot effect is played only once the view is fully back at the
				// default zoom.
				if( _isPlayerShootEffect )
				{
					_isPlayerShootEffect = false;
					
					Player.getInstance.EnemyShootEffect();
				}
			}
		}
	}
	
	/// <summary>
	/// Type 1, or types 2 and 3 with auto-scope off, use the slider. The label shows StartZoom +
	/// slider * (MaxZoom - StartZoom), for example 4 + 0.5 * (12 - 4) = "8.0", and the field of
	/// view is a Lerp between the camera limits. With auto-scope on, the zoom follows the target
	/// distance.
	/// </summary>
	private void aimControl_CallBack()
	{
		if( mainGunType == enGunInfoType.Gun_Type_1 )
		{
			float tmpAimPress = m_main_Info.m_GunInfo_StartZoom + m_AimSliderValue * ( m_main_Info.m_GunInfo_MaxZoom - m_main_Info.m_GunInfo_StartZoom );
			
			UIInputControl.getInstance.setAimPress( tmpAimPress.ToString( "f1" ) );
			
			ZoomScale = Mathf.Lerp( m_main_Info.m_GunInfo_MinZoomCamera, m_main_Info.m_GunInfo_MaxZoomCamera, m_AimSliderValue );
			
		}
		else if( mainGunType == enGunInfoType.Gun_Type_2 || mainGunType == enGunInfoType.Gun_Type_3 )
		{
			if( bAutoOpenAim )
			{
				// Distance / 1000 is the Lerp t from MinZoomCamera toward 6.5. A miss returns -1,
				// which clamps to t = 0. Example: Min 30 at distance 500 gives 30 - 23.5 * 0.5 =
				// 18.25.
				float tmpZoom = Mathf.Lerp( m_main_Info.m_GunInfo_MinZoomCamera, 6.5f, ( getAimDistance() / 1000f ) );
				// Keeps the larger of the distance zoom and MaxZoomCamera. If MaxZoomCamera is 20,
				// the 18.25 above becomes 20.
				ZoomScale = tmpZoom < m_main_Info.m_GunInfo_MaxZoomCamera ? m_main_Info.m_GunInfo_MaxZoomCamera : tmpZoom;
			}
			else
			{
				float tmpAimPress = m_main_Info.m_GunInfo_StartZoom + m_AimSliderValue * ( m_main_Info.m_GunInfo_MaxZoom - m_main_Info.m_GunInfo_StartZoom );
				
				UIInputControl.getInstance.setAimPress( tmpAimPress.ToString( "f1" ) );
				
				ZoomScale = Mathf.Lerp( m_main_Info.m_GunInfo_MinZoomCamera, m_main_Info.m_GunInfo_MaxZoomCamera, m_AimSliderValue );
			}
		}
	}
	
	/// <summary>
	/// Raycasts from the screen centre for the full bullet range and returns the GameFunc distance
	/// times 10, or -1 when nothing on m_maskLayer is hit.
	/// </summary>
	public float getAimDistance()
	{
		Ray tmpRay = m_mainCamera.ScreenPointToRay( new Vector3( Screen.width / 2, Screen.height / 2, 0 ) );
		
		RaycastHit tmpHit;
		
		float tmpAimDistance = 0;
		
		if( Physics.Raycast( tmpRay, out tmpHit, m_bulletSpread * m_BulletLifeTime, m_maskLayer ) )
		{
			tmpAimDistance = GameFunc.getInstance.GameDistance( tmpHit.point, m_selfTransform.position ) * 10;
		}
		else
		{
			tmpAimDistance = -1;
		}
		
		return tmpAimDistance;
	}
	
	public string getAimDistanceStr()
	{
		float tmpAimDistance = getAimDistance();
		
		// "2000+ m" covers both a miss (-1) and a distance of exactly 0. The ".#" format drops the
		// leading zero, so 0.3 prints as ".3 m" and 123.45 as "123.5 m".
		return tmpAimDistance > 0 ? tmpAimDistance.ToString( ".#" ) + " m" : "2000+ m";
	}
	
	/// <summary>
	/// Colour comes from the target's m_signLevel: 0 red, 1 orange, 2 yellow-green, anything else
	/// white. With no target it returns the level 1 orange.
	/// </summary>
	public Color getShootNameColor()
	{
		if( tmpShootNameEnemy != null )
		{
			int tmpLevel = tmpShootNameEnemy.m_signLevel;
			
			Color tmpColor;
			
			switch( tmpLevel )
			{
			case 0:
				tmpColor = new Color( 1f, 0f, 0f );
				break;
				
			case 1:
				tmpColor = new Color( 1f, 130f / 255f, 17f / 255f );
				break;
				
			case 2:
				tmpColor = new Color( 135f / 255f, 1f, 0f );
				break;
				
			default:
				tmpColor = new Color( 255f / 255f, 255f / 255f, 255f / 255f );
				break;
			}
			
			return tmpColor;
		}
		
		return new Color( 1f, 130f / 255f, 17f / 255f );
	}
	
	/// <summary>
	/// Returns the label for what the crosshair is on while scoped and keeps the enemy mark in step
	/// with it. Unscoped, it clears the mark and returns an empty string. Enemy body-part tags give
	/// a type-based name, explosives and the radio give fixed labels and clear the mark, and other
	/// hits or misses clear the mark.
	/// </summary>
	public string getShootNameStr()
	{
		string tmpStr = string.Empty;
		
		if( !isAim )
		{
			if( tmpShootNameEnemy != null )
			{
				tmpShootNameEnemy.m_isSignOn = false;
				
				tmpShootNameEnemy = null;
			}
			return tmpStr;
		}
		
		Ray tmpRay = m_mainCamera.ScreenPointToRay( new Vector3( Screen.width / 2, Screen.height / 2, 0 ) );
		
		RaycastHit tmpHit;
		
		if( Physics.Raycast( tmpRay, out tmpHit, m_bulletSpread * m_BulletLifeTime, m_maskLayer ) )
		{
			GameObject tmpEnemyObj = tmpHit.collider.gameObject;
			
			string tmpGameObjTag = tmpEnemyObj.tag;
			
			// Same body-part tag set as AutoOpenAimUpdate, including both FD tags.
			if( tmpGameObjTag.Equals( "Enemy_head" ) || tmpGameObjTag.Equals( "Enemy_arm" ) || tmpGameObjTag.Equals( "Enemy_leg" ) || tmpGameObjTag.Equals( "Enemy_FD_1" ) || tmpGameObjTag.Equals( "Enemy_FD_2" ) || tmpGameObjTag.Equals( "Enemy_head2" ) )
			{
				Enemy tmpEnemy = tmpEnemyObj.GetComponentInParent<Enemy>();
				
				// A tagged part with no Enemy parent returns an empty string and leaves the
				// previous mark as it was.
				if( tmpEnemy )
				{
					// Turns off the old enemy's mark before switching, so only one enemy is marked
					// at a time.
					if( tmpShootNameEnemy != null && tmpShootNameEnemy != tmpEnemy )
						tmpShootNameEnemy.m_isSignOn = false;
					
					tmpShootNameEnemy = tmpEnemy;
					
					// On snipe maps with a loaded name, every enemy shows that name regardless of
					// its type.
					if( JFPlayerData.Instance.getStartGameType() == MapType.SnipMap && m_BossShootName != null )
					{
						tmpStr = m_BossShootName;
					}
					else
					{
						switch( tmpShootNameEnemy.m_enemyType )
						{
						case EnemyTypeEnum.NormalEnemy:
							
							tmpStr = "士兵";
							
							break;
						
						case EnemyTypeEnum.TechnologyEnemy:
							
							tmpStr = "工程兵";
							
							break;
						
						case EnemyTypeEnum.MedicEnemy:
							
							tmpStr = "医疗兵";
							
							break;
						
						case EnemyTypeEnum.SnipeEnemy:
							
							// Snipers get distinct names for levels 2, 3 and 4; any other level
							// gets the plain sniper name.
							if( tmpEnemy.m_enemyLevel == 2 )
								tmpStr = "高级狙击手";
							else if( tmpEnemy.m_enemyLevel == 3 )
								tmpStr = "精英狙击手";
							else if( tmpEnemy.m_enemyLevel == 4 )
								tmpStr = "重甲狙击手";
							else
								tmpStr = "狙击手";
							
							break;
						
						case EnemyTypeEnum.ZombieEnemy:
							
							tmpStr = "僵尸兵";
							
							break;
						
						case EnemyTypeEnum.JunGuan:
							
							if( tmpEnemy.m_isBossLevel_Liu )
								tmpStr = "治安官";
							else
								tmpStr = "军官";
		
							break;
						
						case EnemyTypeEnum.BombEnemy:
							
							tmpStr = "自杀炸弹兵";
							
							break;
							
						case EnemyTypeEnum.BombWithEnemy:
							
							tmpStr = "手雷爆炸兵";
							
							break;
						
						case EnemyTypeEnum.HeavyEnemy:
							
							tmpStr = "重机枪兵";
							
							break;
						
						case EnemyTypeEnum.RideBikeEnemy:
							
							tmpStr = "自行车兵";
							
							break;
						
						case EnemyTypeEnum.RideMotoEnemy:
							
							tmpStr = "摩托车兵";

							break;
						
						case EnemyTypeEnum.Person:
							
							// Person enemies show the soldier label only when m_signLevel is 1.
							if( tmpEnemy.m_signLevel == 1 )
								tmpStr = "士兵";
							else
								tmpStr = "群众";
							
							break;
						
						case EnemyTypeEnum.DogrobberEnemy:
							
							tmpStr = "通讯兵";
							
							break;
						
						// EnemyTypeEnum.None returns an empty label but still marks the enemy
						// below.
						case EnemyTypeEnum.None:
							
							tmpStr = string.Empty;
							
							break;
						
						default:
							
							tmpStr = "士兵";
							
							break;
						}
					}
					
					tmpShootNameEnemy.m_isSignOn = true;
				}
			}
			else if( tmpGameObjTag.CompareTo( "bomb_youtong" ) == 0 )
			{
				tmpStr = "油桶";
				
				//no tip
				if( tmpShootNameEnemy != null )
				{
					tmpShootNameEnemy.m_isSignOn = false;
				
					tmpShootNameEnemy = null;
				}
					
			}
			else if( tmpGameObjTag.CompareTo( "bomb_shoulei" ) == 0 )
			{
				tmpStr = "手雷";
				
				//no tip
				if( tmpShootNameEnemy != null )
				{
					tmpShootNameEnemy.m_isSignOn = false;
				
					tmpShootNameEnemy = null;
				}
					
			}
			else if( tmpGameObjTag.CompareTo( "bomb_youxiang" ) == 0 )
			{
				tmpStr = "油箱";
				
				//no tip
				if( tmpShootNameEnemy != null )
				{
					tmpShootNameEnemy.m_isSignOn = false;
				
					tmpShootNameEnemy = null;
				}
			}
			else if( tmpGameObjTag.CompareTo( "techbox" ) == 0 )
			{
				tmpStr = "电台";
				
				//no tip
				if( tmpShootNameEnemy != null )
				{
					tmpShootNameEnemy.m_isSignOn = false;
				
					tmpShootNameEnemy = null;
				}
			}
			else
			{
				if( tmpShootNameEnemy != null )
				{
					tmpShootNameEnemy.m_isSignOn = false;
				
					tmpShootNameEnemy = null;
				}
			}
		}
		else
		{
			if( tmpShootNameEnemy != null )
			{
				tmpShootNameEnemy.m_isSignOn = false;
				
				tmpShootNameEnemy = null;
			}
		}
		
		return tmpStr;
	}
	
	/// <summary>
	/// Returns -1 when nothing is targeted, which callers can tell apart from any real percentage.
	/// </summary>
	public float getShootNamePercent
	{
		get
		{
			if( tmpShootNameEnemy != null )
			{
				return tmpShootNameEnemy.m_signPercent;
			}
			
			return -1f;
		}
	}
	
	public bool getHeartBeat()
	{
		if( tmpShootNameEnemy != null &&
		   tmpShootNameEnemy.HeartBeat )
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Acts only when the probe result changes. Entering starts a 0.2-second real-time delay before
	/// opening and leaving starts a 0.4-second delay before closing. Example: a hit at t = 10.0
	/// opens after 10.2; a miss at 11.0 would close after 11.4, but a hit again at 11.3 flips the
	/// state back and the close never fires.
	/// </summary>
	public bool isAutoOpenAim
	{
		set
		{
			if( value != _isAutoOpenShow )
			{
				if( value )
				{
					m_AutoOpenTime = Time.realtimeSinceStartup + 0.2f;
				}
				else
				{
					m_AutoCloseTime = Time.realtimeSinceStartup + 0.4f;
				}
				
				_isAutoOpenShow = value;
			}
		}
	}
	
	/// <summary>
	/// True once the open delay has passed while an enemy is still in view.
	/// </summary>
	public bool AutoOpenAim
	{
		get
		{
			if( _isAutoOpenShow )
			{
				return Time.realtimeSinceStartup > m_AutoOpenTime;
			}
			return false;
		}
	}
	
	public bool AutoCloseAim
	{
		get
		{
			if( !_isAutoOpenShow )
			{
				return Time.realtimeSinceStartup > m_AutoCloseTime;
			}
			return false;
		}
	}
	
	/// <summary>
	/// Reports the auto-scope preference only for type 2 and 3 guns; type 1 always gets false.
	/// </summary>
	public bool AUTOOPENAIM
	{
		get
		{
			if( m_main_Info.m_GunInfo_Type != enGunInfoType.Gun_Type_1 )
			{
				return bAutoOpenAim;
			}
			
			return false;
		}
	}
	
	/// <summary>
	/// Skipped for type 1, with auto-scope off, or during the "isMagazines" state. A sphere of
	/// radius 1 is cast from the screen centre, and any body part of an enemy with Blood above 0
	/// counts as a target.
	/// </summary>
	private void AutoOpenAimUpdate()
	{
		if( m_main_Info.m_GunInfo_Type == enGunInfoType.Gun_Type_1 ||
			!bAutoOpenAim ||
			m_main_Info.isAnimaing( "isMagazines" ) )
		{
			return;
		}
		
		Ray tmpRay = m_mainCamera.ScreenPointToRay( new Vector3( Screen.width / 2, Screen.height / 2, 0 ) );
		
		RaycastHit[] tmpHits = Physics.SphereCastAll( tmpRay, 1, m_bulletSpread * m_BulletLifeTime, m_maskLayer );
		
		bool isAimToEnemy = false;
		
		foreach( RaycastHit tmpHit in tmpHits )
		{
			Transform tmpEnemyTran = tmpHit.collider.gameObject.transform;
			
			string tmpGameObjTag = tmpEnemyTran.tag;
			
			if( tmpGameObjTag.Equals( "Enemy_head" ) || tmpGameObjTag.Equals( "Enemy_arm" ) || tmpGameObjTag.Equals( "Enemy_leg" ) || tmpGameObjTag.Equals( "Enemy_FD_1" ) || tmpGameObjTag.Equals( "Enemy_FD_2" ) || tmpGameObjTag.Equals( "Enemy_head2" ) )
			{
				EnemyHealth tmpEnemyHealth = tmpEnemyTran.GetComponentInParent<EnemyHealth>();
				
				if( tmpEnemyHealth != null && tmpEnemyHealth.Blood > 0 )
				{
					isAimToEnemy = true;
					break;
				}
			}
		}
		
		isAutoOpenAim = isAimToEnemy;
		
		// openAim and closeAim ignore the call when the state would not change, so calling them
		// every frame is harmless.
		if( AutoOpenAim )
		{
			openAim();
		}
		else if( AutoCloseAim )
		{
			closeAim();
		}
	}
	
	//回调函数
	public bool change_CallBack()
	{
		// Acts only in the GunInfo "change" state and needs a secondary gun. It closes the scope,
		// swaps the guns and their active states, and re-runs mainGunInit for the new gun.
		if( m_main_Info.isAnimaing( "change" ) )
		{
			TSingleton<CollectData>.Instance.m_collect.changeClip();
			
			isAim = false;
			
			// At this point m_main_Info is still the outgoing gun. Its speed is saved and reset to
			// 1, and the saved speed goes to the incoming gun after the swap, so a slow-motion
			// speed follows the player to the new weapon.
			float tmpChangeTime = Slow_AnimatorSpeed;
			
			Slow_AnimatorSpeed = 1f;
			
			GameObject tmpTransGunObj = m_main_gun;
			m_main_gun = m_secondary_gun;
			m_secondary_gun = tmpTransGunObj;

			m_secondary_gun.SetActive( false );
			m_main_gun.SetActive( true );
			m_main_Info = m_main_gun.GetComponent<GunInfo>();
			
			Slow_AnimatorSpeed = tmpChangeTime;
			
			mainGunInit();
			
			return true;
		}
		
		return false;
	}
	
	//回调函数
	public bool shoot_CallBack()
	{
		// Fires only in the "iscanShoot" state and returns whether it did. Each type sets its own
		// recoil flag. Type 2 guns with ShootTime above 1 also schedule the shell and shoot
		// animation 0.1 seconds later through shootUpdate.
		if( m_main_Info.isAnimaing( "iscanShoot" ) )
		{
			if( mainGunType == enGunInfoType.Gun_Type_1 )
			{
				m_isGun_1_Shooting = true;
			}
			else if( mainGunType == enGunInfoType.Gun_Type_2 )
			{	
				m_isGun_2_Shooting = true;
				
				if( m_main_Info.m_GunInfo_ShootTime > 1f )
				{	
					tmpType2ShootTime = Time.time + 0.1f;
				}
			}
			else if( mainGunType == enGunInfoType.Gun_Type_3 )
			{
				m_isGun_3_ShootingStart = true;
				
				m_isGun_3_Shooting = true;
			}
			
			BulletShoot();
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// With piercing active, the FD tags are not treated as enemy parts. The damage passes then
	/// skip those colliders and go on to whatever is behind them.
	/// </summary>
	private bool isCompareToEnemy( string tag )
	{
		if( Player.getInstance.isPiercing )
		{
			if( tag.Equals( "Enemy_head" ) || tag.Equals( "Enemy_arm" ) || tag.Equals( "Enemy_leg" ) || tag.Equals( "Enemy_head2" ) )
			{
				return true;
			}
		}
		else
		{
			if( tag.Equals( "Enemy_head" ) || tag.Equals( "Enemy_arm" ) || tag.Equals( "Enemy_leg" ) || tag.Equals( "Enemy_FD_1" ) || tag.Equals( "Enemy_FD_2" ) || tag.Equals( "Enemy_head2" ) )
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns true when nEnemyCount was already handled in this pass, and records it otherwise.
	/// Example: head then arm of enemy 7 gives false for the head (7 is recorded) and true for the
	/// arm. For type 2 and 3 guns, FD_2 colliders return bFD2 without being recorded.
	/// </summary>
	private bool findEmenyNumList( int nEnemyCount, string tag, bool bFD2 = false )
	{
		bool tmpIsFind = false;
		
		if( mainGunType == enGunInfoType.Gun_Type_2 || mainGunType == enGunInfoType.Gun_Type_3 )
		{
			if( tag.Equals( "Enemy_FD_2" ) )
			{
				return bFD2;
			}
		}
		
		foreach( int tmpEnemyNum in EnemyNumList )
		{
			if( tmpEnemyNum == nEnemyCount )
			{
				tmpIsFind = true;
				
				break;
			}
		}
		
		if( !tmpIsFind )
		{
			EnemyNumList.Add( nEnemyCount );
		}
		
		return tmpIsFind;
	}	
	
	/// <summary>
	/// Runs the same tag and damage table as BulletRun through TestCastBlood, then returns
	/// GameDataControl's m_isFinalGun after TestKill, but only when an enemy the camera can target
	/// was hit. It also removes repeat hits on an enemy from the array through the ref parameter.
	/// </summary>
	private bool isFinalShoot( ref RaycastHit[] hits )
	{
		bool tmpHasCameraEnemy = false;
		
		if( hits != null && hits.Length > 0 )
		{
			// Removal happens on a copy so the array being enumerated is not changed.
			List<RaycastHit> hitsList = new List<RaycastHit>( hits );
			
			foreach( RaycastHit hit in hits )
			{
				//敌人类型碰撞的时候
				Transform tmpEnemyTran = hit.collider.gameObject.transform;
				
				string tmpGameObjTag = tmpEnemyTran.tag;
				
				if( isCompareToEnemy( tmpGameObjTag ) )
				{
					int objNum = tmpEnemyTran.GetComponentInParent<Enemy>().m_count;
					
					if( !findEmenyNumList( objNum, tmpGameObjTag ) )
					{
						// An FD_1 hit takes 15% damage and ends the pass. An FD_2 hit takes a flat
						// 0.1, and only type 1 guns stop there.
						if( tmpGameObjTag.Equals("Enemy_FD_1") )
						{
							tmpEnemyTran.GetComponentInParent<EnemyHealth>().TestCastBlood( m_main_Info.m_GunInfo_Damage * 0.15f );
							break;
						}else if( tmpGameObjTag.Equals("Enemy_FD_2") ){
							
							tmpEnemyTran.GetComponentInParent<EnemyHealth>().TestCastBlood( 0.1f );
							
							if(m_main_Info.m_GunInfo_Type == enGunInfoType.Gun_Type_1){
								break;
							}
							
						}else if( _isType3Out ){
							
							tmpEnemyTran.GetComponentInParent<EnemyHealth>().TestCastBlood( 10 );
							
						}else if( tmpGameObjTag.Equals( "Enemy_head" ) ){
							
							// With damage 100: head 100 (with the extra argument 2), head2 100,
							// arm and leg 50 each, FD_1 15.
							tmpEnemyTran.GetComponentInParent<EnemyHealth>().TestCastBlood( m_main_Info.m_GunInfo_Damage, 2 );
							
						}else if( tmpGameObjTag.Equals( "Enemy_head2" ) ){
							
							tmpEnemyTran.GetComponentInParent<EnemyHealth>().TestCastBlood( m_main_Info.m_GunInfo_Damage );
							
						}else if( tmpGameObjTag.Equals( "Enemy_arm" ) ){
							
							tmpEnemyTran.GetComponentInParent<EnemyHealth>().TestCastBlood( m_main_Info.m_GunInfo_Damage * 0.5f );
							
						}else if( tmpGameObjTag.Equals( "Enemy_leg" ) ){
							
							tmpEnemyTran.GetComponentInParent<EnemyHealth>().TestCastBlood( m_main_Info.m_GunInfo_Damage * 0.5f );
						}
					}
					else
					{
						//超出子弹射出的个数的话，不做处理
						hitsList.Remove( hit );
					}
				}
				else if( tmpGameObjTag.Equals( "bomb_youtong" ) ||
						tmpGameObjTag.Equals( "bomb_shoulei" ) ||
						tmpGameObjTag.Equals( "bomb_youxiang" ) )
				{
					// Hitting an explosive ends the pass.
					EnemyBomb epcGameObject = tmpEnemyTran.GetComponentInParent<EnemyBomb>();
					
					epcGameObject.testBomb();
					break;
				}
			}
			// Cleared so BulletCameraRun and BulletRun start their own passes with no recorded
			// enemies.
			EnemyNumList.Clear();
			hits = hitsList.ToArray();
			
			// The bullet camera needs an enemy hit it can target; FD_2 is not a camera target for
			// type 2 and 3 guns.
			foreach( RaycastHit hit in hits )
			{
				string tmpTag = hit.collider.gameObject.tag;
				
				if( isCompareToEnemy( tmpTag ) &&
					!( ( mainGunType == enGunInfoType.Gun_Type_2 || mainGunType == enGunInfoType.Gun_Type_3 ) && tmpTag.Equals( "Enemy_FD_2" ) ) )
				{
					tmpHasCameraEnemy = true;
					break;
				}
			}
		}
		
		//Test if kill success
		GameDataControl.getInstance.TestKill();
		
		// The bullet camera runs only if this is the finishing shot and at least one enemy hit can
		// be targeted by the camera.
		return ( GameDataControl.getInstance.m_isFinalGun && tmpHasCameraEnemy );
	}
	
	/// <summary>
	/// Starts the kill camera unless it is already running. It stops type 3 fire at once, pauses
	/// sway, blocks touch input and plays "shootcamera". It then collects each enemy hit once,
	/// notes the first stone, earth, ground or metal surface, spawns one to three bullets by gun
	/// type, and passes everything to m_BulletCamera.
	/// </summary>
	private void BulletCameraRun( Ray ray, RaycastHit[] hits )
	{
		if( UIInputControl.getInstance.isBulletCameraRun )
			return;
		
		GameDataControl.getInstance.m_isShoot = true;
		
		shootOver_CallBack( true );
		
		Player.getInstance.isPauseSnooper = true;
		
		UIInputControl.getInstance.StopTouch();
		
		m_main_Info.PlayAnima( "shootcamera" );
		
		RaycastHit tmpRayHit = new RaycastHit();
		
		List<RaycastHit> tmpRayHitList = new List<RaycastHit>();
		
		bool isFindEnemy = false;
		bool isFindTarget = false;
		foreach( RaycastHit hit in hits )
		{
			GameObject tmpColObj = hit.collider.gameObject;
			
			if( tmpColObj != null )
			{
				if( isCompareToEnemy( tmpColObj.tag ) )
				{
					// Passing true keeps FD_2 colliders of type 2 and 3 guns out of the camera
					// targets.
					if( !findEmenyNumList( tmpColObj.GetComponentInParent<Enemy>().m_count, tmpColObj.tag, true ) )
					{
						isFindEnemy = true;
						
						tmpRayHitList.Add( hit );
					}
				}else if( tmpColObj.tag.Equals( "SceneShi" ) ||
						tmpColObj.tag.Equals( "SceneTu" ) ||
						tmpColObj.tag.Equals( "SceneDi" ) ||
						tmpColObj.tag.Equals( "SceneJin" ) ){
					
					if( !isFindTarget )
					{
						isFindTarget = true;
						
						tmpRayHit = hit;
					}
					
					// Once an enemy has been found, the first solid surface after it ends the
					// search.
					if( isFindEnemy )
						break;
				}
			}
		}
		
		// The list has an entry on this path because isFinalShoot returns true only when the hits
		// include an enemy collider the camera can target.
		m_main_gun.transform.LookAt( tmpRayHitList[0].point );
		
		GameObject[] tmpObj = new GameObject[3];
		
		//今只hit 一个;
		GameObject tmpObj_1 = ( GameObject )Instantiate( m_Bullet, m_main_Info.m_GunInfo_StartPosition.position, m_MainCameraObj.transform.rotation );
		
		tmpObj[0] = tmpObj_1;
		
		tmpObj[1] = null;
		tmpObj[2] = null;
		
		int tmpGunType = 0;
		
		if( mainGunType == enGunInfoType.Gun_Type_1 )
		{
			tmpGunType = 1;
		}
		else if( mainGunType == enGunInfoType.Gun_Type_2 )
		{
			tmpGunType = 2;
			
			GameObject tmpObj_2 = ( GameObject )Instantiate( m_Bullet, ray.origin, m_MainCameraObj.transform.rotation );
			// The second bullet sits 0.25 forward and 0.15 right of the first, and its light
			// renderer is removed.
			tmpObj_2.transform.position = tmpObj[0].transform.position + tmpObj[0].transform.forward * 0.25f + tmpObj[0].transform.right * 0.15f;
			
			tmpObj[1] = tmpObj_2;
			
			Bullet tmpBullet_2 = tmpObj_2.GetComponent<Bullet>();
			tmpBullet_2.delLightRenderer();
		}
		else if( mainGunType == enGunInfoType.Gun_Type_3 )
		{
			tmpGunType = 3;
			
			for( int i = 0; i < 2; i++ )
			{
				GameObject tmpObj_3 = ( GameObject )Instantiate( m_Bullet, ray.origin, m_MainCameraObj.transform.rotation );
				
				if( i == 0 )
				{
					// The two extra type 3 bullets use slightly different forward, right and
					// downward offsets so they do not overlap the first.
					tmpObj_3.transform.position = tmpObj[0].transform.position + tmpObj[0].transform.forward * 0.25f + tmpObj[0].transform.right * 0.15f - tmpObj[0].transform.up * 0.03f;
				}
				else
				{
					tmpObj_3.transform.position = tmpObj[0].transform.position + tmpObj[0].transform.forward * 0.3f + tmpObj[0].transform.right * 0.1f - tmpObj[0].transform.up * 0.05f;
				}
				
				tmpObj[i + 1] = tmpObj_3;
				
				Bullet tmpBullet_3 = tmpObj_3.GetComponent<Bullet>();
				
				tmpBullet_3.delLightRenderer();
			}
		}
		
		// Every registered enemy that has an EnemySet is told the bullet camera has started.
		foreach( Enemy tmpEnemy in EnemyController.getInstance.Enemies.Values )
		{	
			EnemySet tmpEnemySet = ( EnemySet )tmpEnemy.transform.GetComponent( typeof( EnemySet ) );
			
			if( tmpEnemySet )
			{
				tmpEnemySet.BulletCameraRun();
			}
		}
		
		m_BulletCamera.shoot( tmpObj, ray, tmpRayHitList, tmpGunType, tmpRayHit );
	}
	
	//callback - after shootCamera
	private	void	BulletRun( RaycastHit[] hits )
	{
		// End event codes from the last enemy processed: -1 none or FD part, 0 arm wound, 1 leg
		// wound, 2 head2 or long-range wound, 3 headshot wound, 4 kill, 5 headshot kill. A count
		// of two kills replaces it with 6 and more than two with 7. The result goes to
		// KillTypeShow.
		int nEndEvent = -1;
		
		if( hits != null && hits.Length > 0 )
		{
			foreach( RaycastHit hit in hits )
			{
				//敌人类型碰撞的时候
				Transform tmpEnemyTran = hit.collider.gameObject.transform;
				
				string tmpGameObjTag = tmpEnemyTran.tag;

				if( isCompareToEnemy( tmpGameObjTag ) )
				{	
					int objNum = tmpEnemyTran.GetComponentInParent<Enemy>().m_count;
					
					if( !findEmenyNumList( objNum, tmpGameObjTag ) )
					{
						EnemyHealth tmpEnemyHealth = tmpEnemyTran.GetComponentInParent<EnemyHealth>();
				
						// An enemy already at zero Blood gets no damage and no effects, and is not
						// counted again.
						if( tmpEnemyHealth.Blood > 0f )
						{
							// Kept so kills can be counted after all hits are processed.
							EnemyHealthList.Add( tmpEnemyHealth );
							
							if( tmpGameObjTag.Equals( "Enemy_FD_1" ) )
							{
								tmpEnemyHealth.CastBlood( m_main_Info.m_GunInfo_Damage * 0.15f, EnumDeath.CastBlood, getAimDistance(), Player.getInstance.isSnooper, Player.getInstance.isPiercing );
								
								if( tmpEnemyHealth.Blood <= 0f )
								{// Kill Enemy
									nEndEvent = 4;
								}
								else
								{
									nEndEvent = -1;
								}
							}
							else if( tmpGameObjTag.Equals( "Enemy_FD_2" ) )
							{
								tmpEnemyHealth.CastBlood( 0.1f, EnumDeath.CastBlood, getAimDistance(), Player.getInstance.isSnooper, Player.getInstance.isPiercing );
								
								GameObject tmpObj = ( GameObject )Instantiate( m_Bullet_Jin_Hit, hit.point, tmpEnemyTran.rotation ) as GameObject;
								tmpObj.transform.forward = hit.normal;
								// Effects are parented to the hit part so they move with the
								// enemy.
								tmpObj.transform.parent = tmpEnemyTran;
								
								if( tmpEnemyHealth.Blood <= 0f )
								{// Kill Enemy
									nEndEvent = 4;
								}
								else
								{
									nEndEvent = -1;
								}
							}
							else if( _isType3Out )
							{
								tmpEnemyHealth.CastBlood( 10, EnumDeath.CastBlood, getAimDistance(), Player.getInstance.isSnooper, Player.getInstance.isPiercing );
	
								GameObject tmpObj = ( GameObject )Instantiate( m_Bullet_Blood_Hit, hit.point, tmpEnemyTran.rotation ) as GameObject;
								tmpObj.transform.forward = hit.normal;
								tmpObj.transform.parent = tmpEnemyTran;
								
								tmpObj = ( GameObject )Instantiate( m_Bullet_Hit, hit.point, tmpEnemyTran.rotation ) as GameObject;
								tmpObj.transform.forward = hit.normal;
								tmpObj.transform.parent = tmpEnemyTran;
								
								if( tmpEnemyHealth.Blood <= 0f )
								{// Kill Enemy
									nEndEvent = 4;
								}
								else
								{
									nEndEvent = 2;
								}
							}
							else if( tmpGameObjTag.Equals( "Enemy_head" ) )
							{
								tmpEnemyHealth.CastBlood( m_main_Info.m_GunInfo_Damage, EnumDeath.KillHeadDeath, getAimDistance(), Player.getInstance.isSnooper, Player.getInstance.isPiercing );
								
								GameObject tmpObj = ( GameObject )Instantiate( m_Bullet_Blood_Hit, hit.point, tmpEnemyTran.rotation ) as GameObject;
								tmpObj.transform.forward = hit.normal;
								tmpObj.transform.parent = tmpEnemyTran;
								
								tmpObj = ( GameObject )Instantiate( m_Bullet_Hit, hit.point, tmpEnemyTran.rotation ) as GameObject;
								tmpObj.transform.forward = hit.normal;
								tmpObj.transform.parent = tmpEnemyTran;
	
								
								if( tmpEnemyHealth.Blood <= 0f )
								{
									// Kill Enemy
									nEndEvent = 5;
								}
								else
								{
									// A headshot that does not kill may show the one-time
									// weak-weapon message.
									MessageFireNotEnough();
									// HeadShot
									nEndEvent = 3;
								}
							}
							else if( tmpGameObjTag.Equals( "Enemy_head2" ) )
							{
								tmpEnemyHealth.CastBlood( m_main_Info.m_GunInfo_Damage, EnumDeath.CastBlood, getAimDistance(), Player.getInstance.isSnooper, Player.getInstance.isPiercing );
								
								GameObject tmpObj = ( GameObject )Instantiate( m_Bullet_Blood_Hit, hit.point, tmpEnemyTran.rotation ) as GameObject;
								tmpObj.transform.forward = hit.normal;
								tmpObj.transform.parent = tmpEnemyTran;
								
								tmpObj = ( GameObject )Instantiate( m_Bullet_Hit, hit.point, tmpEnemyTran.rotation ) as GameObject;
								tmpObj.transform.forward = hit.normal;
								tmpObj.transform.parent = tmpEnemyTran;
								
								if( tmpEnemyHealth.Blood <= 0f )
								{// Kill Enemy
									nEndEvent = 4;
								}
								else
								{
									MessageFireNotEnough();
									
									nEndEvent = 2;
								}
							}
							else if( tmpGameObjTag.Equals( "Enemy_arm" ) )
							{
								// HurtArm
								tmpEnemyHealth.CastBlood( m_main_Info.m_GunInfo_Damage * 0.5f, EnumDeath.CastBlood, getAimDistance(), Player.getInstance.isSnooper, Player.getInstance.isPiercing );
								
								// The blood effect for arms and legs is placed 0.5 units below the
								// hit point.
								GameObject tmpObj = ( GameObject )Instantiate( m_Bullet_Blood_Hit, hit.point - new Vector3( 0, 0.5f, 0 ), tmpEnemyTran.rotation ) as GameObject;
								tmpObj.transform.forward = hit.normal;
								tmpObj.transform.parent = tmpEnemyTran;
								
								tmpObj = ( GameObject )Instantiate( m_Bullet_Hit, hit.point, tmpEnemyTran.rotation ) as GameObject;
								tmpObj.transform.forward = hit.normal;
								tmpObj.transform.parent = tmpEnemyTran;
								
								if( tmpEnemyHealth.Blood <= 0f )
								{// Kill Enemy
									nEndEvent = 4;
								}
								else
								{
									// HurtArm
									nEndEvent = 0;
								}
							}
							else if( tmpGameObjTag.Equals( "Enemy_leg" ) )
							{
								// HurtLeg
								tmpEnemyHealth.CastBlood( m_main_Info.m_GunInfo_Damage * 0.5f, EnumDeath.CastBlood, getAimDistance(), Player.getInstance.isSnooper, Player.getInstance.isPiercing );
								
								GameObject tmpObj = ( GameObject )Instantiate( m_Bullet_Blood_Hit, hit.point - new Vector3( 0, 0.5f, 0 ), tmpEnemyTran.rotation ) as GameObject;
								tmpObj.transform.forward = hit.normal;
								tmpObj.transform.parent = tmpEnemyTran;
								
								tmpObj = ( GameObject )Instantiate( m_Bullet_Hit, hit.point, tmpEnemyTran.rotation ) as GameObject;
								tmpObj.transform.forward = hit.normal;
								tmpObj.transform.parent = tmpEnemyTran;
								
								if( tmpEnemyHealth.Blood <= 0f )
								{// Kill Enemy
									nEndEvent = 4;
								}
								else
								{
									// HurtLeg
									nEndEvent = 1;
								}
							}
						}
					}
				}
				else if( tmpGameObjTag.Equals( "bomb_youtong" ) ||
						tmpGameObjTag.Equals( "bomb_shoulei" ) ||
						tmpGameObjTag.Equals( "bomb_youxiang" ) )
				{
					EnemyBomb epcGameObject = tmpEnemyTran.GetComponentInParent<EnemyBomb>();
					
					// The bomb explodes, its kill distance and death type are recorded, and the
					// pass stops there.
					epcGameObject.Explode( null, true );
					
					epcGameObject.m_fireDistance = getAimDistance();
					epcGameObject.m_deathType = EnumDeath.BombDeath;
					
					TSingleton<CollectData>.Instance.m_collect.setBomb( getAimDistance() );
					
					if( tmpEnemyTran.tag.CompareTo( "bomb_youtong" ) == 0 )
					{
						// In slow motion the popup delay shrinks from 0.3 to 0.03 seconds.
						if( !Player.getInstance.isSlow )
						{
							StartCoroutine( ShowMoneyObject( 0.3f ) );
						}
						else
						{
							StartCoroutine( ShowMoneyObject( 0.03f ) );
						}
						
						m_BoxShowNum += 1;
					}
					break;
				}
				else if( tmpGameObjTag.Equals( "techbox" ) )
				{
					// The radio box takes a metal impact, triggers its call and stops the bullet.
					GameObject tmpObj = ( GameObject )Instantiate( m_Bullet_Jin_Hit, hit.point, tmpEnemyTran.rotation );
					tmpObj.transform.forward = hit.normal;
					tmpObj.transform.parent = m_BulletParent;
					
					EnemyTechBox tmpTechBox = tmpEnemyTran.GetComponent<EnemyTechBox>();
					
					tmpTechBox.doCallToEnemy();
					
					break;
				}
				else
				{	
					// Wood does not stop the bullet. A breakable box that still has isBreak set is
					// replaced once by BreakBox debris using its material, hidden, and counted
					// with a popup. Other wood just gets an impact effect.
					if( tmpGameObjTag.Equals( "SceneMu" ) )
					{
						GameObject tmpObj = null;
						BreakBoxTag box = tmpEnemyTran.GetComponent<BreakBoxTag>();
						
						if( box != null )
						{
							if( box.isBreak )
							{
								box.isBreak = false;
			                    tmpObj = ( GameObject )Instantiate( m_BoxHit, tmpEnemyTran.position, tmpEnemyTran.rotation ) as GameObject;
								tmpObj.transform.parent = m_BulletParent;
								tmpObj.GetComponent<BreakBox>().setMaterials( tmpEnemyTran.GetComponent<Renderer>().material );
								
								tmpEnemyTran.gameObject.SetActive( false );
								
								if( !Player.getInstance.isSlow )
								{
									StartCoroutine( ShowMoneyObject( 0.3f ) );
								}
								else
								{
									StartCoroutine( ShowMoneyObject( 0.03f ) );
								}
								
								m_BoxShowNum += 1;
							}
						}else{
							
							tmpObj = ( GameObject )Instantiate( m_Bullet_Mu_Hit, hit.point, tmpEnemyTran.rotation ) as GameObject;
							tmpObj.transform.forward = hit.normal;
							tmpObj.transform.parent = m_BulletParent;
						}
						
					}
					else if( tmpGameObjTag.Equals( "SceneShi" ) )
					{
						// Stone, earth, ground and metal each spawn their impact effect and stop
						// the bullet.
						GameObject tmpObj = ( GameObject )Instantiate( m_Bullet_Shi_Hit, hit.point, tmpEnemyTran.rotation );
						tmpObj.transform.forward = hit.normal;
						tmpObj.transform.parent = m_BulletParent;
						break;
						
					}
					else if( tmpGameObjTag.Equals( "SceneTu" ) )
					{
						GameObject tmpObj = ( GameObject )Instantiate( m_Bullet_Tu_Hit, hit.point, tmpEnemyTran.rotation );
						tmpObj.transform.forward = hit.normal;
						tmpObj.transform.parent = m_BulletParent;
						break;
						
					}
					else if( tmpGameObjTag.Equals( "SceneDi" ) )
					{
						GameObject tmpObj = ( GameObject )Instantiate( m_Bullet_Di_Hit, hit.point, tmpEnemyTran.rotation );
						tmpObj.transform.forward = hit.normal;
						tmpObj.transform.parent = m_BulletParent;
						break;
						
					}
					else if( tmpGameObjTag.Equals( "SceneJin" ) )
					{
						GameObject tmpObj = ( GameObject )Instantiate( m_Bullet_Jin_Hit, hit.point, tmpEnemyTran.rotation );
						tmpObj.transform.forward = hit.normal;
						tmpObj.transform.parent = m_BulletParent;
						break;
						
					}
					
				}
				
			}
			
			int nKillEnemyNum = 0;
			
			foreach( EnemyHealth tmpEnemyHealth in EnemyHealthList )
			{
				// m_isDeadSet makes each death count only once, even if the body is hit by a later
				// shot.
				if( tmpEnemyHealth.Blood <= 0f && !tmpEnemyHealth.m_isDeadSet )
				{	
					tmpEnemyHealth.m_isDeadSet = true;
					
					nKillEnemyNum++;
					
					if( !Player.getInstance.isSlow )
					{
						StartCoroutine( ShowObject( 0.3f ) );
					}
					else
					{
						StartCoroutine( ShowObject( 0.03f ) );
					}
				}
			}
			
			// Example: two enemies dying from one shot give event 6 whatever the last hit was.
			if( nKillEnemyNum == 2 )
			{
				nEndEvent = 6;
			}
			else if( nKillEnemyNum > 2 )
			{
				nEndEvent = 7;
			}
			
			UIInputControl.getInstance.KillTypeShow( nEndEvent );
			
			EnemyNumList.Clear();
			EnemyHealthList.Clear();
		}
	}
	
	/// <summary>
	/// Only on kill maps with a prefab assigned: after the delay it spawns the kill popup under the
	/// UI signs parent and sends it to a random height between 72 and 160.
	/// </summary>
	IEnumerator ShowObject( float waitTime )
	{
		if( m_KillShow != null && JFPlayerData.Instance.getStartGameType() == MapType.KillMap )
		{
			yield return new WaitForSeconds( waitTime );
			
			GameObject t_killShow = GameObject.Instantiate<GameObject>( m_KillShow );
			
			t_killShow.transform.parent = UIInputControl.getInstance.m_UISignsParent;
			
			t_killShow.transform.localPosition = new Vector3( 124, 74, 0 );
			t_killShow.transform.localScale = new Vector3( 1f, 1f, 1f );
			
			t_killShow.GetComponent<KillShow>().show( new Vector3( 507, 72 + UnityEngine.Random.Range( 0f, 88f ), 0 ) );
		}
	}
	
	/// <summary>
	/// Same popup layout as ShowObject, using the box prefab, with no map-type check.
	/// </summary>
	IEnumerator ShowMoneyObject( float waitTime )
	{
		if( m_BoxShow != null )
		{
			yield return new WaitForSeconds( waitTime );
			
			GameObject t_Show = GameObject.Instantiate<GameObject>( m_BoxShow );
			
			t_Show.transform.parent = UIInputControl.getInstance.m_UISignsParent;
			
			t_Show.transform.localPosition = new Vector3( 124, 74, 0 );
			t_Show.transform.localScale = new Vector3( 1f, 1f, 1f );
			
			t_Show.GetComponent<KillShow>().show( new Vector3( 507, 72 + UnityEngine.Random.Range( 0f, 88f ), 0 ) );
			
		}
	}
	
	//BulletShoot
	private void BulletShoot()
	{
		// Counts the bullet, then aims every cast from the exact screen centre.
		TSingleton<CollectData>.Instance.m_collect.addBullet();
		
		Ray tmpRay = m_mainCamera.ScreenPointToRay( new Vector3( ( Screen.width * 0.5f ), ( Screen.height * 0.5f ), 0 ) );
		
		_isType3Out = false;
		
		RaycastHit[] tmpHits;
		// Type 3 shots beyond 800 displayed units switch to flat damage. Types 2 and 3 sweep a
		// sphere of the gun's fire radius, and type 1 casts a thin ray.
		if( m_main_Info.m_GunInfo_Type == enGunInfoType.Gun_Type_3 )
		{
			float tmpAimDistance = getAimDistance();
			
			if( tmpAimDistance > _Type3OutDistance )
			{
				_isType3Out = true;
			}
			
			tmpHits = Physics.SphereCastAll( tmpRay, m_main_Info.m_GunInfo_FireRadius, m_bulletSpread * m_BulletLifeTime, m_maskLayer );
		}
		else if( m_main_Info.m_GunInfo_Type == enGunInfoType.Gun_Type_2 )
		{
			tmpHits = Physics.SphereCastAll( tmpRay, m_main_Info.m_GunInfo_FireRadius, m_bulletSpread * m_BulletLifeTime, m_maskLayer );
		}
		else
		{
			tmpHits = Physics.RaycastAll( tmpRay, m_bulletSpread * m_BulletLifeTime, m_maskLayer );
		}
		
		// The damage passes below stop at the first explosive, radio or solid surface they reach
		// in this order.
		GameFunc.getInstance.RaySort( ref tmpHits );
		
		//produce bullet hull
		if( Slow_AnimatorSpeed < 1f && mainGunType == enGunInfoType.Gun_Type_3 )
		{
			// In slow motion, type 3 ejects a shell only on shots 3, 6, 9 and so on; at normal
			// speed the counter is reset.
			_nBulletEndNum++;
			if( _nBulletEndNum % 3 == 0 )
			{
				GameObject tmpObj_3 = ( GameObject )Instantiate( m_Bullet_End, m_main_Info.m_GunInfo_EndPosition.position, m_main_Info.m_GunInfo_EndPosition.rotation );
				tmpObj_3.transform.parent = m_BulletParent;
				
				if( tmpObj_3.GetComponent<Rigidbody>() )
				{
					Vector3 dir = transform.TransformDirection( ShellEjectDirection ) * 0.2f;
					tmpObj_3.GetComponent<Rigidbody>().AddForce( dir, ForceMode.Impulse );
				}
			}
		}
		else
		{
			if( _nBulletEndNum != 0 )
			{
				_nBulletEndNum = 0;
			}
			// Outside that case every shot ejects a shell with an impulse along
			// ShellEjectDirection in this object's space.
			GameObject tmpObj = ( GameObject )Instantiate( m_Bullet_End, m_main_Info.m_GunInfo_EndPosition.position, m_main_Info.m_GunInfo_EndPosition.rotation );
			tmpObj.transform.parent = m_BulletParent;
			
			if( tmpObj.GetComponent<Rigidbody>() )
			{
				Vector3 dir = transform.TransformDirection( ShellEjectDirection ) * 0.2f;
				tmpObj.GetComponent<Rigidbody>().AddForce( dir, ForceMode.Impulse );
			}
		}
		
		// A finishing shot goes to the bullet camera. Any other shot plays the shoot animation,
		// updates the fire UI, adds a tracer for type 3 and applies damage immediately.
		if( isFinalShoot( ref tmpHits ) )
		{//摄像机相关功能
			BulletCameraRun( tmpRay, tmpHits );
		}
		else
		{
			m_main_Info.PlayAnima( "shoot" );
			
			UIInputControl.getInstance.alsoFire();
			
			if( mainGunType == enGunInfoType.Gun_Type_3 )
			{
				GameObject tmpObj_2 = ( GameObject )Instantiate( m_Bullet_wei, tmpRay.origin, m_MainCameraObj.transform.rotation );
				tmpObj_2.transform.parent = m_BulletParent;
			}
			
			BulletRun( tmpHits );
		}
		
		// Piercing is used up after every shot, whichever path was taken.
		Player.getInstance.usePiercing();
		
		//add for the gun which clipsize is 0
		if( m_main_Info.m_GunInfo_NowClipSize <= 0 && mainGunType == enGunInfoType.Gun_Type_3 )
		{
			// Stops type 3 automatic fire once the clip is empty.
			m_isGun_3_Shooting = false;
		}
	}
	
	/// <summary>
	/// Changes take effect only while scoped.
	/// </summary>
	public bool shootAimShoot
	{
		set
		{
			if( tmpIsAimShoot != value && isAim )
			{
				tmpIsAimShoot = value;
			}
		}
	}
	
	//update
	private void shootUpdate()
	{
		// Type 1 recoil: the first up frame counts 2 down to 1 and lifts the pitch by 1/1.64995 ≈
		// 0.606°, and the second adds 0. The 14 down frames add n/150 for n = 13 down to 0, a
		// total of 91/150 ≈ 0.607°, which returns the view to where it started.
		if( m_isGun_1_Shooting )
		{
			tmpCameraRot = m_MainCameraObj.transform.eulerAngles;
						
			if( tmpnUpTime > 0 )
			{
				tmpnUpTime -= 1;
				
				tmpCameraRot.x -= tmpnUpTime / 1.64995f ;
				m_MainCameraObj.transform.eulerAngles = tmpCameraRot;
			}
			else
			{
				if( tmpnDownTime > 0 )
				{
					tmpnDownTime -= 1;
					tmpCameraRot.x += tmpnDownTime / 15f * 0.1f;
					m_MainCameraObj.transform.eulerAngles = tmpCameraRot;
				}
				else
				{
					m_isGun_1_Shooting = false;
					tmpnUpTime = 2;
					tmpnDownTime = 14;
				}
			}
		}
		else if( m_isGun_2_Shooting )
		{
			// Type 2 follows the same pattern with larger steps: about 3.03° up, then 91/30 ≈
			// 3.03° back down over the 14 frames.
			tmpCameraRot = m_MainCameraObj.transform.eulerAngles;
			
			if( tmpnUpTime > 0 )
			{
				tmpnUpTime -= 1;
				tmpCameraRot.x -= tmpnUpTime / 0.32999f;
				m_MainCameraObj.transform.eulerAngles = tmpCameraRot;
			}
			else
			{
				if( tmpnDownTime > 0 ){
					tmpnDownTime -= 1;
					tmpCameraRot.x += tmpnDownTime / 3f * 0.1f;
					m_MainCameraObj.transform.eulerAngles = tmpCameraRot;
				}
				else
				{
					m_isGun_2_Shooting = false;
					tmpnUpTime = 2;
					tmpnDownTime = 14;
				}
				
			}
		}
		else if( m_isGun_3_Shooting )
		{
			// Type 3 alternates each frame between kicking up with a random yaw and returning,
			// scaled by aimScale. It fires again whenever the gun reports "iscanType3Shoot".
			tmpCameraRot = m_MainCameraObj.transform.eulerAngles;
			
			if( tmpShootMove )
			{
				tmpShootMove = false;
				
				tmpCameraRot.x -= 0.4f * getAimScale;
				tmpCameraRot.y += UnityEngine.Random.Range( 0.1f, 0.5f ) * getAimScale;
			}
			else
			{
				tmpShootMove = true;
				
				tmpCameraRot.x += 0.4f * getAimScale;
				tmpCameraRot.y -= UnityEngine.Random.Range( 0.1f, 0.5f ) * getAimScale;
			}
			
			m_MainCameraObj.transform.eulerAngles = tmpCameraRot;
			
			if( m_main_Info.isAnimaing( "iscanType3Shoot" ) )
			{
				BulletShoot();
			}
		}
		
		// At normal speed the delayed type 2 shell fires when Time.time passes the deadline. In
		// slow motion the deadline is first reduced by the gun's own delta time each frame.
		if( !Player.getInstance.isSlow )
		{
			if( tmpType2ShootTime > 0f && tmpType2ShootTime < Time.time )
			{
				tmpType2ShootTime = -1f;
				
				GameObject tmpObj_3 = ( GameObject )Instantiate( m_Bullet_End, m_main_Info.m_GunInfo_EndPosition.position, m_main_Info.m_GunInfo_EndPosition.rotation );
				tmpObj_3.transform.parent = m_BulletParent;
				
				if( tmpObj_3.GetComponent<Rigidbody>() )
				{
					Vector3 dir = transform.TransformDirection( ShellEjectDirection ) * 0.2f;
					tmpObj_3.GetComponent<Rigidbody>().AddForce( dir, ForceMode.Impulse );
				}
				
				m_main_Info.PlayAnima( "shoot" );
				
				UIInputControl.getInstance.alsoFire();
			}
		}
		else
		{
			if( tmpType2ShootTime > 0f )
			{
				tmpType2ShootTime -= m_main_Info._deltaTime;
				
				if( tmpType2ShootTime < Time.time )
				{
					tmpType2ShootTime = -1f;
					
					GameObject tmpObj_3 = ( GameObject )Instantiate( m_Bullet_End, m_main_Info.m_GunInfo_EndPosition.position, m_main_Info.m_GunInfo_EndPosition.rotation );
					tmpObj_3.transform.parent = m_BulletParent;
					
					if( tmpObj_3.GetComponent<Rigidbody>() )
					{
						Vector3 dir = transform.TransformDirection( ShellEjectDirection ) * 0.2f;
						tmpObj_3.GetComponent<Rigidbody>().AddForce( dir, ForceMode.Impulse );
					}
					
					m_main_Info.PlayAnima( "shoot" );
					
					UIInputControl.getInstance.alsoFire();
				}
			}
		}
		
		Gun_3_End_Update();
		
		// The timed close disables the slider, counts about 40 frames, closes the scope at count
		// 41, then waits for "isShootCartridge" to re-enable the slider and, for type 1, reopen
		// the aim items.
		if( tmpIsAimShoot )
		{	
			if( tmpAimShootNum == 0 )
			{  
				tmpAimShootNum++;
		
				UIInputControl.getInstance.setAimSlider = false;
			}
			
			if( tmpAimShootNum <= 40 )
			{
				tmpAimShootNum++;
			}
			else if( tmpAimShootNum == 41 )
			{
				isAim = false;
				tmpAimShootNum++;
			}
			else
			{
				if( m_main_Info.isAnimaing( "isShootCartridge" ) )
				{
					tmpIsAimShoot = false;
					tmpAimShootNum = 0;
					UIInputControl.getInstance.setAimSlider = true;
					
					if( mainGunType == enGunInfoType.Gun_Type_1 )
					{
						UIInputControl.getInstance.openAim_Item();
					}
				}
			}
		}
	}
	
	//回调函数
	public void shootOver_CallBack( bool isCameraRun = false )
	{
		// Only affects type 3. A normal release after firing has started schedules the stop 0.5
		// seconds later; a release when the bullet camera starts, or before firing started, stops
		// fire and plays "shootover" at once.
		if( mainGunType == enGunInfoType.Gun_Type_3 )
		{
			if( m_isGun_3_ShootingStart && !isCameraRun )
			{
				//延时0.5秒关闭
				_Gun_3_Shooting_Update = Time.time + 0.5f;
			}
			else
			{
				m_isGun_3_Shooting = false;
				
				m_main_Info.PlayAnima( "shootover" );
			}
		}
	}
	
	/// <summary>
	/// Finishes the delayed type 3 stop, using the same normal-time and slow-motion deadline rules
	/// as the delayed type 2 shell.
	/// </summary>
	private void Gun_3_End_Update()
	{
		if( _Gun_3_Shooting_Update == -1f )
		{
			return;	
		}
		
		if( !Player.getInstance.isSlow )
		{
			if( _Gun_3_Shooting_Update > 0f && _Gun_3_Shooting_Update < Time.time )
			{
				_Gun_3_Shooting_Update = -1;
				
				m_isGun_3_Shooting = false;
				
				m_main_Info.PlayAnima( "shootover" );
			}
		}
		else
		{
			if( _Gun_3_Shooting_Update > 0f )
			{
				_Gun_3_Shooting_Update -= m_main_Info._deltaTime;
				
				if( _Gun_3_Shooting_Update < Time.time )
				{
					_Gun_3_Shooting_Update = -1;
					
					m_isGun_3_Shooting = false;
					
					m_main_Info.PlayAnima( "shootover" );
				}
			}
		}
	}
	
	public void magazines_CallBack()
	{
		// Reloading is allowed only in the "iscanMagazines" state and closes the scope first.
		if( m_main_Info.isAnimaing( "iscanMagazines" ) )
		{
			isAim = false;
			
			m_main_Info.PlayAnima( "magazines" );
		}
	}
	
	public void cartridge_CallBack()
	{
		// Unlike magazines_CallBack, this runs with no state check.
		TSingleton<CollectData>.Instance.m_collect.changeClip();
		
		isAim = false;
		
		m_main_Info.PlayAnima( "cartridge" );
	}
	
	/// <summary>
	/// Every 200 calls it anchors at the current camera angles and picks a new drift target, offset
	/// by random ranges scaled by the gun's accuracy in five rotating patterns. Each call eases
	/// Rot_1 toward the target by |sin(0.015 t)| * 0.005 and adds the anchor minus the blended
	/// point to the camera angles.
	/// </summary>
	private void AccuracyUpdate()
	{
		if( _isAccuracyUpdate )
		{
			#region update
			tmpAccuracyTime += 1f;
			tmpAccuracyRot_1 = Vector3.Slerp( tmpAccuracyRot_1, tmpAccuracyRot_3, Mathf.Abs( Mathf.Sin( 0.015f * tmpAccuracyTime ) ) * 0.005f );
			tmpAccuracyLastRot = Vector3.Slerp( tmpAccuracyRot_2, tmpAccuracyRot_1, Mathf.Abs( Mathf.Sin( 0.015f * tmpAccuracyTime ) ) * 0.005f );
			
			m_MainCameraObj.transform.eulerAngles += tmpAccuracyLastRot2 - tmpAccuracyLastRot;
			
			if( tmpAccuracyTime >= 200f )
			{
				tmpAccuracyRot_2 = m_MainCameraObj.transform.eulerAngles;
				tmpAccuracyLastRot2 = tmpAccuracyRot_2;
				
				tmpAccuracyRot_1 = tmpAccuracyRot_2;
				tmpAccuracyRot_3 = tmpAccuracyRot_2;
				
				if( tmpIsAccuracy == 0 )
				{	
					tmpIsAccuracy += 1;
					
					tmpAccuracyRot_3.x += UnityEngine.Random.Range( 2f, 5f ) * m_main_Info.m_GunInfo_Accuracy;
					
					tmpAccuracyRot_3.y += UnityEngine.Random.Range( -1f, 1f ) * m_main_Info.m_GunInfo_Accuracy;	
				}
				else
				{
					if( tmpIsAccuracy == 1 )
					{
						tmpIsAccuracy += 1;
						
						tmpAccuracyRot_3.x += UnityEngine.Random.Range( -5f, -2f ) * m_main_Info.m_GunInfo_Accuracy;
						
						tmpAccuracyRot_3.y += UnityEngine.Random.Range( -2.5f, -1f ) * m_main_Info.m_GunInfo_Accuracy;
					}
					else if( tmpIsAccuracy == 2 )
					{
						tmpIsAccuracy += 1;
						
						tmpAccuracyRot_3.x += UnityEngine.Random.Range( 1f, 2.5f ) * m_main_Info.m_GunInfo_Accuracy;
						
						tmpAccuracyRot_3.y += UnityEngine.Random.Range( 2f, 5f ) * m_main_Info.m_GunInfo_Accuracy;
					}
					else if( tmpIsAccuracy == 3 )
					{
						tmpIsAccuracy += 1;
						
						tmpAccuracyRot_3.x += UnityEngine.Random.Range( 1f, 2.5f ) * m_main_Info.m_GunInfo_Accuracy;
						
						tmpAccuracyRot_3.y += UnityEngine.Random.Range( -5f, -2f ) * m_main_Info.m_GunInfo_Accuracy;
					}
					else if( tmpIsAccuracy == 4 )
					{
						tmpIsAccuracy = 0;
						
						tmpAccuracyRot_3.x += UnityEngine.Random.Range( -5f, -2f ) * m_main_Info.m_GunInfo_Accuracy;
						
						tmpAccuracyRot_3.y += UnityEngine.Random.Range( 1f, 2.5f ) * m_main_Info.m_GunInfo_Accuracy;
					}
				}
				
				tmpAccuracyTime = 0f;
			}
			#endregion
		}
	}
	
	public float getAimScale
	{
		get
		{
			return aimScale;
		}
	}
	
	/// <summary>
	/// Setting the slider recomputes the zoom target immediately.
	/// </summary>
	public float AimSliderValue
	{
		get
		{
			return m_AimSliderValue;
		}
		
		set
		{
			m_AimSliderValue = value;
			
			aimControl_CallBack();
		}
	}
	
	public float Snooper_ThermalTime
	{
		get
		{
			return m_main_Info.m_GunInfo_ThermalTime;
		}
	}
	
	/// <summary>
	/// Writes directly into the active GunInfo's damage, so the change lasts for every later shot
	/// with that gun.
	/// </summary>
	public float Piercing_Damage
	{
		get
		{
			return m_main_Info.m_GunInfo_Damage;
		}
		
		set
		{
			m_main_Info.m_GunInfo_Damage = value;
		}
	}
	
	/// <summary>
	/// Reads and writes only the active gun's animator speed; change_CallBack carries it across gun
	/// swaps.
	/// </summary>
	public float Slow_AnimatorSpeed
	{
		get
		{
			return m_main_Info.AnimatorSpeed;
		}
		
		set
		{
			m_main_Info.AnimatorSpeed = value;
		}
	}
	
	public enGunInfoType mainGunType
	{
		get
		{
			return m_main_Info.m_GunInfo_Type;
		}
	}
	
	/// <summary>
	/// Not scoped and not able to scope gives false. Otherwise it needs the "iscanShoot" state. For
	/// example, scoped and ready gives true, and unscoped but able to scope and ready also gives
	/// true.
	/// </summary>
	public bool getCanSlider()
	{
		if( !isCanAim || _isAim )
		{
			if( !getInstance.isAim )
			{
				return false;
			}
		}
		
		if( !m_main_Info.isAnimaing( "iscanShoot" ) )
		{
			return false;
		}
		
		return true;
	}
	
	public void gameOver()
	{
		isAim = false;
		
		m_main_gun.SetActive( false );
	}
	
	/// <summary>
	/// With a started type 3 gun, passing false still delays the fire stop by 0.5 seconds.
	/// </summary>
	public void Dead()
	{
		closeAim();
		
		m_GunCamera.enabled = false;
		
		shootOver_CallBack( false );
	}
	
	private void setCartridgeLabel()
	{
		// Shows rounds left over clip size, for example "3/5".
		UIInputControl.getInstance.CartridgeLabel = m_main_Info.m_GunInfo_NowClipSize.ToString() + "/" + m_main_Info.m_GunInfo_ClipSize.ToString();
	}
	
	/// <summary>
	/// Returns false while the bullet camera runs or for an nType other than 1 (ray) or 2 (sphere
	/// of radius 1). Otherwise it returns true if any head, head2, arm or leg collider lies along
	/// the centre line; FD tags do not count.
	/// </summary>
	public bool techAimToEnemy( int nType )
	{
		if( UIInputControl.getInstance.isBulletCameraRun )
			return false;
			
		Ray tmpRay = m_mainCamera.ScreenPointToRay( new Vector3( ( Screen.width * 0.5f ), ( Screen.height * 0.5f ), 0 ) );
		
		RaycastHit[] tmpHits = null;
		if( nType == 1 )
			tmpHits = Physics.RaycastAll( tmpRay, m_bulletSpread * m_BulletLifeTime, m_maskLayer );
		else if( nType == 2 )
			tmpHits = Physics.SphereCastAll( tmpRay, 1f, m_bulletSpread * m_BulletLifeTime, m_maskLayer );
		
		if( tmpHits != null && tmpHits.Length > 0 )
		{		
			GameFunc.getInstance.RaySort( ref tmpHits );
			
			foreach( RaycastHit hit in tmpHits )
			{
				//敌人类型碰撞的时候
				Transform tmpEnemyTran = hit.collider.gameObject.transform;
				
				if( tmpEnemyTran.tag.Equals( "Enemy_head" ) ||
					tmpEnemyTran.tag.Equals( "Enemy_head2" ) ||
					tmpEnemyTran.tag.Equals( "Enemy_arm" ) ||
					tmpEnemyTran.tag.Equals( "Enemy_leg" ) )
				{
					return true;
				}
			}
		}
		
		return false;
	}
	
	//ShowFireNotEnoughMessage
	private bool _isMessageFireNotEnough = true;
	
	/// <summary>
	/// Runs at most once per Gun instance, because the flag is cleared even when the early-region
	/// check returns before any message. Across sessions a preference counter, read as 0 when
	/// unset, allows the message at most twice.
	/// </summary>
	private void MessageFireNotEnough()
	{
		if( _isMessageFireNotEnough )
		{
			_isMessageFireNotEnough = false;
			
			if( JFPlayerData.Instance.MapPrimary <= 11 &&
				JFPlayerData.Instance.MapRegion == 1 )
			{
				return;
			}
			
			int showFireMessage_times = PlayerPrefs.GetInt( "_showFireMessage" );
			if( showFireMessage_times < 2 )
			{
				PlayerPrefs.SetInt( "_showFireMessage", showFireMessage_times + 1 );
				
				UIInputControl.getInstance.ShowMessage( "火力不足，不能一枪毙命，三哥记着升级武器。", 1, 0 );
			}
		}
	}
}
