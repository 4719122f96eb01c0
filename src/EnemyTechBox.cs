/*
 * Shows a box whose two signs repeatedly grow and slide out to either side of it, and, when
 * doCallToEnemy is called, assigns the box to one idle technology enemy and switches the signs for
 * smoke. Start must run before Update, since it sets the sign targets.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyTechBox : MonoBehaviour
{
	private Transform m_selfTransform;
	private bool m_hasDestory;
	
	public GameObject m_smokeObj;
	public Transform m_signLeftTransform;
	public Transform m_signRightTransform;
	private Vector3 m_signLeft;
	private Vector3 m_signRight;
	private Vector3 m_startLeftPos;
	private Vector3 m_startRightPos;
	
	private Vector3 m_startScale = Vector3.zero;
	private Vector3 m_endScale = new Vector3(0.1f,0.1f,0.1f);
	
	private float m_Time_1 = 0f;
	
	private Vector3 tmpScale;
	
	void Start()
	{
		m_selfTransform = transform;
		GameObject obj = GameObject.FindGameObjectWithTag("MainCamera");
		if(obj != null)
		{
			m_selfTransform.LookAt(obj.transform);
			
		}
		m_startLeftPos = m_signLeftTransform.position;
		m_startRightPos = m_signRightTransform.position;
		// Targets lie one unit to each side of the box and 1.5 above it, measured after the box
		// has turned to face the camera.
		m_signLeft = m_selfTransform.position-m_selfTransform.right+m_selfTransform.up*1.5f;
		m_signRight = m_selfTransform.position+m_selfTransform.right+m_selfTransform.up*1.5f;
	}
	
	void Update()
	{
		doCallSelf();
	}

	private void doCallSelf()
	{
		if(m_hasDestory)
		{
			return;
		}
		if(m_Time_1 < 1f)
		{
			m_Time_1 += Time.deltaTime;
			tmpScale = Vector3.Lerp(m_startScale,m_endScale,m_Time_1);
			m_signLeftTransform.position = Vector3.Lerp(m_startLeftPos,m_signLeft,m_Time_1);
			m_signLeftTransform.localScale = tmpScale;
			m_signRightTransform.position = Vector3.Lerp(m_startRightPos,m_signRight,m_Time_1);
			m_signRightTransform.localScale = tmpScale;
			if(m_Time_1 >= 1f)
			{
				// Subtracting one restarts the one-second animation, so the signs loop; Lerp
				// clamps its factor, so an overshoot such as 1.02 still shows the end pose before
				// wrapping to 0.02.
				m_Time_1--;
			}
		}
	}
	
	public void doCallToEnemy()
	{
		if(m_hasDestory)
		{
			return;
		}
		m_hasDestory = true;
		
		foreach(KeyValuePair<string,Enemy> p in EnemyController.getInstance.Enemies)
		{
			Enemy m_enemy = p.Value;
			// Only the first enemy, in the dictionary's order, that is a live technology enemy,
			// not running and not yet wounded gets this box as its target.
			if(m_enemy && m_enemy.m_enemyType == EnemyTypeEnum.TechnologyEnemy && !m_enemy.m_enemyHealth.m_IsDeath && !((TechnologyEnemy)m_enemy).m_isRun && !((TechnologyEnemy)m_enemy).m_hasWounded)
			{
				((TechnologyEnemy)m_enemy).m_woundedTransform = transform;
				((TechnologyEnemy)m_enemy).m_hasWounded = true;
				break;
			}
		}
		m_signLeftTransform.gameObject.SetActive(false);
		m_signRightTransform.gameObject.SetActive(false);
		
		m_smokeObj.SetActive(true);
	}
}
