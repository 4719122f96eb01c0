/*
 * Counts the label up from 0 to m_number over roughly m_secends seconds after m_hasScore is set,
 * then writes the exact value and stops.
 */
using UnityEngine;
	
public class ScoreNumber : MonoBehaviour {
	
	private UILabel m_label;
	public int m_number = 100;    //得分编号
	public float m_secends  = 6.0f;
	
	private float m_addNumber;
	private float m_nowNumber;
	
	private bool m_firstSet;
	
	public bool m_hasScore;
	private bool m_hasAdd; 
	
	// Use this for initialization

	
	void Start () {
		m_label = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		if(m_label != null && m_hasScore)
		{
			if(!m_hasAdd)
			{
				m_hasAdd = true;
				// The step is fixed from the first frame's deltaTime. For 100 points over 6 s at
				// 0.02 s per frame, the step is 100/300, about 0.33 per frame, so a changing frame
				// rate changes the real duration.
				m_addNumber = m_number / (m_secends/Time.deltaTime);
			}
			if(m_nowNumber <= m_number)
			{
				m_label.text =((int)(m_nowNumber)).ToString();
				m_nowNumber +=m_addNumber;
				
			}
			else
			{
				if(!m_firstSet)
				{
					m_firstSet = true;
					m_hasScore = false;
					m_label.text = m_number.ToString();
				}	
			}
			
		}
	}
}
