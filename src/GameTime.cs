/*
 * Runs one countdown through static state. setGameTime stores the type and seconds, and the next
 * GameTime Update to see the start flag binds its own UILabel (type 1) or transform and UITexture
 * (type 2). From then on it calls TimeUpdate each frame. Type 1 shows minutes and seconds and
 * blinks in the last ten seconds. Type 2 grows a bar's y scale toward 1 and then pulses its alpha.
 */
using UnityEngine;

public class GameTime : MonoBehaviour {
	
	
	
	private static float m_leftTime;
	private static int m_nType;
	
	private float m_backTime;
	
	private UILabel m_show_1;
	private Transform m_show_2;
	private UITexture m_show_2_Texture;
	private string m_format = "{0:D2}:{1:00.00}";
	private float m_shanTimeBack;
	private float m_continueTime = 0.3f;
	private bool t_shan ;
	
	private Vector3 m_Show2_Vec = new Vector3(1,0,1);
	
	private static float m_maxLeftTime = -1f;
	
	
	
	
	void Start () {
		m_backTime = Time.time;
		m_shanTimeBack = Time.time;
	}
	
	
	
	
	
	
	bool _isTimeUpdate = false;
	/// <summary>
	/// Static, so the first GameTime instance whose Update runs clears it and is the only one that
	/// starts.
	/// </summary>
	static bool _isTimeStart = false;
	
	void Update () 
	{
		if (_isTimeStart) 
		{
			if(m_nType == 1)
				m_show_1 = GetComponent <UILabel>();
			else if(m_nType == 2)
			{
				m_show_2 = transform;
				m_show_2_Texture = m_show_2.GetComponent<UITexture>();
			}
			_isTimeStart = false;
			_isTimeUpdate = true;
			m_backTime = Time.time;
		}
	
		if (_isTimeUpdate)
		{
			TimeUpdate();
		}
	}
	
	public static void setGameTime(int nType,float fTime)
	{
		m_nType = nType;
		m_leftTime = fTime;
		m_maxLeftTime = fTime;
		_isTimeStart = true;
	}
	
	void TimeUpdate()
	{
		if(GameControl.getInstance.GameStatus == GameControl.enGameStatus.pause)
		{
			// Resetting the reference time while paused keeps the paused time out of the next
			// delta.
			m_backTime = Time.time;
			return;
		}
		float nowTime = Time.time - m_backTime;
		m_backTime  = Time.time;
		m_leftTime -=nowTime;
		if(m_nType == 1)
		{
			// For 75.5 seconds left, nowMin is 1 and nowSec is 15.5, shown as "01:15.50". For -3
			// seconds, the cast gives 0 minutes and the clamp below shows "00:00.00".
			int nowMin = (int)(m_leftTime/60);
			float nowSec = m_leftTime - (nowMin*60);
			if(nowMin == 0 && nowSec <=10)
			{
				if(Time.time - m_shanTimeBack >= m_continueTime)
				{
					if(t_shan)
						m_show_1.color = new Color(196.0f/255.0f,65.0f/255.0f,22.0f/255.0f);
					else
						m_show_1.color = new Color(108.0f/255.0f,22.0f/255.0f,22.0f/255.0f);
					
					t_shan = !t_shan;
					m_shanTimeBack = Time.time;
				}
			}
			
			
			
			if(nowSec <=0)
				nowSec =0;
			m_show_1.text = string.Format(m_format,nowMin,nowSec);
		}
		else if(m_nType == 2)
		{
			// -1 only when setGameTime was passed -1; the duration then comes from
			// EnemyController.
			if(m_maxLeftTime == -1)
			{
				m_maxLeftTime = EnemyController.getInstance.getGameTime();
				m_leftTime = m_maxLeftTime;
			}
			else
			{
				if(m_leftTime <= 0)
					m_leftTime = 0;
				if(m_leftTime > 0)
				{
					// Fraction of time used up: 45 of 60 seconds left gives y = 0.25.
					m_Show2_Vec.y = (m_maxLeftTime - m_leftTime)/m_maxLeftTime;
					m_show_2.localScale = m_Show2_Vec;
				}
				else if(m_Show2_Vec.y != 1)
				{
					m_Show2_Vec.y = 1;
					m_show_2.localScale = m_Show2_Vec;
				}
				else if(m_Show2_Vec.y == 1)
				{
						// Alpha swings between 0.7 and 1 in steps of 0.01 per frame.
						if(t_shan)
						{
							if(m_show_2_Texture.alpha < 1)
								  m_show_2_Texture.alpha +=0.01f;
							else
								  t_shan = false;
						}
						else
						{
							if(m_show_2_Texture.alpha > 0.7f)
								m_show_2_Texture.alpha-=0.01f;
							else
								t_shan = true;
						}
				}
			}
		}
	}
	
	/// <summary>
	/// Setting true on type 2 ends the countdown at once.
	/// </summary>
	public static bool playerShoot
	{
		set{
			if(value && m_nType == 2)
				m_leftTime = 0;
		}
	}
	
	
}
