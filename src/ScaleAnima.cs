/*
 * Plays a shrink-in intro: the object starts at m_StartScaleVec, shrinks each frame by 0.1 times
 * m_ScaleSpeed per axis while fading in, and on reaching its authored scale plays its sound,
 * becomes fully opaque and shows m_fubiao if set.
 */
using UnityEngine;

public class ScaleAnima : MonoBehaviour {

	Transform m_selfTransform;
	Vector3 m_StartScale;
	
	public Vector3 m_StartScaleVec;
	public float m_ScaleSpeed;
	public GameObject m_fubiao;
	
	Vector3 m_SpeedScaleVec = new Vector3(0.1f , 0.1f ,0.1f);

	AudioSource m_source;
	UITexture m_Texture;
	
	bool _startAnima = false;
	void Start () {

		m_selfTransform = this.transform;
		m_StartScale = m_selfTransform.localScale;
		m_selfTransform.localScale = m_StartScaleVec;
		m_source = this.GetComponent<AudioSource>();
		m_Texture = this.GetComponent<UITexture>();
		m_Texture.alpha = 0.0f;
		PlayScaleAnima();
	}
	
	// Update is called once per frame
	void Update () {
		if(_startAnima)
		{
			// Only x is compared; shrinking from 2 down to 1 with m_ScaleSpeed 1 takes about ten
			// frames.
			if(m_selfTransform.localScale.x > m_StartScale.x)
			{
				m_selfTransform.localScale -= m_SpeedScaleVec * m_ScaleSpeed;
			}
			else
			{
				m_source.Play();
				m_Texture.alpha = 1.0f;
                
				_startAnima = false;
				if(m_fubiao != null)
				{
					m_fubiao.SetActive(true);
				}
			}
			
			if(m_Texture.alpha < 1.0f)
			{
				m_Texture.alpha += 0.1f;
			}
		}
	}
	
	void PlayScaleAnima()
	{
		_startAnima = true;
	}
}
