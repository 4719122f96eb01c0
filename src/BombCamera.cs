/*
 * Plays a short scripted camera fly-by. BombCameraRun hides the main and gun cameras, places this
 * camera near a target and starts Update. Update then moves the camera frame by frame while it
 * keeps looking at the target. At the end it hands control back through
 * UIInputControl.BulletCameraOver. Time.timeScale is changed during the run and set back to 1
 * before the run ends.
 */
using UnityEngine;

public class BombCamera : MonoBehaviour {
	
	public GameObject m_UIRoot;
	
	private Transform m_selfTransform;
	private Camera m_selfCamera;
	
	public Camera m_MainCamera,m_GunCamera;

	// Use this for initialization
	void Start () {
		m_selfTransform = transform;
		m_selfCamera = GetComponent<Camera>();
	}
	
	private bool _isBombCameraRun = false;
	private int _moveNum = 0;
	private Vector3 m_TargetPos;
	
	private float m_add = -1;
	
	private float m_OverTime = 4.5f;
	
	void Update () {
		if(_isBombCameraRun){
			if(_moveNum < 10){
				if(_moveNum == 0){
					Time.timeScale = 1f;
					Time.fixedDeltaTime = 0.02f * Time.timeScale;
					// On the first frame the 4.5 becomes an absolute real-time deadline, so the
					// run stops 4.5 real seconds from now even if frame 150 is never reached.
					m_OverTime += Time.realtimeSinceStartup;
				}
				else if(_moveNum == 9){
					Time.timeScale = 0.05f;
				}
				m_selfTransform.localPosition -= (m_selfTransform.right - m_selfTransform.forward * 0.3f) * Mathf.Pow(2.0f,m_add) * 0.03f;
				m_selfTransform.LookAt(m_TargetPos);
			}
			else if(_moveNum < 90){
				// On a first run m_add starts at -1, so the step factor 2^m_add grows from 0.5 to
				// about 1.52 over these 80 frames. Steps count frames, not elapsed time.
				m_add += 0.02f;
				m_selfTransform.localPosition -= (m_selfTransform.right - m_selfTransform.forward * 0.3f) * Mathf.Pow(2.0f,m_add) * 0.03f;
				m_selfTransform.LookAt(m_TargetPos);
			}
			else if(_moveNum < 150){
				if(m_add > -1)
				{
					// Eases the step back down and stops easing once m_add is no longer above -1.
					m_add -= 0.06f;
				}
				m_selfTransform.localPosition -= (m_selfTransform.right - m_selfTransform.forward * 0.03f) * Mathf.Pow(2.0f,m_add) * 0.02f;
				m_selfTransform.LookAt(m_TargetPos);
				
				if(Time.timeScale != 1){
					Time.timeScale = 1;
					Time.fixedDeltaTime = 0.02f * Time.timeScale;
				}
				
			}
			else{
				_isBombCameraRun = false;
				UIInputControl.getInstance.BulletCameraOver();
				return;
			}
			
			if(m_OverTime < Time.realtimeSinceStartup){
				if(Time.timeScale != 1){
					Time.timeScale = 1 ;
					Time.fixedDeltaTime = 0.02f * Time.timeScale;
				}
				_isBombCameraRun = false;
				UIInputControl.getInstance.BulletCameraOver();
				return;
			}
			
			
			_moveNum ++;
		}
	}
	
	public void BombCameraRun(Vector3 targetPos,Transform mainCameraTransform){
		_moveNum = 0;
		Time.timeScale = 0.02f;
		m_MainCamera.enabled = false;
		m_MainCamera.gameObject.SetActive(false);
		m_GunCamera.enabled = false;
		m_TargetPos = targetPos;
		
		mainCameraTransform.LookAt(m_TargetPos);
		// The main camera is turned to the target first, so this camera can start 2 units above
		// the target and 10 units back along that view line.
		m_selfTransform.position = m_TargetPos + Vector3.up * 2 - mainCameraTransform.forward * 10;
		m_selfTransform.LookAt(m_TargetPos);
		m_selfCamera.enabled = true;
		GetComponent<AudioListener>().enabled = true;
		
		_isBombCameraRun = true;
	}
}
