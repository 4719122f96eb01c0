/*
 * Runs the player side of a shooting game. It forwards aim, fire, reload and gun-switch calls to
 * the Gun singleton. It also runs five power-ups (piercing, slow, spotter, a timed BornBomb flag
 * and a one-use snooper) with their counters, sliders and buttons. Each use method spends a charge
 * through JFPlayerData, sets a deadline and changes UI state, and the matching update method
 * called from Update ends the effect and undoes those changes. Enemy markers and health bars are
 * projected from world positions onto the UI camera every frame, and Update does nothing while
 * paused or after clean.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour
{
	private Transform m_selfTransform;
	private Gun m_Gun;
	private Camera m_mainCamera;
	private Camera m_UICamera;
	public int m_Prop_Piercing_Damage=100;
	private float m_CameraDefault;

	/// <summary>
	/// Charge counts mirror JFPlayerData and are read back from it after every spend; each label
	/// shows them as "X" plus the number.
	/// </summary>
	private int m_Prop_Piercing_Num;
	public UILabel m_Prop_Piercing_Label;
	public UISlider m_Prop_Piercing_Slider;
	public GameObject m_Prop_Piercing_Obj;
	private PropOpen m_Prop_Piercing_Open;

	private int m_Prop_Slow_Num;
	public UILabel m_Prop_Slow_Label;
	public UISlider m_Prop_Slow_Slider;
	public GameObject m_Prop_Slow_Obj;
	private PropOpen m_Prop_Slow_Open;
	
	private int m_Prop_Spotter_Num;
	public UILabel m_Prop_Spotter_Label;
	public UISlider m_Prop_Spotter_Slider;
	public GameObject m_Prop_Spotter_Obj;
	private PropOpen m_Prop_Spotter_Open;

	private int m_Prop_FireInHome_Num;
	public UILabel m_Prop_FireInHome_Label;
	public GameObject m_Prop_FireInHome_Obj;
	private PropOpen m_Prop_FireInHome_Open;
	
	public UISlider m_Prop_Snooper_Slider;
	private SnooperEffect m_Prop_Snooper;
	public GameObject m_Prop_Snooper_Obj;
	private PropOpen m_Prop_Snooper_Open;
	
	/// <summary>
	/// Deadlines for the timed power-ups. A value of -1 marks an inactive timer, and every end
	/// check requires a value above zero. Slow uses the real clock; the others use scaled
	/// Time.time.
	/// </summary>
	private float m_Prop_Slow_Time=-1;
	/// <summary>
	/// Spotter duration in scaled seconds. While slow runs at a time scale of 0.05, each of these
	/// seconds takes 20 real seconds.
	/// </summary>
	private int m_Prop_Spotter_MaxTime=25;
	private float m_Prop_Spotter_Time=-1;
	private float m_Prop_FireInHome_Time=-1;
	private float m_Prop_Snooper_Time=-1;
	
	/// <summary>
	/// Added to a power-up button's local position while its effect runs and subtracted when it
	/// ends, so each addition needs exactly one matching subtraction.
	/// </summary>
	private Vector3 propSubVec=new Vector3(0,22,0);
	/// <summary>
	/// Time settings saved by useSlow and put back by SlowUpdate.
	/// </summary>
	private float _oldTimeScale = 1;
	private float _oldDeltaTime = 1;
	
	/// <summary>
	/// _signX maps an enemy's m_count to its persistent marker. _signXEnemy maps insertion index 0,
	/// 1, 2… to the enemy, so the update loops can walk it with a counter. _sign holds the
	/// temporary spotter markers by m_count.
	/// </summary>
	private Dictionary<int,GameObject> _signX=new Dictionary<int, GameObject>();
	private Dictionary<int,Enemy> _signXEnemy=new Dictionary<int, Enemy>();
	private Dictionary<int,GameObject> _sign=new Dictionary<int, GameObject>();
	public GameObject m_SpotterSign;
	/// <summary>
	/// Base marker scale. It is multiplied by 1.025 raised to (default field of view minus current
	/// field of view); with a default of 60 zoomed to 30 that is about 2.1, so markers grow as the
	/// view narrows.
	/// </summary>
	private Vector3 _SpooterVec=new Vector3(0.5f,0.5f,0.5f);
	
	public GameObject m_EnemyShootEffect;
	public AudioClip m_SignAudio;
	public AudioClip m_DeadShootAudio;
	/// <summary>
	/// Caches the transform, the Gun singleton and both cameras. It records the starting field of
	/// view that all marker scaling is measured against, and PropInit relies on the inspector
	/// references being set.
	/// </summary>
	void Start ()
	{
		m_selfTransform = transform;
		m_Gun = Gun.getInstance;
		m_mainCamera = m_Gun.m_MainCameraObj.GetComponent<Camera>();
		m_UICamera = UIInputControl.getInstance.UICamera;
		m_CameraDefault=m_mainCamera.fieldOfView;
		
		PropInit();
	}
	private static Player _instance;
	/// <summary>
	/// Lazily finds the scene's Player and caches it; clean resets the cache, so the next access
	/// searches again.
	/// </summary>
	public static Player getInstance{
		get{ 
			if( _instance == null ){
				_instance = (Player)FindObjectOfType(typeof (Player));
				if ( _instance == null ){
					Debug.LogError("There needs to be one active UIInputControl script on a GameObject in your scene.");
				}
			}
			
			return _instance;
		}
	}
	private bool _isCleanAll;
	/// <summary>
	/// Stops all later Update work and drops references and tracking tables. Marker objects that
	/// were already created are not destroyed here.
	/// </summary>
	public void clean(){
		_isCleanAll=true;
		m_selfTransform=null;
		m_Gun=null;
		m_mainCamera=null;
		m_Prop_Piercing_Label=null;
		m_Prop_Piercing_Slider=null;
		m_Prop_Piercing_Obj=null;
		m_Prop_Piercing_Open=null;
		m_Prop_Slow_Label=null;
		m_Prop_Slow_Slider=null;
		m_Prop_Slow_Obj=null;
		m_Prop_Slow_Open=null;
		m_Prop_Spotter_Label=null;
		m_Prop_Spotter_Slider=null;
		m_Prop_Spotter_Obj=null;
		m_Prop_Spotter_Open=null;
		m_Prop_FireInHome_Label=null;
		m_Prop_FireInHome_Obj=null;
		m_Prop_FireInHome_Open=null;
		m_Prop_Snooper_Slider=null;
		m_Prop_Snooper_Obj=null;
		m_Prop_Snooper_Open=null;
		m_EnemyShootEffect=null;
		m_SignAudio=null;
		m_DeadShootAudio=null;
		_signX.Clear();
		_signXEnemy.Clear();
		_sign.Clear();
		m_SpotterSign=null;
		_bloodX.Clear();
		_bloodEnemy.Clear();
		onBloodShowFinished.Clear();
		_instance=null;
	}
	private bool _isPiercing;
	public bool _isUsePiercingFree;
	private bool _isSlow;
	public float _deltaTime;
	private float _timeAtLastFrame;
	// Update is called once per frame
	void Update ()
	{
		if( _isCleanAll ){
			return;
		}
		// Frame time comes from the real clock, so slow motion does not shrink it. On the first
		// frame it covers all time since startup, because _timeAtLastFrame starts at 0.
		_deltaTime=(Time.realtimeSinceStartup - _timeAtLastFrame);
		_timeAtLastFrame=Time.realtimeSinceStartup;
		// No timer is checked while paused. Slow's deadline is on the real clock, so time spent
		// paused still counts toward its 20 seconds.
		if(GameControl.getInstance.GameStatus != GameControl.enGameStatus.pause){
			DeadUpdate();
			EnemyShootGameOver();
			SlowUpdate();
			SpotterUpdate();
			SnooperUpdate();			
			FireInHomeUpdate();
			SignXUpdate();
			BloodShowUpdate();
		}
	}
	
	/// <summary>
	/// Reads each charge count from the player data and hides the countdown sliders. The snooper
	/// has no count because it can be used only once per Player.
	/// </summary>
	private void PropInit(){
		_isUsePiercingFree=false;
		m_Prop_Piercing_Num=JFPlayerData.Instance.getSpecilalBullet();
		m_Prop_Piercing_Label.text="X"+m_Prop_Piercing_Num.ToString();
		m_Prop_Piercing_Slider.gameObject.SetActive(false);
		m_Prop_Piercing_Open=m_Prop_Piercing_Obj.GetComponent<PropOpen>();
		
		m_Prop_Slow_Num=JFPlayerData.Instance.getSlowTime();
		m_Prop_Slow_Label.text="X"+m_Prop_Slow_Num.ToString();
		m_Prop_Slow_Slider.gameObject.SetActive(false);
		m_Prop_Slow_Open=m_Prop_Slow_Obj.GetComponent<PropOpen>();
		
		m_Prop_Spotter_Num=JFPlayerData.Instance.getTargetFind();
		m_Prop_Spotter_Label.text="X"+m_Prop_Spotter_Num.ToString();
		m_Prop_Spotter_Slider.gameObject.SetActive(false);
		m_Prop_Spotter_Open=m_Prop_Spotter_Obj.GetComponent<PropOpen>();
		
		m_Prop_FireInHome_Num=JFPlayerData.Instance.getBombNum();
		m_Prop_FireInHome_Label.text="X"+m_Prop_FireInHome_Num.ToString();
		m_Prop_FireInHome_Open=m_Prop_FireInHome_Obj.GetComponent<PropOpen>();
		
		m_Prop_Snooper=GetComponent<SnooperEffect>();
		m_Prop_Snooper_Slider.gameObject.SetActive(false);
		m_Prop_Snooper_Open=m_Prop_Snooper_Obj.GetComponent<PropOpen>();
	}
	public float aimScale{
		get{
			return m_Gun.getAimScale;
		}
	}
	/// <summary>
	/// Setting aim also records the matching scene in the player data before the gun changes state.
	/// </summary>
	public bool GunAim{
		set{
			if(value){
				JFPlayerData.Instance.m_playerInScene=GameScene.GameAimScene;
			}else{
				JFPlayerData.Instance.m_playerInScene=GameScene.GameShootScene;
			}
			m_Gun.isAim=value;
		}
		get{
			return m_Gun.isAim;
		}
	}
	public void SetGunAimSlider(float _value){
		m_Gun.AimSliderValue=_value;
	}
	public string getAimDistanceStr(){
		return m_Gun.getAimDistanceStr();
	}
	public Color getShootNameColor(){
		return m_Gun.getShootNameColor();
	}
	public string getShootNameStr(){
		return m_Gun.getShootNameStr();
	}
	public float getShootNamePercent(){
		return m_Gun.getShootNamePercent;
	}
	public bool GunShoot(){
		return m_Gun.shoot_CallBack();
	}
	public void GunShootOver(){
		m_Gun.shootOver_CallBack(false);
	}

	/// <summary>
	/// A successful gun switch also turns piercing off.
	/// </summary>
	public bool GunChange(){
		if(m_Gun.change_CallBack()){
			closePiercing();
			return true;
		}
		return false;
	}

	public void GunMagazines(){
		m_Gun.magazines_CallBack();
	}
	
	public void GunCartridge(){
		m_Gun.cartridge_CallBack();
	}
	
	public bool isPiercing{
		set{
			_isPiercing=value;
		}
		get{
			return _isPiercing;
		}
	}
	/// <summary>
	/// Toggles piercing. Turning it on needs at least one charge and returns false without one;
	/// turning it off always succeeds. No charge is spent here, since usePiercing spends one per
	/// shot.
	/// </summary>
	public bool openPiercing(){
		if(isPiercing==false){
			if(m_Prop_Piercing_Num>0){
				isPiercing=true;
				m_Prop_Piercing_Open.openPorp();
				UIInputControl.getInstance.setPropEffect(true,1);
				return true;
			}
			return false;
		}else{
			closePiercing();
			return true;
		}
	}
	
	public void closePiercing(){
		if(isPiercing==true){
			isPiercing=false;
			m_Prop_Piercing_Open.closePorp();
			UIInputControl.getInstance.setPropEffect(false,1);
		}
	}
	
	/// <summary>
	/// Called per shot. In free mode only the label is refreshed. Otherwise one charge is spent
	/// only while piercing is on and the data layer accepts the cost. Reaching zero charges
	/// switches piercing off.
	/// </summary>
	public void usePiercing(){
		if(_isUsePiercingFree || (isPiercing==true && JFPlayerData.Instance.castSpecilalBullet(1))){
			m_Prop_Piercing_Num=JFPlayerData.Instance.getSpecilalBullet();
			m_Prop_Piercing_Label.text="X"+m_Prop_Piercing_Num.ToString();
			if(m_Prop_Piercing_Num<=0){
				closePiercing();
			}
		}
	}

	
	/// <summary>
	/// Starts a 20 s real-time slow if none is running and a charge can be spent. timeScale drops
	/// to 0.05 and fixedDeltaTime to 0.02 × 0.05 = 0.001, so physics keeps stepping every 0.02 real
	/// seconds. Returns whether slow is active, so a call during a running slow returns true
	/// without spending.
	/// </summary>
	public bool useSlow(){
		if(_isSlow==false && JFPlayerData.Instance.castSlowTime(1)){
			m_Prop_Slow_Num=JFPlayerData.Instance.getSlowTime();
			m_Prop_Slow_Label.text="X"+m_Prop_Slow_Num.ToString();
			_oldTimeScale = Time.timeScale;
			Time.timeScale = 0.05f;
			_oldDeltaTime = Time.fixedDeltaTime;
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			m_Gun.Slow_AnimatorSpeed = 0.95f;
			m_Prop_Slow_Time = Time.realtimeSinceStartup + 20;
			_isSlow = true;
			m_Prop_Slow_Slider.gameObject.SetActive(true);
			m_Prop_Slow_Obj.transform.localPosition+=propSubVec;
			m_Prop_Slow_Open.openPorp();
			UIInputControl.getInstance.setPropEffect(true,2);
		}
		return _isSlow;
	}
	private void SlowUpdate(){
		if(_isSlow==true){
			if(m_Prop_Slow_Time>0 && m_Prop_Slow_Time<Time.realtimeSinceStartup){
				_isSlow=false;
				m_Prop_Slow_Time=-1;
				Time.timeScale = _oldTimeScale;
				Time.fixedDeltaTime = _oldDeltaTime;
				m_Gun.Slow_AnimatorSpeed=1.01f;
				setSlowValue(0);
				m_Prop_Slow_Slider.gameObject.SetActive(false);
				m_Prop_Slow_Obj.transform.localPosition-=propSubVec;
				m_Prop_Slow_Open.closePorp();
				UIInputControl.getInstance.setPropEffect(false,2);
			}else{
				// The slider shows remaining real seconds times 0.05: 20 s left gives 1, and 10 s
				// gives 0.5.
				setSlowValue((m_Prop_Slow_Time-Time.realtimeSinceStartup)*0.05f);
			}
		}
	}
	public void setSlowValue(float _value){
		m_Prop_Slow_Slider.value=_value;
	}
	public bool isSlow{
		get{
			return _isSlow;
		}
	}
	/// <summary>
	/// Replaces an enemy's temporary spotter marker with a persistent one. It hides the spotter
	/// copy, creates a marker at the enemy's "sign" child and registers it in both tables. Enemies
	/// without that child or already dead are ignored, and Dictionary.Add throws if the same
	/// m_count is added twice.
	/// </summary>
	public void addSignX(Enemy t_enemy){
		Transform findTrans = t_enemy.transform.FindChild("sign");
		if(findTrans && t_enemy.m_enemyHealth.Blood > 0){
			if(_sign.Count > 0 && _sign.ContainsKey(t_enemy.m_count)){
				_sign[t_enemy.m_count].SetActive(false);
			}
			GameObject sign = (GameObject)Instantiate(m_SpotterSign,WorldToUI(findTrans.position),Quaternion.identity);
			sign.transform.parent=UIInputControl.getInstance.m_UISignsParent;
			sign.transform.localScale = _SpooterVec * Mathf.Pow(1.025f,m_CameraDefault-m_mainCamera.fieldOfView);
			_signX.Add(t_enemy.m_count,sign);
			_signXEnemy.Add(_signXEnemy.Count,t_enemy);
			sign.GetComponent<SpotterSign>().setSignColor(t_enemy.m_signLevel);
			// Sound plays when the audioMusic preference is 0, which is also what GetInt returns
			// when the key is missing.
			if(PlayerPrefs.GetInt("audioMusic")==0){
				AudioSource.PlayClipAtPoint(m_SignAudio, m_selfTransform.position);
			}
		}
	}
	
	/// <summary>
	/// Places one marker on the first object with the tag for id 1 or 2; any other id does nothing.
	/// Only the latest guide marker is tracked through boxSign.
	/// </summary>
	public void addGuideSign(int nId){
		GameObject guideObj = null;
		if(nId == 1){
			guideObj = GameObject.FindGameObjectWithTag("bomb_youtong");
		}else if(nId == 2){
			guideObj = GameObject.FindGameObjectWithTag("techbox");
		}
		if(guideObj != null){
			GameObject sign = (GameObject)Instantiate(m_SpotterSign,WorldToUI(guideObj.transform.position),Quaternion.identity);
			sign.transform.parent=UIInputControl.getInstance.m_UISignsParent;
			sign.transform.localScale = _SpooterVec * Mathf.Pow(1.025f,m_CameraDefault-m_mainCamera.fieldOfView);
			boxSign = sign.transform;
			boxTransform=guideObj.transform;
			sign.GetComponent<SpotterSign>().setSignColor(2);
		}
	}
	private Transform boxTransform;
	private Transform boxSign;
	/// <summary>
	/// Moves and rescales every persistent marker each frame. Destroyed enemies compare equal to
	/// null and are skipped, so their markers stay where they last were. The guide marker is hidden
	/// once its target is gone or inactive; otherwise it is drawn 1.3 units above the target.
	/// </summary>
	public void SignXUpdate(){
		for(int i = 0;i < _signXEnemy.Count;i++){
			if(_signXEnemy[i] != null){
				Transform findTrans = _signXEnemy[i].transform.FindChild("sign");
				Transform mSign = _signX[_signXEnemy[i].m_count].transform;
				mSign.position = WorldToUI(findTrans.position);
				mSign.localScale = _SpooterVec * Mathf.Pow(1.025f,m_CameraDefault-m_mainCamera.fieldOfView);
			}
		}
		if(boxSign!=null){
			if(boxTransform==null || !boxTransform.gameObject.activeSelf){
				if(boxSign.gameObject.activeSelf){
					boxSign.gameObject.SetActive(false);
				}
			}else{
				boxSign.position=WorldToUI(boxTransform.position+Vector3.up*1.3f);
				boxSign.localScale = _SpooterVec * Mathf.Pow(1.025f,m_CameraDefault-m_mainCamera.fieldOfView);
			}
		}
	}
	private bool _isSpotter;
	/// <summary>
	/// Marks every living, not yet signed enemy with a temporary marker for 25 scaled seconds. The
	/// charge is spent even when no marker is made, and the slider appears only if at least one
	/// was. Returns whether the spotter is active.
	/// </summary>
	public bool useSpotter(){
		if(_isSpotter==false && JFPlayerData.Instance.castTargetFind(1)){
			m_Prop_Spotter_Num=JFPlayerData.Instance.getTargetFind();
			m_Prop_Spotter_Label.text="X"+m_Prop_Spotter_Num.ToString();
			foreach(Enemy t_enemy in EnemyController.getInstance.Enemies.Values){
				if(t_enemy.m_isSigned || t_enemy.m_enemyHealth.Blood <= 0){
					continue;
				}
				Transform findTrans = t_enemy.transform.FindChild("sign");
				if(findTrans){
					GameObject sign = (GameObject)Instantiate(m_SpotterSign,WorldToUI(findTrans.position),Quaternion.identity);
					sign.transform.parent=UIInputControl.getInstance.m_UISignsParent;
					sign.transform.localScale = _SpooterVec * Mathf.Pow(1.025f,m_CameraDefault-m_mainCamera.fieldOfView);
					_sign.Add(t_enemy.m_count,sign);
					sign.GetComponent<SpotterSign>().setSignColor(t_enemy.m_signLevel);
					m_Prop_Spotter_Slider.gameObject.SetActive(true);
				}
			}
			m_Prop_Spotter_Obj.transform.localPosition+=propSubVec;
			m_Prop_Spotter_Open.openPorp();
			m_Prop_Spotter_Time=Time.time+m_Prop_Spotter_MaxTime;
			_isSpotter=true;
		}
		return _isSpotter;
	}
	private void SpotterUpdate(){
		if(_isSpotter==true){
			// On expiry all temporary markers are destroyed and the table is cleared, so the next
			// use starts empty.
			if(m_Prop_Spotter_Time>0 && m_Prop_Spotter_Time<Time.time){
				_isSpotter=false;
				m_Prop_Spotter_Time=-1;
				m_Prop_Spotter_Obj.transform.localPosition-=propSubVec;
				setSpotterValue(0);
				foreach(GameObject sign in _sign.Values){
					Destroy(sign);
				}
				_sign.Clear();
				m_Prop_Spotter_Slider.gameObject.SetActive(false);
				m_Prop_Spotter_Open.closePorp();
			}else{
				// Uses the same 0.05 factor as slow, so the value starts at 25 × 0.05 = 1.25 and
				// 10 s left gives 0.5.
				setSpotterValue((m_Prop_Spotter_Time-Time.time)*0.05f);
				foreach(Enemy t_enemy in EnemyController.getInstance.Enemies.Values){
					if(t_enemy){
						if(t_enemy.m_isSigned || t_enemy.m_enemyHealth.Blood <= 0){
							continue;
						}
						Transform findTrans = t_enemy.transform.FindChild("sign");
						if(findTrans && _sign.ContainsKey(t_enemy.m_count)){
							_sign[t_enemy.m_count].transform.position = WorldToUI(findTrans.position);
							_sign[t_enemy.m_count].transform.localScale = _SpooterVec * Mathf.Pow(1.025f,m_CameraDefault-m_mainCamera.fieldOfView);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Maps a world point onto the UI layer. The main camera gives screen pixels, the UI camera
	/// turns them back into world space, and z is set to 0 to place the point on the UI plane.
	/// </summary>
	private Vector3 WorldToUI(Vector3 point){
		Vector3 pos = m_mainCamera.WorldToScreenPoint(point);
		Vector3 worldPos = m_UICamera.ScreenToWorldPoint(pos);
		worldPos.z=0;
		return worldPos;
	}
	public void setSpotterValue(float _value){
		m_Prop_Spotter_Slider.value=_value;
	}
	/// <summary>
	/// Hides rather than destroys the enemy's marker. It uses the persistent table when the enemy
	/// is signed and the spotter table otherwise.
	/// </summary>
	public void DestroySign(Enemy _enemy){
		if(_enemy.m_isSigned){
			if(_signX.Count > 0 && _signX.ContainsKey(_enemy.m_count)){
				_signX[_enemy.m_count].SetActive(false);
			}
		}else{
			if(_sign.Count > 0 && _sign.ContainsKey(_enemy.m_count)){
				_sign[_enemy.m_count].SetActive(false);
			}
		}
	}
	/// <summary>
	/// Spends a bomb charge, sets BornBomb's m_isBornSky and keeps the button open for 10 scaled
	/// seconds; nothing in this class clears that flag. A call while active returns true without
	/// spending.
	/// </summary>
	public bool useFireInHome(){
		if(isFireInHome==false && JFPlayerData.Instance.castBombNum(1)){
			m_Prop_FireInHome_Num=JFPlayerData.Instance.getBombNum();
			m_Prop_FireInHome_Label.text="X"+m_Prop_FireInHome_Num.ToString();
			m_Prop_FireInHome_Time=Time.time+10;
			BornBomb.getInstance.m_isBornSky=true;
			_isUseFireInHomeUpdate=true;
			m_Prop_FireInHome_Open.openPorp();
		}
		return isFireInHome;
	}

	private void FireInHomeUpdate(){
		if(_isUseFireInHomeUpdate==true){
			if(m_Prop_FireInHome_Time>0 && m_Prop_FireInHome_Time<Time.time){
				_isUseFireInHomeUpdate=false;
				m_Prop_FireInHome_Time=-1;
				m_Prop_FireInHome_Open.closePorp();
			}
		}
	}
	
	private bool _isUseFireInHomeUpdate;
	public bool isFireInHome{
		get{
			return _isUseFireInHomeUpdate;
		}
	}
	/// <summary>
	/// Usable once per Player. If the gun can aim, it forces aim on and runs the effect for
	/// Snooper_ThermalTime seconds. If not, the request is queued and SnooperUpdate retries each
	/// frame until aiming is possible.
	/// </summary>
	public void useSnooper(){
		if(_isUseSnooper && m_Gun.isCanAim){
			_isUseSnooper=false;
			
			GunAim=true;
			m_Prop_Snooper_Time=Time.time+m_Gun.Snooper_ThermalTime;
			setSnooperValue(1);
			m_Prop_Snooper.snooperEffect=true;
			GameControl.getInstance.CameraSnooperEffect=true;
			m_Prop_Snooper_Slider.gameObject.SetActive(true);
			_isSnooper=true;
			m_Prop_Snooper_Obj.transform.localPosition+=propSubVec;
			m_Prop_Snooper_Open.openPorp();
		}else if(_isUseSnooper){
			_isUseSnooperUpdate=true;
		}
	}
	
	private bool _isUseSnooperUpdate;
	private bool _isUseSnooper=true;
	private bool _isSnooper;
	public bool isSnooper{
		get{
			return _isSnooper;
		}
	}
	private void SnooperUpdate(){
		if(_isUseSnooperUpdate==true && m_Gun.isCanAim){
			_isUseSnooperUpdate=false;
			useSnooper();
		}
		if(_isSnooper==true){
			// The slider falls from 1 to 0 as remaining time over duration: a 10 s duration with 4
			// s left shows 0.4.
			if(m_Prop_Snooper_Time>0 && m_Prop_Snooper_Time>Time.time){
				setSnooperValue((m_Prop_Snooper_Time-Time.time)/m_Gun.Snooper_ThermalTime);
			}else{
				_isSnooper=false;
				m_Prop_Snooper_Time=-1;
				setSnooperValue(0);
				m_Prop_Snooper.snooperEffect=false;
				m_Prop_Snooper_Slider.gameObject.SetActive(false);
				GameControl.getInstance.CameraSnooperEffect=false;
				m_Prop_Snooper_Obj.transform.localPosition-=propSubVec;
				m_Prop_Snooper_Open.closePorp();
				// After its single use, the button is disabled and faded to 30% opacity.
				m_Prop_Snooper_Obj.GetComponent<UIButton>().enabled=false;
				m_Prop_Snooper_Obj.GetComponent<UISprite>().alpha=0.3f;
			}
		}
	}
	private void setSnooperValue(float _value){
		m_Prop_Snooper_Slider.value=_value;
	}
	/// <summary>
	/// Setting true hides the effect and closes the button; setting false shows them again if the
	/// snooper is still running. The deadline keeps running either way, so a pause does not extend
	/// it.
	/// </summary>
	public bool isPauseSnooper{
		set{
			if(_isSnooper==true){
				if(value==true){
					m_Prop_Snooper.snooperEffect=false;
					GameControl.getInstance.CameraSnooperEffect=false;
					m_Prop_Snooper_Open.closePorp();
				}else{
					if(_isSnooper==true){
						m_Prop_Snooper.snooperEffect=true;
						GameControl.getInstance.CameraSnooperEffect=true;
						m_Prop_Snooper_Open.openPorp();
					}
				}
			}
		}
	}
	/// <summary>
	/// Health bars follow the marker table pattern: _bloodX is keyed by m_count and _bloodEnemy by
	/// insertion index. Bars sit 5 units below the enemy's marker point.
	/// </summary>
	private Vector3 _BloodVec=new Vector3(0.1f,0.1f,1);
	private Vector3 _SubBloodVec=new Vector3(0,5,0);
	private Dictionary<int,GameObject> _bloodX=new Dictionary<int, GameObject>();
	private Dictionary<int,Enemy> _bloodEnemy=new Dictionary<int, Enemy>();
	public List<EventDelegate> onBloodShowFinished = new List<EventDelegate>();
	/// <summary>
	/// For an enemy that already has a bar, this only raises m_isBloodShow so BloodShowUpdate
	/// replays its fade. Otherwise it creates a bar filled to Blood / m_bloodMax for a living enemy
	/// with a "sign" child.
	/// </summary>
	public void addBloodShow(Enemy t_enemy){
		if(t_enemy.m_isBloodShow==false){
			for(int i=0;i<_bloodEnemy.Count;i++){
				if(_bloodEnemy[i]==t_enemy){
					_bloodEnemy[i].m_isBloodShow=true;
					return;
				}
			}
			Transform findTrans = t_enemy.transform.FindChild("sign");
			if(findTrans && t_enemy.m_enemyHealth.Blood > 0){
				GameObject blood = (GameObject)Instantiate(m_BloodSign,WorldToUI(findTrans.position),Quaternion.identity);
				blood.transform.parent=UIInputControl.getInstance.m_UISignsParent;
				blood.transform.localPosition -= _SubBloodVec;
				blood.transform.localScale = _BloodVec * Mathf.Pow(1.025f,m_CameraDefault-m_mainCamera.fieldOfView);
				_bloodX.Add(t_enemy.m_count,blood);
				_bloodEnemy.Add(_bloodEnemy.Count,t_enemy);
				blood.GetComponent<UISlider>().value=t_enemy.m_enemyHealth.Blood/t_enemy.m_enemyHealth.m_bloodMax;
			}
		}
		t_enemy.m_isBloodShow=true;
	}
	
	private void BloodShowUpdate(){
		for(int i = 0;i < _bloodEnemy.Count;i++){
			if(_bloodEnemy[i] != null){
				Transform findTrans = _bloodEnemy[i].transform.FindChild("sign");
				Transform mBlood = _bloodX[_bloodEnemy[i].m_count].transform;
				// A dead enemy's bar is hidden once and then skipped on later frames because it is
				// inactive.
				if(_bloodEnemy[i].m_enemyHealth.Blood <= 0 && mBlood.gameObject.activeSelf){
					mBlood.gameObject.SetActive(false);
					continue;
				}
				if(mBlood.gameObject.activeSelf == false){
					continue;
				}
				mBlood.position = WorldToUI(findTrans.position);
				mBlood.localPosition -= _SubBloodVec;
				mBlood.localScale = _BloodVec * Mathf.Pow(1.025f,m_CameraDefault-m_mainCamera.fieldOfView);
				mBlood.GetComponent<UISlider>().value=_bloodEnemy[i].m_enemyHealth.Blood/_bloodEnemy[i].m_enemyHealth.m_bloodMax;
				// A raised m_isBloodShow starts a fade. Without m_isBloodTime, the flag is cleared
				// and the bar fades to 0 over one second. With it, the bar snaps back to full
				// opacity while the flag stays set. Any earlier TweenAlpha is removed first, so
				// only the new tween acts.
				if(_bloodEnemy[i].m_isBloodShow){
					if(_bloodEnemy[i].m_isBloodTime==false){
						TweenAlpha Alpha = mBlood.GetComponent<TweenAlpha>();
						_bloodEnemy[i].m_isBloodShow=false;
						if(Alpha != null){
							UnityEngine.Object.Destroy(Alpha);
						}
						TweenAlpha.Begin(mBlood.gameObject,1,0);
					}else if(mBlood.GetComponent<UISprite>().alpha != 1){
						TweenAlpha Alpha = mBlood.GetComponent<TweenAlpha>();
						if(Alpha != null){
							UnityEngine.Object.Destroy(Alpha);
						}
						TweenAlpha.Begin(mBlood.gameObject,0,1);
					}
				}
			}
		}
	}
	/// <summary>
	/// Hides the bar only while m_isBloodShow is set; otherwise BloodShowUpdate keeps handling it.
	/// </summary>
	public void DestroyBlood(Enemy _enemy){
		if(_enemy.m_isBloodShow && _bloodX.ContainsKey(_enemy.m_count) && _bloodX[_enemy.m_count] != null){
			_bloodX[_enemy.m_count].SetActive(false);
		}
	}
	public GameObject m_BloodSign;
	
	public enGunInfoType getGunType(){
		return m_Gun.mainGunType;
	}
	
	private bool _isDead;
	public void GameOver(){
		m_Gun.gameOver();
	}
	
	/// <summary>
	/// Starts the death sequence once; later calls do nothing.
	/// </summary>
	public void Dead(){
		if(_isDead==false){
			_isDead=true;
			m_Gun.Dead();
		}
	}
	private float _DeadTexutre;
	private bool _Dead_1=true;
	private bool _Dead_2=true;
	private bool _Dead_3=true;
	private bool _Dead_4=true;
	/// <summary>
	/// Plays the death motion by writing quaternion components directly. x dips to about -0.1 and
	/// returns, then z rolls down to about -0.7, comes back to -0.65 and settles near -0.7. Each
	/// phase clears the previous phase's flag. The dead-texture value grows by 0.005 per unpaused
	/// frame, so it reaches 1 after 200 frames.
	/// </summary>
	private void DeadUpdate(){
		if(_isDead==true){
			if(_Dead_1 && m_selfTransform.localRotation.x > -0.1f){
				m_selfTransform.localRotation=new Quaternion(m_selfTransform.localRotation.x-0.02f,m_selfTransform.localRotation.y,m_selfTransform.localRotation.z,m_selfTransform.localRotation.w);
			}else if(_Dead_2 && m_selfTransform.localRotation.x < -0.1f){
				if(_Dead_1){
					_Dead_1=false;
				}
				m_selfTransform.localRotation=new Quaternion(m_selfTransform.localRotation.x+0.02f,m_selfTransform.localRotation.y,m_selfTransform.localRotation.z,m_selfTransform.localRotation.w);
			}else if(_Dead_3 && m_selfTransform.localRotation.z > -0.7f){
				if(_Dead_2){
					_Dead_2=false;
				}
				m_selfTransform.localRotation=new Quaternion(m_selfTransform.localRotation.x,m_selfTransform.localRotation.y,m_selfTransform.localRotation.z-0.04f,m_selfTransform.localRotation.w);
			}else if(_Dead_4 && m_selfTransform.localRotation.z < -0.65f){
				if(_Dead_3){
					_Dead_3=false;
				}
				m_selfTransform.localRotation=new Quaternion(m_selfTransform.localRotation.x,m_selfTransform.localRotation.y,m_selfTransform.localRotation.z+0.02f,m_selfTransform.localRotation.w);
			}else if(m_selfTransform.localRotation.z > -0.7f){
				if(_Dead_4){
					_Dead_4=false;
				}
				m_selfTransform.localRotation=new Quaternion(m_selfTransform.localRotation.x,m_selfTransform.localRotation.y,m_selfTransform.localRotation.z-0.02f,m_selfTransform.localRotation.w);
			}
			_DeadTexutre+=0.005f;
			UIInputControl.getInstance.setDeadTexture(_DeadTexutre);
		}
	}
	private Transform EnemyShootTransform;
	private bool _isEnemyShootTransformSet=false;
	private bool _isEnemyShootGameOver=false;
	private bool _isEnemyShootEffected;
	/// <summary>
	/// Records only the first shooter and ignores later calls. It also drops aim and notifies the
	/// UI and gun; EnemyShootEffect does nothing until this has run.
	/// </summary>
	public void EnemyShootEffectSet(Transform enemyTranform){
		if(_isEnemyShootTransformSet==false){
			_isEnemyShootTransformSet=true;
			EnemyShootTransform=enemyTranform;
			m_Gun.isAim=false;
			UIInputControl.getInstance.StopPlay(0);
			m_Gun._isPlayerShootEffect=true;
		}
	}
	private float _GameOverTime;
	/// <summary>
	/// Runs once. It schedules the camera death effect 0.1 s later and, for directions 1, 3 or 4
	/// from GetTargetAngle, shows an effect at the shooter's UI position that is destroyed after 3
	/// s.
	/// </summary>
	public void EnemyShootEffect(){
		if(_isEnemyShootEffected==false && _isEnemyShootTransformSet){
			_isEnemyShootEffected=true;
			_isEnemyShootGameOver=true;
			_GameOverTime=Time.time+0.1f;
			int dir=Tools.GetTargetAngle(transform,EnemyShootTransform);
			if(dir==1 || dir==3 || dir==4){
				Vector3 EnemyPos = EnemyShootTransform.position;
				float t_distance=GameFunc.getInstance.GameDistance(EnemyPos,m_mainCamera.transform.position);
				float t_scale=1;
				// Size shrinks with distance d: under 10 it is 0.9, over 60 it is 0.4, and between
				// them it is 0.9 − (d − 10) × 0.01, so d = 30 gives 0.7. It is then multiplied by
				// 4 minus the aim scale, for example 0.7 × 3 = 2.1 at scale 1.
				if(t_distance>60){
					t_scale=0.4f;
				}else if(t_distance<10){
					t_scale=0.9f;
				}else{
					t_scale=0.4f+(0.5f - (t_distance - 10)*0.01f);
				}
				t_scale*=4-m_Gun.getAimScale;
				Vector3 t_pos = WorldToUI(EnemyPos);
				t_pos.z=1;
				GameObject effect = (GameObject)Instantiate(m_EnemyShootEffect,t_pos,Quaternion.identity);
				Destroy(effect,3);
				effect.transform.localScale=t_scale*Vector3.one;
				effect.transform.parent=UIInputControl.getInstance.m_UISignsParent;
				BulletEffect be=effect.GetComponent<BulletEffect>();
				be.m_StartFadeSpeed=1;
				be.Shoot();
			}
			if(PlayerPrefs.GetInt("audioMusic")==0){
				AudioSource.PlayClipAtPoint(m_DeadShootAudio, m_selfTransform.position);
			}
		}
	}
	/// <summary>
	/// Turns on the camera death effect once the 0.1 s delay has passed, then clears its flag so
	/// this happens only once.
	/// </summary>
	private void EnemyShootGameOver(){
		if(_isEnemyShootGameOver==true && _GameOverTime <= Time.time){
			_isEnemyShootGameOver=false;
			GameControl.getInstance.CameraDeadEffect=true;
		}
	}
	/// <summary>
	/// Ends the slow and spotter power-ups at once through their normal end branches, which restore
	/// timeScale and destroy the spotter markers.
	/// </summary>
	public void BulletCameraRun(){
		// The snooper is only paused, not ended, so its timer keeps running.
		isPauseSnooper=true;
		if(_isSlow){
			// Epsilon is above zero and below the current real time, so the end check passes on
			// this call.
			m_Prop_Slow_Time=Mathf.Epsilon;
			SlowUpdate();
		}
		if(_isSpotter){
			m_Prop_Spotter_Time=Mathf.Epsilon;
			SpotterUpdate();
		}
	}
	
	/// <summary>
	/// Reloads the four counted power-ups from the player data and refreshes their labels; the
	/// snooper has no count to refresh.
	/// </summary>
	public void UpdatePropsNum(){
		m_Prop_Piercing_Num=JFPlayerData.Instance.getSpecilalBullet();
		m_Prop_Piercing_Label.text="X"+m_Prop_Piercing_Num.ToString();
		
		m_Prop_Slow_Num=JFPlayerData.Instance.getSlowTime();
		m_Prop_Slow_Label.text="X"+m_Prop_Slow_Num.ToString();
		
		m_Prop_Spotter_Num=JFPlayerData.Instance.getTargetFind();
		m_Prop_Spotter_Label.text="X"+m_Prop_Spotter_Num.ToString();
		
		m_Prop_FireInHome_Num=JFPlayerData.Instance.getBombNum();
		m_Prop_FireInHome_Label.text="X"+m_Prop_FireInHome_Num.ToString();
	}
}
