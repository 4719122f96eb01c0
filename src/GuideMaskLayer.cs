/*
 * Drives a tutorial overlay. ShowSphere copies a UI object into the overlay, hides the original,
 * and frames the copy with a cutout and an animated hand. ShowOnlyMessage instead shows a text,
 * image, turn or scope prompt over the background. Both do nothing while hasShow is set, so exit
 * must run before the next prompt. exit runs the end callback once, hides every prompt part,
 * restores the original object, destroys the copy and deactivates the overlay.
 */
using System;
using UnityEngine;

public class GuideMaskLayer : MonoBehaviour {
	
	public GameObject m_bg;
	public GameObject m_sphere;
	public GameObject m_cloneParentsObj;
	public GameObject m_guideMessage;
	public GameObject m_shou;
	public UILabel m_showInfo;
	public GameObject m_guideImage;
	public GameObject m_guideImageBg;
	public GameObject m_guideLR;
	public GameObject m_guideLRZi;
	public GameObject m_aimZi;
	public GameObject m_xia;
	
	
	public GameObject m_gameControl;
	public UIInputControl m_inputControl;
	public Gun m_gun;
	
	public bool hasShow = false;
	private bool m_clickExit;
	public bool m_teachMove;
	public bool m_techgun;
	private GameObject m_cloneObj;
	
	private GameObject m_oldObj;
	private bool m_oldState;
	
	public delegate void endFunction ();
	public endFunction m_endCallBack;
	public Vector3 m_posi;
	
	private float m_timeScl;
	
	private bool m_hasClick = false;
	
	private float m_backTime;
	private bool m_culTime = false;
	private float m_timeoffset = 0.1f;
	
	public bool m_judMove = false;
	

	/// <summary>
	/// Touch handling follows the overlay's active state: exit deactivates the object, which
	/// unsubscribes, and showing a prompt reactivates it.
	/// </summary>
	void OnEnable(){
		subscribeEvent();
	}
	void OnDisable(){
		UnsubscribeEvent();
	}
	void OnDestroy(){
		UnsubscribeEvent();
	}
	
	private void subscribeEvent(){
		EasyTouch.On_TouchDown += On_TouchDown;	
	}
	private void UnsubscribeEvent(){
		EasyTouch.On_TouchDown -= On_TouchDown;	
	}
	
	private void On_TouchDown(Gesture gesture){
		// A touch counts only when the prompt allows any-click exit. m_hasClick stops later
		// touches from restarting the delay until exit clears it.
		if(m_clickExit && hasShow && !m_hasClick){
			m_hasClick = true;
			m_clickTime = true;
			m_backTime = Time.timeSinceLevelLoad;
			m_culTime = true;
		}
	}
	
	void Update(){
		// A touch-triggered exit waits m_timeoffset seconds, 0.1 by default, measured in level
		// time.
		if(m_culTime){
			if((Time.timeSinceLevelLoad - m_backTime) >= m_timeoffset){
				m_culTime = false;
				TimeExit();
			}
		}
		
		// In m_techgun mode the guide closes as soon as the gun reports it is aimed at an enemy,
		// or at once if no gun is set. Either way it marks m_judMove.
		if(m_techgun && hasShow){
			if(m_gun != null){
				if(m_gun.techAimToEnemy(1)){
					if(m_inputControl != null){
						m_inputControl.m_techShouldMove = false;
					}
					m_judMove = true;
					exit();
				}
			}else{
				if(m_inputControl != null){
					m_inputControl.m_techShouldMove = false;
				}
				m_judMove = true;
				exit();
			}
		}
		// Deferred hand placement requested by ShowSphere. On the first frame the hand is active,
		// it takes either the copy's x only or the copy's position plus the stored offset. It then
		// re-centres the cutout on the copy and starts the matching animation.
		if(_isShouSet){
			if(m_shou.activeSelf){
				_isShouSet = false;
				if(!_isShouYSet){
					m_shou.transform.localPosition = new Vector3(m_cloneObj.transform.localPosition.x,m_shou.transform.localPosition.y,m_shou.transform.localPosition.z);
				}
				else{
					m_shou.transform.localPosition = m_cloneObj.transform.localPosition + _isShouVec;
				}
				m_sphere.GetComponent<GuideSprite>().setInfo(m_cloneObj.transform.localPosition,0,0);
				if(_isShouAngle == 0 || Mathf.Abs(_isShouAngle) == 180){
					m_shou.GetComponent<GuideShouAnim>().runAnim();
				}
				else if(Mathf.Abs(_isShouAngle) == 90){
					m_shou.GetComponent<GuideShouAnim>().runRLAnim();
				}
			}
		}
	}
	
