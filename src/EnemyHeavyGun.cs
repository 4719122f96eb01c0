/*
 * Runs a heavy gun's firing: shoot turns on the animator, muzzle flash and sound, and while firing
 * Update spawns a bullet every 0.1 seconds at the muzzle. shootStop undoes all of that, while
 * stopMusic only halts spawning and sound.
 */
using UnityEngine;

public class EnemyHeavyGun : MonoBehaviour
{
	private Animator m_animator;
	public GameObject m_fireAnimaObj;
	private AudioSource m_selfSource;
	
	public Transform m_BulletTransform;
	public GameObject m_Bullet_wei;
	
	private Vector3 _addRotate = new Vector3(0f,-90f,0f);
	private bool _isShoot;
	private float _ShootTime;
	private float _ShootDeTime = 0.1f;
	private Vector3 _addHeightVec = new Vector3(0f,0.2f,0f);
	void Start()
	{
		m_animator = GetComponent<Animator>();
		m_animator.SetBool("shoot",false);
		if(m_fireAnimaObj.activeSelf)
		{
			m_fireAnimaObj.SetActive(false);
		}
		m_selfSource = GetComponent<AudioSource>();
	}
	
	public void shoot()
	{
		m_animator.enabled = true;
		m_animator.SetBool("shoot",true);
		m_fireAnimaObj.SetActive(true);
		m_selfSource.Play();
		// Setting the time to now lets the first bullet spawn on the next frame where Time.time
		// has moved on.
		_ShootTime = Time.time;
		_isShoot = true;
	}
	
	public void shootStop()
	{
		_isShoot = false;
		m_animator.SetBool("shoot",false);
		m_fireAnimaObj.SetActive(false);
		m_selfSource.Stop();
		m_animator.enabled = false;
	}

	public void stopMusic()
	{
		_isShoot = false;
		m_selfSource.Stop();
	}
	
	public void setBulletGunRotate(Vector3 addRotate)
	{
		m_BulletTransform.localRotation = Quaternion.Euler(addRotate);
	}
	
	void Update () 
	{
		if(_isShoot && _ShootTime < Time.time)
		{
			_ShootTime = Time.time+_ShootDeTime;
			// Bullets start 0.2 above the muzzle and are parented to it, so setBulletGunRotate
			// turns new and already spawned bullets alike.
			GameObject enemyBubble = (GameObject)Instantiate(m_Bullet_wei,m_BulletTransform.position+_addHeightVec,Quaternion.identity);
			enemyBubble.transform.parent = m_BulletTransform;
			enemyBubble.transform.localRotation = Quaternion.Euler(_addRotate);
		}
	}
}
