/*
 * Delays a texture by m_MaxAnima frames, then tweens it to m_TargetVec in 0.1 seconds and fades it
 * in by 0.1 alpha per frame.
 */
using UnityEngine;

public class MoveAnima : MonoBehaviour {
	
	UITexture m_selfTexture;
	public Vector3 m_TargetVec;

	public int m_MaxAnima;
	int m_nAnima;

	bool m_isStartAnima = false;
	void Start () {
		
		m_selfTexture = this.GetComponent<UITexture>();
		m_selfTexture.alpha = 0.0f;
		StartAnima();

	}
	
	// Update is called once per frame
	void Update () {
		if(m_nAnima < m_MaxAnima)
		{
			m_nAnima ++;
		}
		else
		{
			if(m_isStartAnima)
			{
				TweenPosition.Begin (this.gameObject , 0.1f , m_TargetVec);
				m_isStartAnima = false;
			}
			
			
			if(m_selfTexture.alpha < 1.0f)
			{
				m_selfTexture.alpha+= 0.1f;
			}
		}
	}
	
	void StartAnima()
	{
		m_isStartAnima = true;
	}
}