	bool _isShouSet;
	bool _isShouYSet;
	float _isShouAngle;
	Vector3 _isShouVec;
	
	//显示圆形指示
	public GameObject ShowSphere(Vector3 point,bool anyClick,GameObject cloneObj,bool objClickExit,float angle = 0,bool isUseSpherePoint = true,bool isUseShouPoint = true,bool isShouXSet = false,bool isShouYSet = false,float alpha = 0.5f){
		if(hasShow)
			return null;
		// Type 3 messages disable this collider so touches reach the scene, so it is switched back
		// on for this prompt.
		if(!gameObject.GetComponent<BoxCollider>().enabled){
			gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		if(cloneObj != null){
			// Saved so that exit can restore the original object's active state.
			m_oldObj = cloneObj;
			m_oldState = cloneObj.activeSelf;
			
			m_cloneObj = (GameObject)Instantiate (cloneObj);
			m_cloneObj.transform.parent = m_cloneParentsObj.transform;
			m_cloneObj.transform.localPosition = cloneObj.transform.localPosition;
			m_cloneObj.transform.localScale = cloneObj.transform.localScale;
			m_cloneObj.tag = cloneObj.tag;
			
			// A click on the copy's button closes the guide. If m_btnCallBack_name was set
			// beforehand, pressing the button also sends that message to m_gameControl.
			if(objClickExit){
				UIButton button = m_cloneObj.GetComponent<UIButton>();
				if(button == null){
					button = m_cloneObj.GetComponentInChildren<UIButton>();
				}
				if(button != null){
					button.onClick.Add(new EventDelegate(exit));
					if((m_btnCallBack_name != null) && (!string.Empty.Equals(m_btnCallBack_name))){
						UIButtonMessage clickMessage = button.gameObject.AddComponent<UIButtonMessage>();
						clickMessage.target = m_gameControl;
						clickMessage.functionName = m_btnCallBack_name;
						clickMessage.trigger = UIButtonMessage.Trigger.OnPress;
					}
				}
			}
			cloneObj.SetActive(false);
		}
		
		m_clickExit = anyClick;
		
		gameObject.SetActive(true);
		hasShow = true;
		m_sphere.SetActive(true);
		m_sphere.GetComponent<UISprite>().alpha = alpha;
		m_bg.SetActive(false);
		// Without a copy, point is taken in the overlay's own local space.
		Vector3 clonePos = (cloneObj != null && m_cloneObj != null) ? m_cloneObj.transform.localPosition : Vector3.zero;
		if(isUseSpherePoint){
			m_sphere.GetComponent<GuideSprite>().setInfo(clonePos + new Vector3(point.x,0,0),0,0);
		}
		else{
			m_sphere.GetComponent<GuideSprite>().setInfo(clonePos,0,0);
		}
		m_guideMessage.SetActive(false);
		m_shou.SetActive(true);
		if(isUseShouPoint){
			m_shou.transform.localPosition = clonePos + point;
		}
		else{
			m_shou.transform.localPosition = clonePos + new Vector3(0,point.y,point.z);
		}
		// The angle picks the animation: 0 or ±180 gives the vertical bounce, ±90 the sideways
		// one, and any other angle none. With isShouXSet the choice waits for Update.
		m_shou.transform.localEulerAngles = new Vector3(0,0,angle);
		if(isShouXSet){
			_isShouSet = true;
			_isShouVec = point;
			if(isShouYSet){
				_isShouYSet = true;
			}
			_isShouAngle = angle;
		}
		else if(angle == 0 || Mathf.Abs(angle) == 180){
			m_shou.GetComponent<GuideShouAnim>().runAnim();
		}
		else if(Mathf.Abs(angle) == 90){
			m_shou.GetComponent<GuideShouAnim>().runRLAnim();
		}
		
		
		return m_cloneObj;
	}
	
	//显示文字遮布
	/*
	 * 0.文字提示信息框
	 * 1.大图片
	 * 2.左右转
	 * 3.显示瞄准镜
	 */
	public string m_btnCallBack_name;
	private bool m_isAim;
	private float m_oldAph;
	private bool m_GunIsMove = false;
	public void ShowOnlyMessage(bool anyClick,string message = "",int type = 0){
		if(hasShow)
			return;
		if(!gameObject.GetComponent<BoxCollider>().enabled){
			gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		
		m_clickExit = anyClick;
		
		if(type == 0){
			if(String.Empty.Equals(message)){
				m_guideMessage.SetActive(false);
			}
			else{
				m_guideMessage.SetActive(true);
				m_showInfo.text = message;
				if(m_guideLRZi != null){
					m_guideLRZi.SetActive(false);
				}
			}
		}
		else if(type == 1){
			m_guideImage.SetActive(true);
			if(m_guideImageBg != null){
				m_guideImageBg.SetActive(true);
			}
		}
		else if(type == 2){
			m_guideLR.SetActive(true);
			if(m_guideLRZi != null){
				m_guideLRZi.SetActive(true);
			}
		}
		else if(type == 3){
			m_aimZi.SetActive(true);
			m_aimZi.GetComponent<UILabel>().text = "调整瞄准镜，瞄准敌人要害";
			m_isAim = true;
			// Saves the background alpha, then makes the background transparent and disables the
			// collider so the player can aim through the overlay. exit restores the alpha.
			m_oldAph = m_bg.GetComponent<UITexture>().alpha;
			gameObject.GetComponent<BoxCollider>().enabled = false;
			m_bg.GetComponent<UITexture>().alpha = 0;
		}
		
		m_shou.SetActive(false);
		gameObject.SetActive(true);
		
		hasShow = true;
		m_sphere.SetActive(false);
		m_bg.SetActive(true);
		
	}
	
	public void setSphereActive(bool isActive){
		m_sphere.SetActive(isActive);
	}
	
	
	public void setMovToTarget(){
		m_techgun = true;
	}
	
	public void setCalGun(){
		m_GunIsMove = false;
	}
	
	private bool m_clickTime = false;
	
	private void TimeExit(){
		if(m_clickTime){
			exit();
		}
	}
	
	
	
	public void exit(){
		if(hasShow){
			if(m_endCallBack != null){
				// The callback is cleared before it runs, so it runs at most once even if it calls
				// exit again.
				endFunction callBack = m_endCallBack;
				m_endCallBack = null;
				callBack();
			}
			m_clickTime = false;
			m_guideMessage.SetActive(false);
			m_guideImage.SetActive(false);
			if(m_guideImageBg != null){
				m_guideImageBg.SetActive(false);
			}
			m_guideLR.SetActive(false);
			if(m_guideLRZi != null){
				m_guideLRZi.SetActive(false);
			}
			m_aimZi.SetActive(false);
			
			m_hasClick = false;
			
			m_shou.SetActive(false);
			
			
			m_endCallBack = null;
			
			m_clickExit = false;
			hasShow = false;
			
			
			m_teachMove = false;
			m_techgun = false;
			m_btnCallBack_name = null;
			if(!m_GunIsMove){
				if(m_inputControl != null){
					m_inputControl.m_techShouldMove = true;
				}
			}
			if(m_xia != null){
				m_xia.SetActive(false);
			}
			if(m_isAim){
				m_bg.GetComponent<UITexture>().alpha = m_oldAph;
				m_isAim = false;
			}
			
			// Restores the original object to its saved active state. An object named aimControl
			// also gets its collider reset to 66 by 305.
			if(m_oldObj != null){
				m_oldObj.SetActive(m_oldState);
				if("aimControl".Equals(m_oldObj.name)){
					m_oldObj.GetComponent<BoxCollider>().size = new Vector3(66,305,0);
				}
				m_oldObj = null;
			}
			
			Destroy(m_cloneObj);
			// Deactivating also unsubscribes from touches through OnDisable.
			gameObject.SetActive(false);
		}
	}
	
	
	
	//显示指示
	public void ShowOnlySphere(Vector3 point,Vector3 scale){
		m_bg.SetActive(false);
		m_sphere.SetActive(true);
		m_sphere.GetComponent<GuideSprite>().setInfo(point,0,0);
		m_sphere.transform.localScale = scale;
	}
	
	/// <summary>
	/// Needs a copy from an earlier ShowSphere that exit has not yet destroyed.
	/// </summary>
	public void SetCloneObj(bool active){
		m_cloneObj.SetActive(active);
	}
	
}
