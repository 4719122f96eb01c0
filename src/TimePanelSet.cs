/*
 * Shows the display object for timer type 1 or 2 and starts the shared GameTime countdown with the
 * given seconds.
 */
using UnityEngine;

public class TimePanelSet : MonoBehaviour {
	
	public GameObject m_Time_1;
	public GameObject m_Time_2;
	
	public void setTimeType(int nType,float fGameTime)
	{
		if(nType == 1)
			m_Time_1.SetActive(true);
		else if(nType == 2)
			m_Time_2.SetActive(true);
		
		
		
		GameTime.setGameTime(nType,fGameTime);
	}
}
