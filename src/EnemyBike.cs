/*
 * Drives a bike's animation by run mode and, once it is hit, keeps it rolling forward until the
 * current run clip has finished, then plays the death state. The setRun methods set both the
 * Animator's runtype and the state name that Update waits on, so the latest one called before
 * setBikeDeath decides which clip must end.
 */
using UnityEngine;

public class EnemyBike : MonoBehaviour
{
	public Animator m_animator;
	private int type = 0;
	private float m_time = 0f;
	private float m_speedTime = 2f;
	private bool m_ismove = false;
	private float m_speed = 1f;
	private string m_aniStr = "Base Layer.runslow";
	
	private void Start ()
	{
		m_animator = GetComponent<Animator>();
	}
	
	public void setRunFast()
	{
		m_animator.SetInteger("runtype", 1);
		type = 1;
		m_aniStr = "Base Layer.runfast";
	}
	
	public void setRunSlow()
	{
		m_animator.SetInteger("runtype", 0);
		type = 0;
		m_aniStr = "Base Layer.runslow";
	}
	
	public void setRunStop()
	{
		m_animator.SetInteger("runtype", 2);
		type = 2;
		m_aniStr = "Base Layer.runstop";
	}
	
	/// <summary>
	/// Hit type 3 skips the roll-out and plays the death state at once; a stopped bike starts with
	/// m_time already at its 2-second limit, so only the clip end is awaited.
	/// </summary>
	public void setBikeDeath(int hitType)
	{
		if(hitType == 3)
		{runDeath();return;}
		switch(type)
		{
			case 0:
			{
				m_ismove = true;
				m_speed = 2f;
				break;
			}
			
			case 1:
			{
				m_speed = 2f;
				m_ismove = true;
				break;
			}
			case 2:
			{
				m_time = m_speedTime;
				m_ismove = true;
				break;
			}
		}
	}
	
	public void runDeath()
	{
		 m_animator.SetInteger("runtype", 3);
	}
	
	void OnCollisionEnter(Collision collision)
	{
		m_time = m_speedTime;
		Debug.Log(collision.collider.tag);
	}
	
	void Update ()
	{
		if(m_ismove)
		{
			AnimatorStateInfo info = m_animator.GetCurrentAnimatorStateInfo(0);
			
			if(m_time >= m_speedTime && info.nameHash == Animator.StringToHash(m_aniStr) && !m_animator.IsInTransition(0) && info.normalizedTime >= 1f)
			{
				m_ismove = false;
				runDeath();
				return;
			}
			transform.Translate(Vector3.forward * Time.deltaTime * m_speed);
			m_time += Time.deltaTime;
		}
	}
}
