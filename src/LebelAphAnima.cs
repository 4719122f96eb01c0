/*
 * Makes a label pulse: every m_speed frames its alpha moves by 0.1, turning down at 1.2 and up at
 * 0.5.
 */
using UnityEngine;

public class LebelAphAnima : MonoBehaviour {

	UILabel m_selfTexture;
	public float m_speed;
	int m_nIndex;
	float m_alpha = 0.1f;
	void Start () {

		m_selfTexture = this.GetComponent<UILabel>();

	}
	
	// Update is called once per frame
	void Update () {
		if (m_nIndex % m_speed == 0)
		{
			if(m_selfTexture.alpha >= 1.2f)
			{
				m_alpha = -0.1f;
			}
			else if(m_selfTexture.alpha <= 0.5f)
			{
				m_alpha= 0.1f;
			}

			m_selfTexture.alpha += m_alpha;


		}

		m_nIndex++;
	}
}
