/*
 * Plays star animations one after another. The star with m_starId 1 marks itself ready every
 * frame. A star plays at 30 fps only after both playAnimation and setplay have been called on it.
 * When its animation ends, it stops the frames, shows its child texture for m_showTime seconds and
 * calls setplay on m_nextObject's starNumber so the next star can follow.
 */
using UnityEngine;

public class starNumber : MonoBehaviour {
	
	
	public int m_allStar = 3;  //显示的星数
	
	public int m_starId;   //星星的id  1 2 3
	
	private UISpriteAnimation m_spritAnimation;
	
	public GameObject m_nextObject;
	private bool m_playAnimaiton;     //当前播放
	
	private bool m_firstvisit = true;  //是不是首次访问他
	
	private bool m_shouldPlay ;
	
	private UITexture m_texture;
	
	private float m_backTime ;
	
	private float m_showTime = 0.5f;
	
	// Use this for initialization
	void Start () {
		m_spritAnimation = GetComponent<UISpriteAnimation>();
		m_texture = GetComponentInChildren<UITexture>();
		
		if(m_texture)
			m_texture.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(m_starId == 1)     //第一个它是可以播放的
			setplay();
		
		
		// m_firstvisit makes the 30 fps start happen only once.
		if(m_playAnimaiton && m_shouldPlay &&m_firstvisit)
		{
			
			m_spritAnimation.framesPerSecond = 30;
			m_firstvisit = false;
		}
		
		if(m_texture && m_texture.enabled)
		{
			if(Time.time - m_backTime >= m_showTime)
			{
				m_texture.enabled = false;
			}
		}
		
		
		if(m_spritAnimation && m_playAnimaiton && m_shouldPlay)
		{
			if(!m_spritAnimation.isPlaying)
			{
				// A non-zero rate marks a finished run; setting it back to 0 makes this block run
				// once per star.
				if(m_spritAnimation.framesPerSecond != 0)
				{
					m_spritAnimation.framesPerSecond = 0;
					if(m_texture)
					{
						m_backTime = Time.time;
						m_texture.enabled = true;
					}
					
					if(m_nextObject)
					{
						m_nextObject.GetComponent<starNumber>().setplay();
					}
					
				}
			}
		}
	}
	
	public void playAnimation()
	{
		m_playAnimaiton = true;
	}
	
	public void setplay()
	{
		m_shouldPlay = true;
	}
}
