/*
 * Runs the HUD of a shooting level: it turns touch gestures into player rotation, sends button
 * presses to Player, Gun and EnemyController, and switches panels for the intro, play, pause,
 * bullet time, death and game over. Start wires the button listeners and reads the touch
 * sensitivity. The intro ends in Start_Item, which seeds the working angles, enables TouchUpdate
 * and subscribes the EasyTouch handlers. Those handlers only record state (the look finger, the
 * swipe anchor, the pinch score, the release speed), and Update applies it each frame unless the
 * game is paused. Leaving the level sets g_LoadName._LoadName and loads LoadingScene; quit_2_Item
 * also clears every reference, which stops Update for good.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIInputControl : MonoBehaviour
{
	private Transform m_PlayerTransform;
	/// <summary>
	/// Working Euler angles for the player. TouchUpdate adds to them, clamps them and writes them
	/// to the transform without reading the transform back, so they must be seeded first
	/// (Start_Item, reSetPlayerRos).
	/// </summary>
	private Vector3 m_tmpPlayerRos;
	private Player m_Player;
	public Transform m_UISignsParent;
	public BombCamera m_BombCamera;
	private Camera m_mainCamera;
	private bool m_isZooming;

	/// <summary>
	/// Yaw limits in degrees for m_tmpPlayerRos.y, used by both the drag and the release-spin code
	/// in TouchUpdate.
	/// </summary>
	public int m_Left_Max;
	public int m_Right_Max;

	public GameObject m_AimPanel;
	public GameObject m_AimSliderObj;
	public SliderBtn m_AimSlider;
	public UILabel m_AimDistaneLabel;
	public UILabel m_ShootNameLabel;
	public UISlider m_ShootNameSlider;

	public GameObject m_AimAlsoPanel;
	public GameObject m_AimBtnPanel;
	public GameObject m_AimOpenBtnObj;
	public GameObject m_AimCloseBtnObj;
	public Transform m_AlsoGunType1;
	public Transform m_AlsoGunType2;
	/// <summary>
	/// Filled in Start from the children of m_AlsoGunType2 that carry an AlsoFireAnima; alsoFire
	/// plays this list for gun types 2 and 3 and the _Gun1 list for type 1.
	/// </summary>
	private List<AlsoFireAnima> m_AlsoTexture = new List<AlsoFireAnima>();
	private List<AlsoFireAnima> m_AlsoTexture_Gun1 = new List<AlsoFireAnima>();

	public UISprite m_ShootBtnSprite;
	public UIAtlas m_ShootAtlas;
	public UIAtlas m_ShootTouchAtlas;

	public GameObject m_PlayerPanel;
	public GameObject m_ResumePanel;
	public GameObject m_GameOverPanelObj;
	private GameObject m_UI_GameOverPanelObj;
	public GameObject m_KillGameOverPanelObj;
	private GameObject m_UI_KillGameOverPanelObj;
	public GameObject m_timeInfoPanel;
	public GameObject m_StartShowPanel;

	public UILabel m_CartridgeLabel;
	public string CartridgeLabel
	{
		get
		{
			return m_CartridgeLabel.text;
		}
		set
		{
			// On daily maps, or with gun type 3 while the KillMapGunUseNum pref is "true", the
			// label always shows str_show_bulletMax and the passed value is dropped.
			if ((JFPlayerData.Instance.getStartGameType() == MapType.DailyMap) ||
				((Gun.getInstance.mainGunType == enGunInfoType.Gun_Type_3) && PlayerPrefs.GetString("KillMapGunUseNum").Equals("true")))
			{
				// The text is written only when it differs, so repeated sets with the fixed string
				// leave the label untouched.
				if (m_CartridgeLabel.text.CompareTo(StringManage.str_show_bulletMax) != 0)
				{
					m_CartridgeLabel.text = StringManage.str_show_bulletMax;
				}
			}
			else
			{
				m_CartridgeLabel.text = value;
			}
		}
	}

	public UITexture m_DetailTexture;
	public GameObject m_AimControlButton;

	public GameObject m_SnooperObj;
	public GameObject m_PiercingObj;
	public GameObject m_DeadPanelObj;
	public UISceneAnimation m_DeadAnimation;

	public UIPanel m_DeadTexturePanel;

	public Transform m_Move_Left;
	public Transform m_Move_Right;
	public GameObject m_Left_Btn;
	public GameObject m_Right_Btn;
	public UILabel m_AimSliderLabel;
	public BoxCollider m_AimSliderBox_1;
	public BoxCollider m_AimSliderBox_2;

	public GameObject m_BuyPanelObj;
	private GameObject m_UI_BuyPanelObj;
	private BuyItemManage m_BuyPanelManage;

	public AudioClip m_Music_Start;
	private AudioClip m_Music_Bg_nomal;
	public AudioClip m_Music_Bg_nomal_day;
	public AudioClip m_Music_Bg_nomal_night;
	public AudioClip m_Music_Bg_fire;
	public AudioClip m_Music_Dead_fire;
	public AudioSource m_Music_Source;
	public AudioClip m_Music_HeartBeat;

	public AudioClip[] m_FailAudios;

	public GameObject m_EnergyTishi;
	private GameObject m_UI_EnergyTishi;

	public GameObject m_PayObj;
	private GameObject m_UI_PayObj;

	public GameObject m_GameOverLibaoObj;
	private GameObject m_UI_GameOverLibaoObj;

	public TimePanelSet m_TimePanel;
	public GunLoad m_gunLoad;

	public GameObject m_PropsObj;
	public GameObject m_ChangeObj;
	public UIButton m_ChangeButton;
	public GameObject m_FireInHomeObj;

	public GameObject m_EmemiesObj;

	public GameObject m_EnemyShootBlood;

	public GuideManage m_guideMan;
	public bool m_techShouldMove = true;
	public Vector3 m_teachPlayerOldAngle;
	public Vector3 m_teachPlayerNewAngel;
	public GameObject m_guide;
	private bool m_stateGuide;

	public GameKillTypeShow m_killTypeShow;

	public GameObject m_ShowMessageObj;
	private GameObject m_UI_ShowMessageObj;
	private ShowMessage m_ShowMessage;

	public PropEffect m_PropEffect;

	public GameObject m_CyvobexTishiObj;
	public Transform m_UIRoot;
	private GameObject m_UI_LoadingObj;
	public GameObject m_LoadingObj;

	public Transform m_TouchTex;

	private Vector2 m_ScreenVec;

	public GameObject m_JumpBtnObj;

	#region 手势
	/// <summary>
	/// Set in Start to the bit for the UIInput layer; every raycast here uses it to test whether a
	/// touch is on a HUD button.
	/// </summary>
	private LayerMask _TouchInRectMaskLayer;//只有在NGUI按钮上才会触发事件

	/// <summary>
	/// True from a look swipe's start to its end; it gates the marker updates in On_Swipe and the
	/// release-speed calculation in On_SwipeEnd.
	/// </summary>
	private bool isSwipeed;
	/// <summary>
	/// Indexed by EasyTouch finger index: true while that finger is down after landing off the HUD.
	/// A swipe can only become the look swipe for a flagged finger. Indexes of 10 or more are
	/// ignored.
	/// </summary>
	private bool[] tmpTouchArray = new bool[10];
	/// <summary>
	/// EasyTouch finger index of the current look swipe, with -2 meaning none; swipe, pinch and
	/// cancel handlers compare against it before clearing m_isAxis.
	/// </summary>
	private int Swipe_fingerIndex = -2;

	/// <summary>
	/// Number of still (zero-delta) swipe events since the swipe began, capped at 10; past that cap
	/// each still event moves m_bSwipeVec.
	/// </summary>
	private int nReSwipeNum = 0;
	private Vector2 m_bSwipeVec;

	private Vector3 touchTexVec = Vector3.zero;

	/// <summary>
	/// Rotation speed left after a fast swipe release; TouchUpdate decays it each frame while no
	/// drag is active.
	/// </summary>
	private Vector2 m_TouchAddSpeed = Vector2.zero;

	/// <summary>
	/// Input.GetTouch index and finger id of the look touch, chosen in On_TouchDown; TouchUpdate
	/// looks the touch up again by the id each frame.
	/// </summary>
	private int _GetMoveTouchNum = -1;
	private int _GetMoveFingerId = -1;

	/// <summary>
	/// Set by clean; from then on Update returns at once, because most references are null.
	/// </summary>
	private bool _isCleanAll = false;
	#endregion

	#region 单例模式
	private static UIInputControl _instance;
	#endregion

	/// <summary>
	/// Enables TouchUpdate; set by Start_Item and cleared by StopTouch, StopPlay and Dead.
	/// </summary>
	private bool _isTouchUpdate = false;

	/// <summary>
	/// Base sensitivity; Start adds the stored RatioValue to it.
	/// </summary>
	private float _TouchUpdate_Ratio = 0.1f;
	/// <summary>
	/// True while a look drag is active; TouchUpdate then rotates by finger movement instead of by
	/// release speed.
	/// </summary>
	private bool m_isAxis = false;
	private Vector2 _LastPosition;       // 上一次的触摸位置
	private Vector2 _tmpDisVector = Vector2.zero;

	/// <summary>
	/// Set when a two-finger touch starts off the HUD with auto-open aim off; TouchUpdate then
	/// watches _openAimDistance instead of dragging.
	/// </summary>
	private bool _isMoveOpenAimTouch = false;
	private float _openAimDistance;


	/// <summary>
	/// True while the shoot button is held; shootItemUpdate uses it for auto-fire.
	/// </summary>
	private bool _isShoot_Item = false;

    #region pause
    /// <summary>
    /// Time scale and scope-panel state saved by PauseGame so ResumeGame can restore them.
    /// </summary>
    private float m_pauseTimeScale;
    private bool m_pauseAimActive;
    #endregion

    /// <summary>
    /// One-shot guard so StartShowByEnemy runs the intro camera only once.
    /// </summary>
    private bool _isShow = true;


    private void Start()
	{
		// 按钮初始化
		m_JumpBtnObj.SetActive(false);

		if (PlayerPrefs.HasKey("RatioValue"))
		{
			// Sensitivity is 0.1 plus a hundredth of RatioValue; the default of 5 gives 0.15, so a
			// 10-pixel horizontal drag at aimScale 1 turns the player 1.5 degrees.
			_TouchUpdate_Ratio +=  (PlayerPrefs.GetInt("RatioValue") * 0.01f);
		}
		else
		{
			PlayerPrefs.SetInt("RatioValue",5);
			_TouchUpdate_Ratio += (5 * 0.01f);
		}

		// Read once; the touch-marker mapping and the release-speed threshold use this size, so
		// later resolution changes are not seen.
		m_ScreenVec = new Vector2((float)Screen.width, (float)Screen.height);

		//获取角色transform
		m_Player = Player.getInstance;
		m_PlayerTransform = m_Player.transform;
		//获取主相机
		m_mainCamera = Gun.getInstance.m_MainCameraObj.GetComponent<Camera>();

		// UIEventListener press callbacks get true on press and false on release; the left and
		// right handlers turn that into the _MoveNum state read by MoveTouchUpdate.
		UIEventListener.Get(m_AimControlButton).onPress = aimPress_CallBack;
		UIEventListener.Get(m_Left_Btn).onPress = Left_Item;
		UIEventListener.Get(m_Right_Btn).onPress = Right_Item;

		setAimBtnObj(false);

		m_TouchTex.gameObject.SetActive(false);

		// Only children that carry an AlsoFireAnima are kept, so other decorations under these
		// parents are skipped.
		foreach (Transform alsotex in m_AlsoGunType2)
		{
			AlsoFireAnima anima = alsotex.GetComponent<AlsoFireAnima>();
			if (anima)
			{
				m_AlsoTexture.Add(anima);
			}
		}

		foreach (Transform alsotex in m_AlsoGunType1)
		{
			AlsoFireAnima anima = alsotex.GetComponent<AlsoFireAnima>();
			if (anima)
			{
				m_AlsoTexture_Gun1.Add(anima);
			}
		}
		// One-shot guard for GameOverFunc; GameOver and GameOverUpdate clear it before running the
		// end sequence.
		_isGameOver = true;

		// Baseline for teachMove, taken from the player's facing when the scene starts.
		m_teachPlayerOldAngle = new Vector3(m_PlayerTransform.eulerAngles.x,
											m_PlayerTransform.eulerAngles.y,
											m_PlayerTransform.eulerAngles.z);
		m_teachPlayerNewAngel = new Vector3(m_teachPlayerOldAngle.x, m_teachPlayerOldAngle.y, m_teachPlayerOldAngle.z);

		_TouchInRectMaskLayer = 1 << LayerMask.NameToLayer("UIInput");

		Debug.Log("scenename=" + Application.loadedLevelName);
	}

	/// <summary>
	/// Picks the day clip when nMapTime is 1 and the night clip for any other value.
	/// </summary>
	public void BgMusicInit(int nMapTime)
	{
		if (nMapTime == 1)
		{
			m_Music_Bg_nomal = m_Music_Bg_nomal_day;
		}
		else
		{
			m_Music_Bg_nomal = m_Music_Bg_nomal_night;
		}

		// The source is only changed and restarted when the clip differs, so a repeat call with
		// the same time type leaves playback alone. A bgMusic pref of 0 means music is on.
		if (m_Music_Source.clip != m_Music_Bg_nomal)
		{
			m_Music_Source.clip = m_Music_Bg_nomal;
			if (PlayerPrefs.GetInt("bgMusic") == 0)
			{
				m_Music_Source.Play();
			}
			else
			{
				m_Music_Source.Stop();
			}
		}
	}

	void OnDisable()
	{
		// Removing a delegate that was never added leaves a C# event unchanged, so this also holds
		// when Start_Item never subscribed.
		UnsubscribeEvent();
	}

	void OnDestroy()
	{
		UnsubscribeEvent();
	}

	#region 手势绑定
	/// <summary>
	/// Called from Start_Item, so gestures reach this class only once play begins; keep this list
	/// and UnsubscribeEvent in step.
	/// </summary>
	private void subscribeEvent()
	{
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;

		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;

		EasyTouch.On_TouchStart2Fingers += On_TouchStart2Fingers;
		EasyTouch.On_PinchOut += On_PinchOut;
		EasyTouch.On_PinchEnd += On_PinchEnd;
		EasyTouch.On_Cancel2Fingers += On_Cancel2Fingers;
	}

	private void UnsubscribeEvent()
	{
		// Unsubscribe to all events
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;

		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;

		EasyTouch.On_TouchStart2Fingers -= On_TouchStart2Fingers;
		EasyTouch.On_PinchOut -= On_PinchOut;
		EasyTouch.On_PinchEnd -= On_PinchEnd;
		EasyTouch.On_Cancel2Fingers -= On_Cancel2Fingers;
	}

	private void On_TouchStart2Fingers(Gesture gesture)
	{
		// A two-finger touch can start the pinch-to-aim only when the scope is closed and the
		// gesture point is off the HUD.
		if (!m_Player.GunAim && isTouchInRect(gesture.position))
		{
			bool inRect = false;		// 在按钮 UI 上时， 界面上触点不为2点

			// Each live touch is cast against the UIInput layer as well; if any finger rests on a
			// button, the pinch is not armed.
			for (int i = 0; i < Input.touchCount; i++)
			{
				Ray ray = UICamera.ScreenPointToRay(Input.GetTouch(i).position);
				RaycastHit[] hits = Physics.RaycastAll(ray, 10f, _TouchInRectMaskLayer);

				if (hits.Length > 0)
				{
					inRect = true;
					break;
				}
			}

			if (!inRect)
			{
				// With AUTOOPENAIM on, pinch is still enabled but _isMoveOpenAimTouch stays false,
				// so TouchUpdate never opens the scope from it.
				if (!Gun.getInstance.AUTOOPENAIM)
				{
					_isMoveOpenAimTouch = true;
				}
				_openAimDistance = 0f;
				// Twist is turned off and pinch on while two fingers are down; On_Cancel2Fingers
				// sets them back.
				EasyTouch.SetEnableTwist(false);
				EasyTouch.SetEnablePinch(true);
			}
		}
	}

	private void On_PinchOut(Gesture gesture)
	{
		// The pinch score grows by frame time times the pinch delta. For example, with deltaTime
		// 0.016 and deltaPinch 50 each event adds 0.8, so the third such event takes it past the 2
		// that TouchUpdate waits for.
		_openAimDistance += Time.deltaTime * gesture.deltaPinch;
	}

	private void On_PinchEnd(Gesture gesture)
	{
		// Unlike On_Cancel2Fingers, this ends the pinch without switching twist back on or pinch
		// off.
		_isMoveOpenAimTouch = false;
		_openAimDistance = 0f;

		if (gesture != null)
		{
			if (Swipe_fingerIndex == gesture.fingerIndex)
			{
				Swipe_fingerIndex = -2;
				m_isAxis = false;
			}
		}
	}

	/// <summary>
	/// Also called with null from TouchUpdate after the scope opens; the null check guards only the
	/// finger comparison, and the twist and pinch settings are restored either way.
	/// </summary>
	private void On_Cancel2Fingers(Gesture gesture)
	{
		_isMoveOpenAimTouch = false;
		_openAimDistance = 0f;

		if (gesture != null)
		{
			if (Swipe_fingerIndex == gesture.fingerIndex)
			{
				Swipe_fingerIndex = -2;
				m_isAxis = false;
			}
		}

		EasyTouch.SetEnableTwist(true);
		EasyTouch.SetEnablePinch(false);
	}
	#endregion

	private Vector3 _TouchInRectPos = Vector3.zero;
	/// <summary>
	/// Returns true when a 10-unit ray from the UI camera through the point hits nothing on the
	/// UIInput layer, so true means the touch is on the open view rather than on a HUD button.
	/// </summary>
	private bool isTouchInRect(Vector2 pos)
	{
		_TouchInRectPos.x = pos.x;
		_TouchInRectPos.y = pos.y;

		Ray ray = UICamera.ScreenPointToRay(_TouchInRectPos);
		RaycastHit[] hits = Physics.RaycastAll(ray, 10f, _TouchInRectMaskLayer);
		if (hits.Length <= 0)
		{
			return true;
		}

		return false;
	}

	private void On_TouchDown(Gesture gesture)
	{
		// Touches that land on a HUD button are ignored here, so they never become look fingers.
		if (isTouchInRect(gesture.position))
		{
			if (gesture.fingerIndex < tmpTouchArray.Length)
			{
				tmpTouchArray[gesture.fingerIndex] = true;

				// While a drag is active the look finger is kept; a second finger landing does not
				// take it over.
				if (!m_isAxis)
				{
					// The look touch is remembered by its Input.GetTouch index and finger id, not
					// an EasyTouch finger index. It is the first touch that just began and is not
					// over a UIInput button.
					for (int i = 0; i < Input.touchCount; i++)
					{
						Ray ray = UICamera.ScreenPointToRay(Input.GetTouch(i).position);
						RaycastHit[] hits = Physics.RaycastAll(ray, 10f, _TouchInRectMaskLayer);
						if (hits.Length == 0)
						{
							if (Input.GetTouch(i).phase == TouchPhase.Began)
							{
								_GetMoveTouchNum = i;
								_GetMoveFingerId = Input.GetTouch(i).fingerId;
								break;
							}
						}
					}
				}

				// Any new touch off the HUD stops the leftover release spin at once.
				m_TouchAddSpeed.x = 0f;
				m_TouchAddSpeed.y = 0f;
			}
		}
	}

	private void On_TouchUp(Gesture gesture)
	{
		// Cleared whether or not the finger is over the HUD, so a finger that slides onto a button
		// still releases its flag.
		if (gesture.fingerIndex < tmpTouchArray.Length)
		{
			tmpTouchArray[gesture.fingerIndex] = false;
		}
	}

	private void On_Swipe(Gesture gesture)
	{
		if (isSwipeed)
		{
			// Maps screen pixels to a 1136 by 640 layout centred on the screen: on a 1920-wide
			// screen, x = 1440 gives (1440 - 960) / 1920 * 1136 = 284.
			touchTexVec.x = (gesture.position.x - m_ScreenVec.x * 0.5f) / m_ScreenVec.x * 1136f;
			touchTexVec.y = (gesture.position.y - m_ScreenVec.y * 0.5f) / m_ScreenVec.y * 640f;

			m_TouchTex.localPosition = touchTexVec;

			// After ten still events since the swipe began, each further still event moves the
			// release anchor to the finger, so a finger that rests before lifting is measured from
			// where it rested.
			if (gesture.deltaPosition.x == 0 && gesture.deltaPosition.y == 0)
			{
				if (nReSwipeNum < 10)
				{
					nReSwipeNum++;
				}
				else
				{
					m_bSwipeVec = gesture.position;
				}
			}
		}
	}

	private void On_SwipeStart(Gesture gesture)
	{
		// Only one look swipe at a time; later swipes are ignored until the current one's finger
		// ends.
		if ((Swipe_fingerIndex == -2) && (isTouchInRect(gesture.position)))       // swipe尚未触发且未点触到UI界面
		{
			if (gesture.fingerIndex < tmpTouchArray.Length)
			{
				// The finger must have been flagged by On_TouchDown, that is, it touched down off
				// the HUD.
				if (tmpTouchArray[gesture.fingerIndex])
				{
					// The start position comes from the touch index saved in On_TouchDown, not
					// from the gesture. TouchUpdate follows that touch's finger every frame.
					_LastPosition = Input.GetTouch(_GetMoveTouchNum).position;        // 记录第一个触摸点
					// The swipe's EasyTouch index is stored only so end and cancel handlers can
					// recognise it; the rotation itself follows _GetMoveFingerId.
					Swipe_fingerIndex = gesture.fingerIndex;
					m_isAxis = true;
					isSwipeed = true;

					if (!m_TouchTex.gameObject.activeSelf)
					{
						m_TouchTex.gameObject.SetActive(true);
					}

					touchTexVec.x = (gesture.position.x - m_ScreenVec.x * 0.5f) / m_ScreenVec.x * 1136f;
					touchTexVec.y = (gesture.position.y - m_ScreenVec.y * 0.5f) / m_ScreenVec.y * 640f;

					m_TouchTex.localPosition = touchTexVec;

					// Anchor for the release test in On_SwipeEnd; the still-event counter restarts
					// with it.
					m_bSwipeVec = gesture.position;
					nReSwipeNum = 0;
				}
			}
		}
	}

	private void On_SwipeEnd(Gesture gesture)
	{
		// Any swipe end hides the marker and may set release speed, but only the look finger's end
		// clears m_isAxis.
		if (Swipe_fingerIndex == gesture.fingerIndex)
		{
			Swipe_fingerIndex = -2;
			m_isAxis = false;
		}

		if (m_TouchTex.gameObject.activeSelf)
		{
			m_TouchTex.gameObject.SetActive(false);
		}

		if (isSwipeed)
		{
			isSwipeed = false;

			// Release speed is set only when the finger ended more than a fifth of the screen
			// width from the anchor, 384 pixels on a 1920-wide screen; it is twice the last
			// frame's movement.
			if (GameFunc.getInstance.GameDistance(m_bSwipeVec, gesture.position) > (m_ScreenVec.x*0.2f))
			{
				float distance = GameFunc.getInstance.GameDistance(m_bSwipeVec, gesture.position);
				if (distance > Mathf.Abs(m_ScreenVec.x * 0.2f) || distance > Mathf.Abs(m_ScreenVec.y * 0.2f))
				{
					// 手指松开后的速度
					m_TouchAddSpeed = gesture.deltaPosition * 2f;
				}
			}
		}
	}

	private void Update()
	{
		// Nothing runs after cleanAll, and nothing runs while GameControl reports pause, so drag,
		// sideways movement, labels, auto-fire, heartbeat and the delayed game over all freeze
		// together.
		if (_isCleanAll) { return; }
		if (GameControl.getInstance.GameStatus != GameControl.enGameStatus.pause)
		{
			TouchUpdate();        // 触摸屏手势更新
			MoveTouchUpdate();    // 上下左右移动按钮更新
			SetAimDistaneLabel();
			SetShootNameLabel();
			shootItemUpdate();

			heartBeatUpdate();
			GameOverUpdate();
		}
	}

	public static UIInputControl getInstance
	{
		get
		{
			// Found lazily with FindObjectOfType and cached; returns null with a warning when no
			// instance is active. clean resets the cache so the next access searches again.
			if (_instance == null)
			{
				_instance = (UIInputControl)FindObjectOfType(typeof(UIInputControl));

				if (_instance == null)
				{
					Debug.LogWarning("There needs to be one active UIInputControl script on a GameObject in your scene.");
				}
			}

			return _instance;
		}
	}

	/// <summary>
	/// 触摸屏手势更新
	/// </summary>
	private void TouchUpdate()
	{
		// Three exclusive modes in order of priority: an armed pinch-to-aim, a live drag, then the
		// release spin. Nothing happens before Start_Item or after StopTouch, StopPlay or Dead.
		if (_isTouchUpdate)
		{
			if (_isMoveOpenAimTouch)
			{
				if (!m_Player.GunAim)
				{
					// Once the pinch score passes 2 the scope opens, and the two-finger state is
					// reset through On_Cancel2Fingers with no gesture.
					if (_openAimDistance > 2f)
					{
						openAim_Item();
						On_Cancel2Fingers(null);
					}
				}
			}
			else if (m_isAxis)
			{
				// Input.GetTouch indexes shift as other fingers lift, so the look touch is found
				// by finger id each frame; if the finger is gone the frame is skipped and m_isAxis
				// stays set until a swipe or pinch end clears it.
				int moveTouch = findMoveTouch();
				if (moveTouch < 0)
				{
					return;
				}
				Touch touch = Input.GetTouch(moveTouch);
				// Rotation follows the pixel movement since the last frame times sensitivity and
				// aimScale: horizontal movement turns yaw, upward movement lowers pitch. Pitch is
				// held to -20..40 degrees during a drag and yaw to m_Left_Max..m_Right_Max.
				_tmpDisVector = touch.position - _LastPosition;
				_LastPosition = touch.position;

				m_tmpPlayerRos.y += _tmpDisVector.x * _TouchUpdate_Ratio * m_Player.aimScale;
				m_tmpPlayerRos.x -= _tmpDisVector.y * _TouchUpdate_Ratio * m_Player.aimScale;

				if (m_tmpPlayerRos.x > 40)
					m_tmpPlayerRos.x = 40;
				else if (m_tmpPlayerRos.x < -20)
					m_tmpPlayerRos.x = -20;

				if (m_tmpPlayerRos.y > m_Right_Max)
				{
					m_tmpPlayerRos.y = m_Right_Max;
				}
				else if (m_tmpPlayerRos.y < m_Left_Max)
				{
					m_tmpPlayerRos.y = m_Left_Max;
				}

				m_PlayerTransform.eulerAngles = m_tmpPlayerRos;

				m_teachPlayerNewAngel.Set(m_tmpPlayerRos.x, m_tmpPlayerRos.y, m_tmpPlayerRos.z);

				if (m_guide != null)
				{
					m_teachPlayerNewAngel.Set(m_tmpPlayerRos.x, m_tmpPlayerRos.y, m_tmpPlayerRos.z);
				}
			}
			else if (!m_isAxis)
			{
				// Each frame an axis above 0.1 shrinks by 0.8 before it is applied, and one at or
				// below 0.1 is zeroed: a speed of 10 is applied as 8, 6.4, 5.12 and so on, ending
				// after about 20 frames. Pitch may reach -30..50 here.
				if (Mathf.Abs(m_TouchAddSpeed.x) > 0.1f || Mathf.Abs(m_TouchAddSpeed.y) > 0.1f)
				{
					if (Mathf.Abs(m_TouchAddSpeed.x) > 0.1f)
					{
						m_TouchAddSpeed.x *= 0.8f;
					}
					else
					{
						m_TouchAddSpeed.x = 0;
					}

					if (Mathf.Abs(m_TouchAddSpeed.y) > 0.1f)
					{
						m_TouchAddSpeed.y *= 0.8f;
					}
					else
					{
						m_TouchAddSpeed.y = 0;
					}

					m_tmpPlayerRos.y += m_TouchAddSpeed.x * _TouchUpdate_Ratio * m_Player.aimScale;
					m_tmpPlayerRos.x -= m_TouchAddSpeed.y * _TouchUpdate_Ratio * m_Player.aimScale;

					if (m_tmpPlayerRos.x > 50)
						m_tmpPlayerRos.x = 50;
					else if (m_tmpPlayerRos.x < -30)
						m_tmpPlayerRos.x = -30;

					// Hitting either yaw limit cancels all remaining spin on both axes, so the
					// view does not keep pressing against the edge.
					if (m_tmpPlayerRos.y > m_Right_Max)
					{
						m_tmpPlayerRos.y = m_Right_Max;
						m_TouchAddSpeed.x = 0;
						m_TouchAddSpeed.y = 0;
					}
					else if (m_tmpPlayerRos.y < m_Left_Max)
					{
						m_tmpPlayerRos.y = m_Left_Max;
						m_TouchAddSpeed.x = 0;
						m_TouchAddSpeed.y = 0;
					}

					m_PlayerTransform.eulerAngles = m_tmpPlayerRos;
				}
			}
		}
	}

	/// <summary>
	/// Returns the current Input.GetTouch index of the look finger, or -1 when that finger is no
	/// longer on the screen.
	/// </summary>
	private int findMoveTouch()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).fingerId == _GetMoveFingerId)
			{
				return i;
			}
		}
		return -1;
	}

	public void reSetPlayerRos(Vector3 vec)
	{
		// Other code that turns the player must come through here, or the next drag writes the old
		// working angles back over the new facing.
		m_tmpPlayerRos = vec;
		m_PlayerTransform.eulerAngles = m_tmpPlayerRos;
	}

	public void StopTouch()
	{
		// Drag, pinch and release spin stop at once; the EasyTouch handlers stay subscribed and
		// keep recording state.
		_isTouchUpdate = false;
	}

	private void SetAimDistaneLabel()
	{
		// Refreshed every frame only while the scope panel is shown.
		if (AimPanelActive)
		{
			m_AimDistaneLabel.text = m_Player.getAimDistanceStr();
		}
	}

	public bool teachMove()
	{
		// True once the last drag angle differs from the Start baseline by 20 or more degrees in
		// pitch or yaw; release spin does not update m_teachPlayerNewAngel.
		if ((Mathf.Abs(m_teachPlayerNewAngel.x - m_teachPlayerOldAngle.x) >= 20)
			|| (Mathf.Abs(m_teachPlayerNewAngel.y - m_teachPlayerOldAngle.y) >= 20))
		{
			return true;
		}

		return false;
	}

	private void SetShootNameLabel()
	{
		if (AimPanelActive)
		{
			string str = m_Player.getShootNameStr();
			// An empty string from the player hides the label; otherwise text and colour are
			// refreshed every frame.
			if (str.CompareTo(string.Empty) == 0)
			{
				if (m_ShootNameLabel.gameObject.activeSelf)
				{
					m_ShootNameLabel.gameObject.SetActive(false);
				}
			}
			else
			{
				if (!m_ShootNameLabel.gameObject.activeSelf)
					m_ShootNameLabel.gameObject.SetActive(true);

				m_ShootNameLabel.text = str;

				m_ShootNameLabel.color = m_Player.getShootNameColor();

				float percent = m_Player.getShootNamePercent();
				// Both -1 and 1 hide the progress bar, so it shows only for a partial value
				// between them.
				if (percent == -1f)
				{
					if (m_ShootNameSlider.gameObject.activeSelf)
					{
						m_ShootNameSlider.gameObject.SetActive(false);
					}
				}
				else if (percent == 1f)
				{
					if (m_ShootNameSlider.gameObject.activeSelf)
					{
						m_ShootNameSlider.gameObject.SetActive(false);
					}
				}
				else
				{
					if (!m_ShootNameSlider.gameObject.activeSelf)
					{
						m_ShootNameSlider.gameObject.SetActive(true);
					}
					m_ShootNameSlider.value = percent;
				}
			}
		}
		else
		{
			if (m_ShootNameLabel.gameObject.activeSelf)
			{
				m_ShootNameLabel.gameObject.SetActive(false);

				// 火箭子弹摄像机慢动作中反复换枪造成屏幕小图标异常
				m_Player.getShootNameStr();
			}
		}
	}

	public void alsoFire()
	{
		// Gun types 2 and 3 share the m_AlsoGunType2 animations; type 1 uses its own list, and any
		// other type plays nothing.
		if ((m_Player.getGunType() == enGunInfoType.Gun_Type_3) || (m_Player.getGunType() == enGunInfoType.Gun_Type_2))
		{
			foreach (AlsoFireAnima anima in m_AlsoTexture)
			{
				anima.fireAnima();
			}
		}
		else if (m_Player.getGunType() == enGunInfoType.Gun_Type_1)
		{
			foreach (AlsoFireAnima anima in m_AlsoTexture_Gun1)
			{
				anima.fireAnima();
			}
		}
	}

	public void openAim_Item()
	{
		m_Player.GunAim = true;
	}

	public void closeAim_Item()
	{
		m_Player.GunAim = false;
	}

	public bool setAimSlider
	{
		set
		{
			// Switching both box colliders makes the aim slider take or ignore touches without
			// hiding it.
			m_AimSliderBox_1.enabled = value;
			m_AimSliderBox_2.enabled = value;
		}
	}

	public void setAimBtnObj(bool aimControl)
	{
		// Exactly one of the open and close aim buttons is shown: close while aiming, open
		// otherwise.
		if (aimControl)
		{
			m_AimOpenBtnObj.SetActive(false);
			m_AimCloseBtnObj.SetActive(true);
		}
		else
		{
			m_AimOpenBtnObj.SetActive(true);
			m_AimCloseBtnObj.SetActive(false);
		}
	}

	public void setAimActive(bool aimControl)
	{
		// Only gun type 1 switches panels here; for other guns the call does nothing.
		if (m_Player.getGunType() == enGunInfoType.Gun_Type_1)
		{
			AimPanelActive = aimControl;
		}
	}

	/// <summary>
	/// The setter keeps the scope panel and the non-scope panel opposite to each other; the getter
	/// reads only the scope panel.
	/// </summary>
	private bool AimPanelActive
	{
		get
		{
			return m_AimPanel.activeSelf;
		}
		set
		{
			m_AimAlsoPanel.SetActive(!value);
			m_AimPanel.SetActive(value);
		}
	}

	public void aimSlider(float slider)
	{
		// The slider value goes to the player's zoom, and to the guide manager with the slider's
		// local-to-value vector when a guide is present.
		m_Player.SetGunAimSlider(slider);

		if (m_guideMan != null)
		{
			m_guideMan.setGunAimSlider(slider, m_AimSlider.LocalToValueVec, m_AimSlider);
		}
	}

	public void techAimSlider(float val)
	{
		// UIProgressBar.current is the bar whose callback is running, so this moves that bar as
		// well as setting the zoom.
		if (UIProgressBar.current != null)
		{
			UIProgressBar.current.value = val;
		}
		m_Player.SetGunAimSlider(val);
	}

	private void aimPress_CallBack(GameObject go, bool isPress)
	{
		if (isPress)
		{
			if (!m_isZooming)
			{
				m_isZooming = true;
			}
		}
		else
		{
			m_isZooming = false;
		}
	}

	public void setAimPress(string strLabel)
	{
		// A label of "2.0" is shown as "0.0x"; every other value is shown as given with "x"
		// appended.
		if (strLabel.Equals("2.0"))
		{
			strLabel = "0.0";
		}
		m_AimSlider.setAimLabel(strLabel + "x");
	}

	public void shoot_Item()
	{
		// Enemy alerting happens only when GunShoot reports a shot; the button art and held state
		// change even when it does not.
		if (m_Player.GunShoot())   // 开枪
		{
			// The first successful shot records where the player stood as the enemies' play point;
			// every successful shot marks the player as found and sets GameTime.playerShoot.
			if (!EnemyController.getInstance.m_enemyFindPlayer)
			{
				EnemyController.getInstance.isPlay = true;
				EnemyController.getInstance.m_playPoint = m_Player.transform.position;
			}

			EnemyController.getInstance.m_enemyFindPlayer = true;
			GameTime.playerShoot = true;
		}

		// The touch atlas shows the pressed look until shoot_over_Item sets the normal one back.
		m_ShootBtnSprite.atlas = m_ShootTouchAtlas;
		_isShoot_Item = true;
	}

	public void shootMusic()
	{
		// Switches to the fire clip at volume 0.45 only once, since it checks the current clip,
		// and only while the source's object is active.
		if (m_Music_Source.gameObject.activeSelf && m_Music_Source.clip != m_Music_Bg_fire)
		{
			m_Music_Source.clip = m_Music_Bg_fire;
			m_Music_Source.volume = 0.45f;
			if (PlayerPrefs.GetInt("bgMusic") == 0)
			{
				m_Music_Source.Play();
			}
		}
	}

	public void shoot_over_Item()
	{
		// Clearing the flag stops the per-frame auto-fire before the player is told the trigger
		// was released.
		_isShoot_Item = false;

		m_Player.GunShootOver();

		m_ShootBtnSprite.atlas = m_ShootAtlas;
	}

	public void shootItemUpdate()
	{
		// Held-button auto-fire: for main gun types 2 and 3, shoot_Item runs every frame while the
		// button is down and bullet time is off. Type 1 fires only on the press.
		if (_isShoot_Item && !isBulletCameraRun)
		{
			if ((Gun.getInstance.mainGunType == enGunInfoType.Gun_Type_2)
				|| (Gun.getInstance.mainGunType == enGunInfoType.Gun_Type_3))
			{
				shoot_Item();
			}
		}
	}

	public void change_Item()
	{
		// The aim slider goes back to its start position only when the gun change succeeds.
		if (m_Player.GunChange())
		{
			m_AimSlider.resetLocalToValue();
		}
	}

	private void setAlsoPanel(enGunInfoType gunType)
	{
		// Does nothing while the non-scope panel is hidden, so calls during the intro or the scope
		// view have no effect.
		if (m_AimAlsoPanel.activeSelf)
		{
			switch (gunType)
			{
				case enGunInfoType.Gun_Type_1:
					m_AlsoGunType1.gameObject.SetActive(true);
					m_AlsoGunType2.gameObject.SetActive(false);

					m_AimSliderObj.SetActive(true);
					m_AimSlider.gameObject.SetActive(true);
					break;
				case enGunInfoType.Gun_Type_2:
				case enGunInfoType.Gun_Type_3:
					m_AlsoGunType1.gameObject.SetActive(false);
					m_AlsoGunType2.gameObject.SetActive(true);
					{
						// An autoAim pref of 1 hides the aim slider and any other value shows it.
						// With no pref yet it is stored as 1 and the aim button panel is hidden,
						// leaving the slider as it was.
						if (PlayerPrefs.HasKey("autoAim"))
						{
							if (PlayerPrefs.GetInt("autoAim") == 1)
							{
								m_AimSliderObj.SetActive(false);
								m_AimSlider.gameObject.SetActive(false);

							}
							else
							{
								m_AimSliderObj.SetActive(true);
								m_AimSlider.gameObject.SetActive(true);
							}
						}
						else
						{
							PlayerPrefs.SetInt("autoAim", 1);
							m_AimBtnPanel.SetActive(false);
						}
					}
					break;
				default:
					Debug.Log("setAlsoPanel error!");
					break;
			}
		}
	}

	public void cartridge_Item()
	{
		m_Player.GunMagazines();
	}

	public void snooper_Item()
	{
		m_Player.useSnooper();
		// Using the snooper moves the player's recorded scene to the aim scene.
		JFPlayerData.Instance.m_playerInScene = GameScene.GameAimScene;
	}

	private void setPropVisable(enGunInfoType gunType)
	{
		switch (gunType)
		{
			case enGunInfoType.Gun_Type_1:
				// Outside map region 1 the props always change; inside it the snooper changes from
				// MapPrimary 1 and piercing from 14, and below those values the object keeps its
				// current state. Gun type 1 shows them and types 2 and 3 hide them.
				if (JFPlayerData.Instance.MapRegion != 1 || JFPlayerData.Instance.MapPrimary >= 1)
				{
					m_SnooperObj.SetActive(true);
				}
				if (JFPlayerData.Instance.MapRegion != 1 || JFPlayerData.Instance.MapPrimary >= 14)
				{
					m_PiercingObj.SetActive(true);
				}
				break;
			case enGunInfoType.Gun_Type_2:                         // 杀手2／3
			case enGunInfoType.Gun_Type_3:
				if (JFPlayerData.Instance.MapRegion != 1 || JFPlayerData.Instance.MapPrimary >= 1)
				{
					m_SnooperObj.SetActive(false);
				}
				if (JFPlayerData.Instance.MapRegion != 1 || JFPlayerData.Instance.MapPrimary >= 14)
				{
					m_PiercingObj.SetActive(false);
				}
				break;
			default:
				Debug.Log("setPropVisable error!");
				break;
		}

	}

	public void StartShow()
	{
		// Hides the play panels, shows the intro panel and stops time; Start_Item undoes all
		// three.
		m_AimPanel.SetActive(false);
		m_ResumePanel.SetActive(false);
		m_DeadPanelObj.SetActive(false);
		m_AimAlsoPanel.SetActive(false);
		m_PlayerPanel.SetActive(false);
		m_timeInfoPanel.SetActive(false);
		m_StartShowPanel.SetActive(true);

		JFPlayerData.Instance.m_playerInScene = GameScene.GameShowPersonScene;

		Time.timeScale = 0.0f;
	}

	public GameStartShow m_CameraStartShow;

	public void StartShowByEnemy(Transform enemyTransform)
	{
		// Runs only on the first call; the talk panel gets the enemy transform before the intro
		// camera starts on it.
		if (_isShow)
		{
			_isShow = false;
			if (m_StartShowPanel != null)
			{
				m_StartShowPanel.GetComponent<GameStartShowTalk>().m_obj = enemyTransform;
			}
			m_CameraStartShow.Show(enemyTransform);

		}

	}

	public void Start_Item()
	{
		// Time must run again before StartGame, since StartShow froze it.
		Time.timeScale = 1.0f;
		m_CameraStartShow.StopShow();
		StartGame();
		setAlsoPanel(Gun.getInstance.mainGunType);
		//获取角色的角度
		m_tmpPlayerRos = m_PlayerTransform.eulerAngles;

		JFPlayerData.Instance.m_playerInScene = GameScene.GameShootScene;

		// Touch input starts only after the working angles were seeded from the transform, so the
		// first drag continues from the intro's final facing.
		_isTouchUpdate = true;
		subscribeEvent();

		if (m_guideMan != null)
		{
			m_guideMan.m_inGame = true;
		}
	}

	private void StartGame()
	{
		m_AimPanel.SetActive(false);
		m_ResumePanel.SetActive(false);
		m_DeadPanelObj.SetActive(false);
		m_StartShowPanel.SetActive(false);

		// 初始化显示信息
		GameFunc.getInstance.ObjSetActive(m_UI_ShowMessageObj, false);     // 关闭显示信息界面

		m_AimAlsoPanel.SetActive(true);
		m_PlayerPanel.SetActive(true);
		m_timeInfoPanel.SetActive(true);

		UISprite change_sprite = m_ChangeObj.GetComponent<UISprite>();

		// The gun-change button is greyed and disabled when there is no second gun or the
		// KillMapGunUseNum pref is "true".
		if (JFPlayerData.Instance.getOhterGun() == null ||
			PlayerPrefs.GetString("KillMapGunUseNum").Equals("true"))    // 是否拥有勇士刀枪
		{
			change_sprite.color = new Color(0, 0, 0);
			m_ChangeButton.enabled = false;
		}
		else
		{
			change_sprite.color = new Color(1,1,1);
			m_ChangeButton.enabled = true;
		}

		MapType mapType = JFPlayerData.Instance.getStartGameType();
		// Daily maps also hide the props and always disable the change button; kill and money maps
		// play the start clip when the audioMusic pref is 0, and kill maps also hide the
		// FireInHome button.
		if (mapType == MapType.DailyMap)
		{
			// 每日试枪不显示穿透和火箭弹
			m_PropsObj.SetActive(false);

			// 每日试枪不显示切换zip
			change_sprite.color = new Color(0,0,0);
			m_ChangeButton.enabled = false;
		}
		else if (mapType == MapType.KillMap)
		{
			m_FireInHomeObj.SetActive(false);

			if (PlayerPrefs.GetInt("audioMusic") == 0)
			{
				if (m_Music_Start != null)
				{
					AudioSource.PlayClipAtPoint(m_Music_Start, this.transform.position,1.0f);
				}
			}
		}
		else if (mapType == MapType.MoneyMap)
		{
			if (PlayerPrefs.GetInt("audioMusic") == 0)
			{
				if (m_Music_Start != null)
				{
					AudioSource.PlayClipAtPoint(m_Music_Start, this.transform.position, 1.0f);
				}
			}
		}
	}

	public void PauseGame()
	{
		// The scope state and time scale are saved before any panel is hidden, because hiding the
		// scope panel changes what AimPanelActive reports.
		m_pauseAimActive = AimPanelActive;
		m_pauseTimeScale = Time.timeScale;

		m_AimPanel.SetActive(false);
		m_TimePanel.gameObject.SetActive(false);
		m_AimAlsoPanel.SetActive(false);
		m_PlayerPanel.SetActive(false);
		m_ResumePanel.SetActive(true);

		if (m_guide != null)
		{
			m_stateGuide = m_guide.activeSelf;
			m_guide.SetActive(false);
		}

		if (m_Music_Source != null)
		{
			// With music on the source is paused so ResumeGame continues the same position; with
			// music off it is stopped.
			if (PlayerPrefs.GetInt("bgMusic") == 0)
			{
				m_Music_Source.Pause();
			}
			else
			{
				m_Music_Source.Stop();
			}
		}

		Time.timeScale = 0.0f;
		System.GC.Collect();

		// Puts back the flag that ShowMessage clears, so the next pause_Item shows the pause ad
		// again.
		_pause = true;
	}

	public void ResumeGame()
	{
		m_Player.UpdatePropsNum();

		// Exactly one of the scope and non-scope panels returns, matching the state saved at
		// pause.
		if (m_pauseAimActive)
		{
			m_AimPanel.SetActive(true);
			m_AimAlsoPanel.SetActive(false);
		}
		else
		{
			m_AimPanel.SetActive(false);
			m_AimAlsoPanel.SetActive(true);
		}

		m_ResumePanel.SetActive(false);

		m_PlayerPanel.SetActive(true);
		m_TimePanel.gameObject.SetActive(true);

		// Restores the saved scale rather than 1, so a pause during slow motion resumes in slow
		// motion.
		Time.timeScale = m_pauseTimeScale;

		if (m_Music_Source != null)
		{
			if (PlayerPrefs.GetInt("bgMusic") == 0)
			{
				m_Music_Source.Play();
			}
			else
			{
				m_Music_Source.Stop();
			}
		}

		if (m_guide != null)
		{
			m_guide.SetActive(m_stateGuide);
		}
	}


	#region 游戏结束
	private GameOverControl _gameOverControl;
	private KillTaskGameOverControl _killTaskGameOver;
	private bool _isGameOver = true;
	private float _FailGameTime = -1;
	public void GameOver()
	{
		// A lost level (m_gameType 2) with sound on plays a random fail clip and returns; the end
		// sequence then starts 1.5 seconds later from GameOverUpdate. Each such call sets the
		// deadline again.
		if (GameDataControl.getInstance.m_gameType == 2 && PlayerPrefs.GetInt("audioMusic") == 0)		// 游戏失败
		{
			_FailGameTime = Time.time + 1.5f;
			int nIndex = UnityEngine.Random.Range(0, m_FailAudios.Length);
			float maxVolume = 0.8f;
			// Clip index 0 plays at full volume, index 2 at 0.65 and any other index at 0.8.
			if (nIndex == 0)
			{
				maxVolume = 1;
			}
			else if (nIndex == 2)
			{
				maxVolume = 0.65f;
			}

			AudioSource.PlayClipAtPoint(m_FailAudios[nIndex], this.transform.position, maxVolume);
			return;
		}

		if (_isGameOver)
		{
			_isGameOver = false;
			GameOverFunc();
		}
	}

	private void GameOverUpdate()
	{
		// Runs the delayed end sequence once the fail clip's deadline has passed, then disarms
		// both the guard and the deadline.
		if (_isGameOver)
		{
			if (_FailGameTime != -1f)
			{
				if (_FailGameTime < Time.time)
				{
					_isGameOver = false;
					_FailGameTime = -1;
					GameOverFunc();
				}
			}
		}
	}

	private void GameOverFunc()
	{
		// StopPlay with the default type hides the play panels and ends the player's turn without
		// starting bullet time.
		StopPlay();
		Player.getInstance.isPauseSnooper = true;

		foreach (Enemy enemy in EnemyController.getInstance.Enemies.Values)
		{
			if (enemy != null && enemy.gameObject != null)
			{
				// Enemies are deactivated, not destroyed, while the bullet parents below are
				// destroyed with all their bullets.
				enemy.gameObject.SetActive(false);
			}
		}

		// 销毁敌人子弹
		GameObject.Destroy(m_EmemiesObj);
		// 销毁玩家子弹
		GameObject.Destroy(Gun.getInstance.m_BulletParent.gameObject);

		GameOverShow(JFPlayerData.Instance.getStartGameType());

		// m_gameType 1 counts as a win and 2 as a loss for the statistics; other values are not
		// counted.
		if (GameDataControl.getInstance.m_gameType == 1)		// 此关成功了
		{
			// 统计关卡成功数
			TSingleton<CollectData>.Instance.sucGame();
		}
		else if (GameDataControl.getInstance.m_gameType == 2)		// 此关失败了
		{
			// 统计关卡失败数
			TSingleton<CollectData>.Instance.faildGame();
		}

		if (m_Music_Source.isPlaying)
		{
			m_Music_Source.Stop();
		}
	}

	private void GameOverShow(MapType type)
	{
		// Kill maps use their own result panel; both kinds are created under m_UIRoot on first use
		// and reused after.
		if (type == MapType.KillMap)
		{
			if (m_UI_KillGameOverPanelObj == null)
			{
				m_UI_KillGameOverPanelObj = GameObject.Instantiate(m_KillGameOverPanelObj, Vector3.zero, Quaternion.identity) as GameObject;
				m_UI_KillGameOverPanelObj.transform.parent = m_UIRoot;
				m_UI_KillGameOverPanelObj.transform.localScale = Vector3.one;
				m_UI_KillGameOverPanelObj.transform.localPosition = Vector3.zero;

				_killTaskGameOver = m_UI_KillGameOverPanelObj.GetComponent<KillTaskGameOverControl>();
			}

			GameFunc.getInstance.ObjSetActive(m_UI_KillGameOverPanelObj, true);

			_killTaskGameOver.GameOverAnimationRun(GameDataControl.getInstance.m_gameType);
		}
		else
		{
			if (m_UI_GameOverPanelObj == null)
			{
				m_UI_GameOverPanelObj = GameObject.Instantiate(m_GameOverPanelObj, Vector3.zero, Quaternion.identity) as GameObject;
				m_UI_GameOverPanelObj.transform.parent = m_UIRoot;
				m_UI_GameOverPanelObj.transform.localScale = Vector3.one;
				m_UI_GameOverPanelObj.transform.localPosition = Vector3.zero;

				_gameOverControl = m_UI_GameOverPanelObj.GetComponent<GameOverControl>();
			}

			showGameList_2();
			ShowVideo();
			GameFunc.getInstance.ObjSetActive(m_UI_GameOverPanelObj, true);

			_gameOverControl.GameOverAnimationRun(GameDataControl.getInstance.m_gameType);
		}
	}

	public void ShowVideo()
	{

		// Counts finished levels: with EndofCheckpointVidie at 3, every third non-kill-map result
		// shows a video ad and the count restarts. A value of 0 or below turns it off.
		if (Global.EndofCheckpointVidie> 0)
		{
			Global.lvCount += 1;
			if (Global.lvCount == Global.EndofCheckpointVidie)
			{
				Global.lvCount = 0;
				Debug.Log("EndofCheckpointVidie"+Global.EndofCheckpointVidie);
				AdsManager.ShowVideoAds_Sdk();
			}
		}
	}

	#endregion

	private Vector3 _StopPlayPos = Vector3.zero;
	private bool _isStopPlayPosSet;
	private bool _isBulletCameraRun;

	public void StopPlay(int nType = 0)
	{
		// Shared by game over and bullet time: touch stops and all play panels hide before the
		// player is told the game is over.
		_isTouchUpdate = false;

		m_AimPanel.SetActive(false);
		m_AimAlsoPanel.SetActive(false);
		m_PlayerPanel.SetActive(false);
		m_ResumePanel.SetActive(false);
		m_timeInfoPanel.SetActive(false);
		m_Player.GameOver();

		if (nType == 1)    // 子弹时间
		{
            BulletCameraRun();

			// With no target set yet, the last enemy in the dictionary whose m_count is 0 becomes
			// the bullet-camera target.
			if (_StopPlayPos == Vector3.zero)
			{
				foreach (Enemy enemy in EnemyController.getInstance.Enemies.Values)
				{
					if (enemy.m_count == 0)
					{
						_StopPlayPos = enemy.transform.position;
					}
				}
			}

			m_BombCamera.BombCameraRun(_StopPlayPos, m_mainCamera.transform);
		}
	}

	/// <summary>
	/// 设置子弹时间摄像机要跟随的目标坐标
	/// </summary>
	/// <param name="StopPos">摄像机目标的坐标</param>
	/// <param name="isForce">指定目标，不再根据最近的敌人计算</param>
	public void SetStopPlayPos(Vector3 StopPos, bool isForce = false)
	{
		// Ordinary calls replace the target only until a forced call has locked it; a forced call
		// always replaces it and keeps the lock.
		if (!_isStopPlayPosSet)
		{
			_StopPlayPos = StopPos;
		}

		if (isForce)
		{
			_isStopPlayPosSet = true;
			_StopPlayPos = StopPos;
		}
	}

	public bool isBulletCameraRun
	{
		get { return _isBulletCameraRun; }
	}
	/// <summary>
	/// 子弹时间情况开始
	/// </summary>
	public void BulletCameraRun()
	{
		//移除掉瞄准镜界面上得按钮,射击按钮,对讲机按钮,换枪按钮,暂停按钮
		m_PlayerPanel.SetActive(false);
		//移除敌人时间和关卡时间
		m_timeInfoPanel.SetActive(false);
		//移除镜头上方的瞄准选项
		m_AimPanel.SetActive(false);
		//移出瞄准镜界面上的消音器，退出瞄准镜
		m_AimAlsoPanel.SetActive(false);
		m_UISignsParent.gameObject.SetActive(false);

		if (m_guide != null)
		{
			m_guide.SetActive(false);
		}

		// The player's bullet-time handling runs after every HUD layer is hidden; clearing
		// _isShoot_Item stops auto-fire, and the flag set next also blocks it and the blood
		// overlays.
		m_Player.BulletCameraRun();

		// 主控杀人游戏子弹时间中也可点击射击
		_isShoot_Item = false;

		_isBulletCameraRun = true;    // 子弹摄像机镜头开始
	}

	public void BulletCameraOver()
	{
		// Ending bullet time only changes GameControl's status to gameover.
		GameControl.getInstance.GameStatus = GameControl.enGameStatus.gameover;
	}


	/// <summary>
	/// When true, pause_Item also shows the pause interstitial ad; ShowMessage clears it so its own
	/// pause shows none.
	/// </summary>
	public bool _pause = true;

    #region 游戏暂停
    public void pause_Item()
    {
        Debug.Log("game pause");
        if (_pause)
            AdsManager.ShowIntervalAds(eAdPos.pause, null);

        // Only a playing game can be paused and only a paused one resumed; other states are left
        // as they are.
        if (GameControl.getInstance.GameStatus == GameControl.enGameStatus.play)
        {
            GameControl.getInstance.GameStatus = GameControl.enGameStatus.pause;
        }
    }

    public void resume_Item()
    {
        if (GameControl.getInstance.GameStatus == GameControl.enGameStatus.pause)
        {
            GameControl.getInstance.GameStatus = GameControl.enGameStatus.play;
        }
    }

    public void restart_Item()
    {
        // A restart counts as a failed game before the new attempt is checked.
        TSingleton<CollectData>.Instance.faildGame();
        bool ret = JFPlayerData.Instance.startGame(JFPlayerData.Instance.getStartGameType(),
            JFPlayerData.Instance.getStartGameReg(), JFPlayerData.Instance.getStartGameLevel(), false);
        // startGame returning false means the attempt could not start: daily maps show a message,
        // other maps show the energy tip panel.
        if (ret)
        {
            if (JFPlayerData.Instance.m_showUseGoodsAlert)
            {
                // With the item alert due and the player past region 1 or past MapPrimary 7, both
                // result panels close and a tip panel opens whose end callback runs restartGame.
                if (JFPlayerData.Instance.MapRegion > 1 || JFPlayerData.Instance.MapPrimary > 7)
                {
                    GameFunc.getInstance.ObjSetActive(m_UI_GameOverPanelObj, false);     // 关闭失败界面
                    GameFunc.getInstance.ObjSetActive(m_UI_KillGameOverPanelObj, false);
                    int nMapID = 0;
                    nMapID = JFPlayerData.Instance.getStartMapAlertType();

                    ShowCyvobex_1();
                    m_UI_CyvobexTishiObj.GetComponentInChildren<CyvobexTishi>().setMessage(nMapID - 1);
                    m_UI_CyvobexTishiObj.GetComponentInChildren<CyvobexTishi>().m_endCallBack = restartGame;
                }
                else
                {
                    if (JFPlayerData.Instance.getStartGameType() == MapType.DailyMap)
                    {
                        // Daily maps roll a new gun level before every restart path.
                        JFPlayerData.Instance.randDailyGunLevel(true);
                    }
                    restartGame();
                }
            }
            else
            {
                if (JFPlayerData.Instance.getStartGameType() == MapType.DailyMap)
                {
                    JFPlayerData.Instance.randDailyGunLevel(true);
                }
                restartGame();
            }
        }
        else
        {
            if (JFPlayerData.Instance.getStartGameType() == MapType.DailyMap)
            {
                ShowMessage(StringManage.str_alert_lowDailyEnter, 4);
            }
            else
            {
                if (m_UI_EnergyTishi == null)
                {
                    m_UI_EnergyTishi = GameObject.Instantiate(m_EnergyTishi, Vector3.zero, Quaternion.identity) as GameObject;
                    m_UI_EnergyTishi.transform.parent = UICamera.transform.parent;
                    m_UI_EnergyTishi.transform.localScale = Vector3.one;
                    m_UI_EnergyTishi.transform.localPosition = Vector3.zero;
                }

                GameFunc.getInstance.ObjSetActive(m_UI_EnergyTishi, true);
            }
        }
    }

    public void restartGame()
    {
        resume_Item();
        Time.timeScale = 1.0f;
        // Fixed steps follow the time scale, 0.02 seconds at scale 1.
        Time.fixedDeltaTime = 0.02f * Time.timeScale;

        TSingleton<CollectData>.Instance.playGame();

        // 第一关  就直接死，提示
        if (JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary == 1)
        {
            // On region 1, MapPrimary 1, guide step 4 still at 0 sets the small guide to "0"
            // before the reload.
            if (JFPlayerData.Instance.getGuideByIndex(4) == 0)
            {
                // FireInHome
                JFPlayerData.Instance.setSmallGuide("0");
            }
        }

        // talkingData 统计游戏关卡失败次数
        string str_id = string.Empty;
        string str_name = string.Empty;
        // Analytics ids are region, map type number and level joined by dashes; daily maps use
        // region and "-4", and kill maps always put "1" in place of the region. An unlisted map
        // type sends empty strings.
        switch (JFPlayerData.Instance.getStartGameType())
        {
            case MapType.MainMap:
                {
                    str_id = JFPlayerData.Instance.getStartGameReg() + "-" + (int)JFPlayerData.Instance.getStartGameType() + "-" + JFPlayerData.Instance.getStartGameLevel();
                    str_name = "0主线任务 " + JFPlayerData.Instance.getStartGameReg() + "-" + JFPlayerData.Instance.getStartGameLevel();
                }
                break;
            case MapType.DailyMap:
                {
                    str_id = JFPlayerData.Instance.getStartGameReg() + "-4";
                    str_name = "1每日试枪 " + JFPlayerData.Instance.getStartGameReg();
                }
                break;
            case MapType.MoneyMap:
                {
                    str_id = JFPlayerData.Instance.getStartGameReg() + "-" + (int)JFPlayerData.Instance.getStartGameType() + "-" + JFPlayerData.Instance.getStartGameLevel();
                    str_name = "2悬赏行动 " + JFPlayerData.Instance.getStartGameReg() + "-" + JFPlayerData.Instance.getStartGameLevel();
                }
                break;
            case MapType.KillMap:
                {
                    str_id = "1" + "-" + (int)JFPlayerData.Instance.getStartGameType() + "-" + JFPlayerData.Instance.getStartGameLevel();
                    str_name = "3狂暴行动 " + JFPlayerData.Instance.getStartGameLevel();
                }
                break;
            case MapType.SnipMap:
                {
                    str_id = JFPlayerData.Instance.getStartGameReg() + "-" + (int)JFPlayerData.Instance.getStartGameType() + "-" + JFPlayerData.Instance.getStartGameLevel();
                    str_name = "4暗杀行动 " + JFPlayerData.Instance.getStartGameReg() + "-" + JFPlayerData.Instance.getStartGameLevel();
                }
                break;
        }

        TDGAMission.OnBegin(str_id);

        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add(str_id, str_name);                               // 记录当前关卡分类
        TalkingDataGA.OnEvent("GameLevel", dic);

        // 加载游戏地图场景
        if (JFPlayerData.Instance.getStartGameType() == MapType.DailyMap)
        {
            // A daily gun of type 3 loads Scene_Daily with _level "2"; any other daily gun loads
            // Scene_KillMap with _level "1". Other map types reload the current scene.
            if (JFPlayerData.Instance.getDailyGun().m_gunType == 3)
            {
                g_LoadName._LoadName = "Scene_Daily";
                PlayerPrefs.SetString("_level", "2");
            }
            else
            {
                g_LoadName._LoadName = "Scene_KillMap";
                PlayerPrefs.SetString("_level", "1");
            }
        }
        else
        {
            g_LoadName._LoadName = Application.loadedLevelName;
        }

        // The loading scene reads g_LoadName._LoadName to pick the scene that follows.
        Application.LoadLevel("LoadingScene");
    }

    public void quit_Item()
    {
        // Quitting this way counts as a failed game; quit_1_Item alone does not.
        TSingleton<CollectData>.Instance.faildGame();
        quit_1_Item();
    }

    public void quit_1_Item()       // 退出，选择关卡
    {
        resume_Item();
        Time.timeScale = 1.0f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;

        // Leaving a kill map stores _switchIn 2 for the menu scene; leaving a daily map rolls a
        // new gun level without forcing it.
        if (JFPlayerData.Instance.getStartGameType() == MapType.KillMap)
        {
            PlayerPrefs.SetInt("_switchIn", 2);     // 杀手游戏退出先进游戏中心
        }
        else if (JFPlayerData.Instance.getStartGameType() == MapType.DailyMap)
        {
            JFPlayerData.Instance.randDailyGunLevel(false);
        }

        g_LoadName._LoadName = "SwitchUIScene";
        UISwitchInputControl.bFromBattle = true;
        Application.LoadLevel("LoadingScene");
    }

    public void quit_2_Item()
    {
        // Stores _switchIn 1, then clears the gun, player, game control and this HUD before the
        // loading scene starts.
        TSingleton<CollectData>.Instance.faildGame();
        resume_Item();
        Time.timeScale = 1.0f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;

        PlayerPrefs.SetInt("_switchIn", 1);     // 杀手游戏退出发送过界面
        cleanAll();
        g_LoadName._LoadName = "SwitchUIScene";
        UISwitchInputControl.bFromBattle = true;
        Application.LoadLevel("LoadingScene");
    }

    private void cleanAll()
    {
        // Each singleton clears itself before this HUD nulls its references; unused assets are
        // then unloaded.
        Gun.getInstance.clean();
        Player.getInstance.clean();
        GameControl.getInstance.clean();

        clean();

        Resources.UnloadUnusedAssets();
    }

    private void clean()
    {
        // Set first so Update stops before any reference is nulled; after this most members of the
        // class cannot be used.
        _isCleanAll = true;
        m_PlayerTransform = null;
        // Nulling UICamera also stops every panel spawn below that parents to it.
        UICamera = null;
        m_UISignsParent = null;
        m_CameraStartShow = null;
        m_BombCamera = null;
        m_mainCamera = null;
        m_AimPanel = null;
        m_AimDistaneLabel = null;
        m_ShootNameLabel = null;
        m_ShootNameSlider = null;
        m_AimAlsoPanel = null;
        m_AimOpenBtnObj = null;
        m_AimCloseBtnObj = null;
        m_AlsoGunType1 = null;
        m_AlsoGunType2 = null;
        m_AlsoTexture.Clear();
        m_AlsoTexture_Gun1.Clear();
        m_ShootBtnSprite = null;
        m_ShootAtlas = null;
        m_ShootTouchAtlas = null;
        m_PlayerPanel = null;
        m_ResumePanel = null;
        m_timeInfoPanel = null;
        m_StartShowPanel = null;
        m_CartridgeLabel = null;
        m_DetailTexture = null;
        m_AimControlButton = null;
        m_SnooperObj = null;
        m_PiercingObj = null;
        m_DeadPanelObj = null;
        m_DeadAnimation = null;
        m_DeadTexturePanel = null;
        m_Move_Left = null;
        m_Move_Right = null;
        m_Left_Btn = null;
        m_Right_Btn = null;
        m_AimSliderLabel = null;
        m_AimSliderBox_1 = null;
        m_AimSliderBox_2 = null;
        m_BuyPanelObj = null;
        m_UI_BuyPanelObj = null;
        m_BuyPanelManage = null;

        m_Music_Bg_nomal = null;
        m_Music_Bg_fire = null;
        m_Music_Dead_fire = null;
        m_Music_Source = null;

        m_EnergyTishi = null;
        m_UI_EnergyTishi = null;

        m_TimePanel = null;
        m_gunLoad = null;

        m_PropsObj = null;
        m_ChangeObj = null;
        m_FireInHomeObj = null;

        m_EmemiesObj = null;

        m_EnemyShootBlood = null;

        m_guideMan = null;
        m_guide = null;

        m_killTypeShow = null;
        m_ShowMessage = null;
        m_ShowMessageObj = null;
        m_UI_ShowMessageObj = null;
        m_PropEffect = null;

        _instance = null;
    }

    public void paodan_item()
    {
        // If the FireInHome prop cannot be used the shop opens at item 1; otherwise the first
        // living enemy becomes the bullet-camera target unless one is locked, and the enemies are
        // alerted as for a shot.
        if (!m_Player.useFireInHome())
        {
            BuyProps(1);
        }
        else
        {
            foreach (Enemy enemy in EnemyController.getInstance.Enemies.Values)
            {

                if (enemy && enemy.m_enemyHealth.Blood > 0)
                {
                    SetStopPlayPos(enemy.transform.position);
                    break;
                }
            }

            if (!EnemyController.getInstance.m_enemyFindPlayer)
            {
                EnemyController.getInstance.isPlay = true;
                EnemyController.getInstance.m_playPoint = m_Player.transform.position;
            }

            EnemyController.getInstance.m_enemyFindPlayer = true;
            GameTime.playerShoot = true;
        }
    }

    public void Dead()
    {
        // Touch and auto-fire stop before the player's own game-over and death steps run, then the
        // dead panel and its animation start.
        _isTouchUpdate = false;
        _isShoot_Item = false;
        m_Player.GameOver();
        m_Player.Dead();

        m_AimPanel.SetActive(false);
        m_AimAlsoPanel.SetActive(false);
        m_PlayerPanel.SetActive(false);
        m_ResumePanel.SetActive(false);
        m_timeInfoPanel.SetActive(false);
        m_DeadPanelObj.SetActive(true);

        m_DeadAnimation.runAnimation();
    }

    public void setDeadTexture(float value)
    {
        // Values of 0.7 and above are ignored, so the overlay stays at the last value below 0.7.
        if (value < 0.7f)
        {
            m_DeadTexturePanel.alpha = value;
        }
    }

    public void setGunInfoType(GunInfo mainGunInfo)
    {
        // The prop buttons, the non-scope panel and the detail image follow the new main gun's
        // type and texture.
        setPropVisable(mainGunInfo.m_GunInfo_Type);
        setAlsoPanel(mainGunInfo.m_GunInfo_Type);
        setChangeTexture(mainGunInfo.m_GunInfo_Texture);
    }

    private void setChangeTexture(Texture textrue)
    {
        m_DetailTexture.mainTexture = textrue;
    }

    #region 论坛IOS瞄准屏幕问题
    public GameObject UIwatchreward;
    public Camera UICamera;
    public int DaojuID;
    private GameObject m_UI_CyvobexTishiObj;
    private void ShowCyvobex_1()          // 游戏主控制器准备显示提示界面
    {
        // Created under m_UIRoot on first use and reused after; restart_Item sets its message and
        // end callback after this call.
        if (m_UI_CyvobexTishiObj == null)
        {
            m_UI_CyvobexTishiObj = GameObject.Instantiate(m_CyvobexTishiObj, Vector3.zero, Quaternion.identity) as GameObject;
            m_UI_CyvobexTishiObj.transform.parent = m_UIRoot;
            m_UI_CyvobexTishiObj.transform.localScale = Vector3.one;
            m_UI_CyvobexTishiObj.transform.localPosition = Vector3.zero;
        }

        if (m_UI_CyvobexTishiObj != null)
        {
            m_UI_CyvobexTishiObj.SetActive(true);                            // 打开提示界面
        }
    }
    private void WatchVideoGet(int id)
    {
        // Stores the item id and opens the reward panel only when that panel is assigned.
        if (UIwatchreward!=null)
        {
            DaojuID = id;
            UIwatchreward.SetActive(true);
        }
    }

    #endregion
    #endregion

    #region 瞄准镜使用道具
    public void piercing_Item()
    {
        if (!m_Player.openPiercing())
        {
            BuyProps(2);
        }
    }

    public void slow_Item()
    {
        if (!m_Player.useSlow())
        {
            BuyProps(3);
        }
    }

    public void Spotter_Item()
    {
        if (!m_Player.useSpotter())
        {
            BuyProps(4);
        }
    }

    public void BuyProps_Item()
    {
        BuyProps(5, true);
    }

    /// <summary>
    /// Shop entry for the prop buttons: ids 1 to 4 come from FireInHome, piercing, slow and spotter
    /// when they cannot be used, and 5 from the shop button. The panel is made once and reused.
    /// </summary>
    private void BuyProps(int nId, bool bstart = false)
    {
        if (m_UI_BuyPanelObj == null)
        {
            m_UI_BuyPanelObj = GameObject.Instantiate(m_BuyPanelObj, Vector3.zero, Quaternion.identity) as GameObject;
            m_UI_BuyPanelObj.transform.parent = UICamera.transform.parent;
            m_UI_BuyPanelObj.transform.localScale = Vector3.one;
            m_UI_BuyPanelObj.transform.localPosition = Vector3.zero;
        }

        GameFunc.getInstance.ObjSetActive(m_UI_BuyPanelObj, true);

        if (m_BuyPanelManage == null)
        {
            m_BuyPanelManage = m_UI_BuyPanelObj.GetComponent<BuyItemManage>();
        }

        // While Global.bStartLiBaoControl is set the shop shows its alert instead of the item's
        // details.
        if (Global.bStartLiBaoControl)
        {
            m_BuyPanelManage.setAlert();
        }
        else
        {
            m_BuyPanelManage.setInfo(nId);
        }
    }
    #endregion

    #region 左右移动
    /// <summary>
    /// 0 is idle, 1 is moving left and 2 is moving right.
    /// </summary>
    private int _MoveNum = 0;
    private void Left_Item(GameObject go, bool isPress)
    {
        // The first button pressed wins while the other is ignored, and releasing either button
        // stops movement.
        if (_MoveNum == 0)
        {
            _MoveNum = 1;
        }

        if (!isPress)
        {
            _MoveNum = 0;
        }
    }

    private void Right_Item(GameObject go, bool isPress)
    {
        if (_MoveNum == 0)
        {
            _MoveNum = 2;
        }
        if (!isPress)
        {
            _MoveNum = 0;
        }
    }

    /// <summary>
    /// 上下左右移动按钮获取
    /// </summary>
    private void MoveTouchUpdate()
    {
        // _fTimeMove runs from 0 at m_Move_Right to 1 at m_Move_Left in steps of 0.015 per frame;
        // from the middle at 0.5 the left end takes about 34 frames. Vector3.Lerp clamps its
        // factor, so a small overshoot past 0 or 1 stays at the end point.
        if (_MoveNum == 1)
        {
            if (_fTimeMove < 1)
            {
                _fTimeMove += 0.015f;
            }
            m_PlayerTransform.position = Vector3.Lerp(m_Move_Right.position, m_Move_Left.position, _fTimeMove);
        }
        else if (_MoveNum == 2)
        {
            if (_fTimeMove > 0)
            {
                _fTimeMove -= 0.015f;
            }
            m_PlayerTransform.position = Vector3.Lerp(m_Move_Right.position, m_Move_Left.position, _fTimeMove);
        }
    }

    private float _fTimeMove = 0.5f;
    #endregion

    public void setTimeType(float GameTime)        // 显示时间
    {
        // Time type 1 shows the given game time, type 2 the enemies' game time, and any other type
        // shows 0.
        int nTimeType = JFPlayerData.Instance.getMapTimeType();
        float fSetTime = 0f;
        if (nTimeType == 1)
        {
            fSetTime = GameTime;
        }
        else if (nTimeType == 2)
        {
            fSetTime = EnemyController.getInstance.getGameTime();
        }

        m_TimePanel.setTimeType(nTimeType, fSetTime);
    }

    public void setLoadTime(float time)        // 显示子弹装载时间
    {
        m_gunLoad.setLoad(time);
    }

    #region  敌人攻击显示血迹
    public void EnemyShootBlood(Transform enemyTransform)
    {
        // Not shown during bullet time; Random.Range(0, 10) gives 0 to 9, so the test passes for 5
        // of 10 values.
        if (!_isBulletCameraRun)
        {
            // 只显示50％
            if (UnityEngine.Random.Range(0, 10) <= 4)
            {
                if (m_EnemyShootBlood != null)
                {
                    GameObject obj = GameObject.Instantiate(m_EnemyShootBlood) as GameObject;

                    obj.transform.parent = UICamera.transform;

                    // 显示位置设置
                    Vector3 screenVec = m_mainCamera.WorldToScreenPoint(enemyTransform.position);
                    Vector3 worldVec = UICamera.ScreenToWorldPoint(screenVec);
                    worldVec.z = 0;
                    float angle = Mathf.Rad2Deg * Mathf.Atan2(worldVec.y - UICamera.transform.position.y,
                        worldVec.x - UICamera.transform.position.x);
                    // The atan2 angle from the UI camera to the enemy's point, turned by 180
                    // degrees, becomes the overlay's z rotation.
                    angle += 180.0f;

                    Vector3 tmpVec = Vector3.zero;
                    // Random offset near the UI camera: x from 0 to 19 and y from -5 to 4, since
                    // the integer Random.Range excludes its upper bound.
                    tmpVec.x = UnityEngine.Random.Range(0, 20);
                    tmpVec.y = UnityEngine.Random.Range(-5, 5);
                    obj.transform.localPosition = tmpVec;

                    // 大小设置
                    tmpVec.x = 1;
                    tmpVec.y = 1;
                    tmpVec.z = 1;
                    obj.transform.localScale = tmpVec;

                    // 角度设置
                    tmpVec.x = 0;
                    tmpVec.y = 0;
                    tmpVec.z = angle;
                    obj.transform.localEulerAngles = tmpVec;
                }
            }
        }
    }
    #endregion

    public void KillTypeShow(int _enemyDeathType)
    {
        m_killTypeShow.createNew(_enemyDeathType);
    }

    #region 显示提示框
    public void ShowMessage(string str, int nSwitch = 1, int nMoneyType = 0)
    {
        // Each message pauses the game without the pause ad; with nSwitch 1 the game resumes when
        // the message closes, and with other values resuming is left to whoever set the buttons.
        _pause = false;
        pause_Item();

        if (m_UI_ShowMessageObj == null)
        {
            m_UI_ShowMessageObj = GameObject.Instantiate(m_ShowMessageObj, Vector3.zero, Quaternion.identity) as GameObject;
            m_UI_ShowMessageObj.transform.parent = UICamera.transform.parent;
            m_UI_ShowMessageObj.transform.localScale = Vector3.one;
            m_UI_ShowMessageObj.transform.localPosition = Vector3.zero;
        }

        GameFunc.getInstance.ObjSetActive(m_UI_ShowMessageObj, true);

        if (m_ShowMessage == null)
        {
            m_ShowMessage = m_UI_ShowMessageObj.GetComponent<ShowMessage>();
        }

        m_ShowMessage.setString(str, nMoneyType);
        m_ShowMessage.switchButton(nSwitch);

        if (nSwitch == 1)
        {
            m_ShowMessage.m_endCallBack = resume_Item;
        }
    }
    #endregion

    #region 道具使用后效果
    public void setPropEffect(bool isOpen, int nStatus)
    {
        if (!isOpen)
        {
            m_PropEffect.closeEffect(nStatus);
        }
        else
        {
            m_PropEffect.openEffect(nStatus);
        }
    }
    #endregion

    #region 加载界面
    public void showLoading()
    {
        // The loading panel is made under m_UIRoot on first use and only shown or hidden
        // afterwards.
        if (m_UI_LoadingObj == null)
        {
            m_UI_LoadingObj = GameObject.Instantiate(m_LoadingObj, Vector3.zero, Quaternion.identity) as GameObject;
            m_UI_LoadingObj.transform.parent = m_UIRoot;
            m_UI_LoadingObj.transform.localScale = Vector3.one;
            m_UI_LoadingObj.transform.localPosition = Vector3.zero;
        }

        GameFunc.getInstance.ObjSetActive(m_UI_LoadingObj, true);
    }

    public void closeLoading()
    {
        GameFunc.getInstance.ObjSetActive(m_UI_LoadingObj, false);
    }
    #endregion

    #region 检查心跳音乐停止播放
    public void heartBeatUpdate()
    {
        // Checked every frame: the heartbeat loops at volume 0.5, at pitch 1.4 once the enemies
        // have found the player, and audio stops as soon as the gun reports no heartbeat.
        if (Gun.getInstance.getHeartBeat())
        {
            float fPitch = 1.0f;

            if (EnemyController.getInstance.m_enemyFindPlayer)   // 跑动的声音
            {
                fPitch = 1.4f;
            }

            GameAudioControl.getInstance.PlayMusic(m_Music_HeartBeat, 0.5f, true, fPitch);
        }
        else
        {
            GameAudioControl.getInstance.StopPlay();
        }
    }
    #endregion

    #region 计费点触类
    private PayPanel _PayPanelManage;

    private LibaoGameOver _LibaoGameOver;

    public void UIS_PayItem(int nID, int nNum)
    {
        // The pay panel is made once under the UI camera's parent; each call shows it and passes
        // the item id and count.
        if (m_UI_PayObj == null)
        {
            m_UI_PayObj = GameObject.Instantiate(m_PayObj, Vector3.zero, Quaternion.identity) as GameObject;
            m_UI_PayObj.transform.parent = UICamera.transform.parent;
            m_UI_PayObj.transform.localScale = Vector3.one;
            m_UI_PayObj.transform.localPosition = Vector3.zero;

            _PayPanelManage = m_UI_PayObj.GetComponent<PayPanel>();
        }

        GameFunc.getInstance.ObjSetActive(m_UI_PayObj, true);

        _PayPanelManage.setPayPanelInfo(nID, nNum);
    }

    public void UIS_GameOverLibao()
    {
        // The result panel closes first; a new reward panel is made on every call when the prefab
        // is set.
        GameFunc.getInstance.ObjSetActive(m_UI_GameOverPanelObj, false);
        if (m_GameOverLibaoObj != null)
        {
            m_UI_GameOverLibaoObj = GameObject.Instantiate(m_GameOverLibaoObj, Vector3.zero, Quaternion.identity) as GameObject;
            m_UI_GameOverLibaoObj.transform.parent = UICamera.transform.parent;
            m_UI_GameOverLibaoObj.transform.localScale = Vector3.one;
            m_UI_GameOverLibaoObj.transform.localPosition = Vector3.zero;

            _LibaoGameOver = m_UI_GameOverLibaoObj.GetComponent<LibaoGameOver>();
        }

        GameFunc.getInstance.ObjSetActive(m_UI_GameOverLibaoObj, true);
    }
    #endregion

    #region 交叉推广
    public GameObject m_GameListObj;
    private GameObject m_UI_GameListObj;
    private GameList_1Manage _GameListManage;

    public void JumpClick()
    {
        showGameList();
    }

    public void showGameList()
    {
        Debug.Log("====场景=====交叉推广====== 1");
        gameListInstant();
        _GameListManage.Init(1, true);
    }

    public void showGameList_2()
    {
    }

    public void CloseGameList_2()
    {
    }

    private void gameListInstant()
    {
        // The game list panel is made once, and its manager is looked up in the panel's children
        // on the first call.
        if (m_UI_GameListObj == null)
        {
            m_UI_GameListObj = GameObject.Instantiate(m_GameListObj, Vector3.zero, Quaternion.identity) as GameObject;
            m_UI_GameListObj.transform.parent = UICamera.transform.parent;
            m_UI_GameListObj.transform.localScale = Vector3.one;
            m_UI_GameListObj.transform.localPosition = Vector3.zero;
        }

        GameFunc.getInstance.ObjSetActive(m_UI_GameListObj, true);

        if (_GameListManage == null)
        {
            _GameListManage = m_UI_GameListObj.GetComponentInChildren<GameList_1Manage>();
        }
    }
    #endregion
}
