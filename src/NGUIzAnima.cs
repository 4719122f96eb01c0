/*
 * Flipbook animation: every m_speed updates it shows the next texture from Animas, wrapping to the
 * first after the last; StopPlay pauses the count and StartPlay resumes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGUIzAnima : MonoBehaviour {

	public List<Texture2D> Animas = new List<Texture2D>();
	
	UITexture m_mainTexture;
	int m_frame;
	public int m_speed;
	int m_speedO;
	
	public bool m_isPlayOnAwake = true;
	
	void Start () {
		m_mainTexture = this.GetComponent<UITexture>();
	}
		
	// Update is called once per frame
	void Update () {
		if(m_isPlayOnAwake)
		{
			// On the first update only, the object is switched off and on again.
			if(m_speedO == 0)
			{
				gameObject.SetActive(false);
				gameObject.SetActive(true);
			}
			
			if(m_speedO % m_speed == 0)
			{
				PlayAnimation();
			}
			
			m_speedO ++;
		}
	}
	
	void PlayAnimation()
	{
		m_mainTexture.mainTexture = Animas[m_frame];
		if(m_frame >= Animas.Count - 1)
		{
			m_frame = 0;
		}
		else
		{
			m_frame ++;
		}
	}
	
	public void StartPlay()
	{
		m_isPlayOnAwake = true;
	}
	
	public void StopPlay()
	{
		m_isPlayOnAwake = false;
	}
}
