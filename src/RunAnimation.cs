/*
 * Keeps the sprite animation paused at 0 fps until Test sets 15 fps, and hides the sprite once
 * that animation stops playing.
 */
using UnityEngine;

public class RunAnimation : MonoBehaviour {
	
	private UISpriteAnimation m_spriteAnimation;
	
	private UISprite m_sprite;
	
	
	
	// Use this for initialization
	void Start () {
		m_spriteAnimation = GetComponent<UISpriteAnimation>();
		m_spriteAnimation.framesPerSecond = 0;
		m_sprite = GetComponent<UISprite>();
		m_sprite.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(m_spriteAnimation)
		{
			if(!m_spriteAnimation.isPlaying)
			{
				// A rate of 0 means the animation has not been started, so the sprite stays
				// visible.
				if(m_spriteAnimation.framesPerSecond != 0)
				{
					if(m_sprite.enabled)
						m_sprite.enabled = false;
				}
			}
		}
	}
	
	public void Test()
	{
		m_spriteAnimation.framesPerSecond = 15;
	}
	
}
