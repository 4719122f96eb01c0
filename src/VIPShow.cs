/*
 * Shows a VIP badge with its remaining days. At Start it calls CheckYueka, then reads VIPCard from
 * player data: "1" and "2" select different textures, and any other value hides the badge.
 * ShowInfo applies a given card and day count.
 */
using UnityEngine;

public class VIPShow : MonoBehaviour {

	public Texture m_VIP_1;
	public Texture m_VIP_2;
	public UITexture m_VIPTex;
	public UILabel m_Label;
	// Use this for initialization
	void Start () {
		UISwitchInputControl.getInstance.CheckYueka ();
		if(JFPlayerData.Instance.VIPCard.Equals("1"))
		{
			m_VIPTex.mainTexture = m_VIP_1;
			m_Label.text = JFPlayerData.Instance.VIPDay;
		}else if(JFPlayerData.Instance.VIPCard.Equals("2"))
		{
			m_VIPTex.mainTexture = m_VIP_2;
			m_Label.text = JFPlayerData.Instance.VIPDay;
		}else
			gameObject.SetActive(false);
	}

	public void ShowInfo(string strVIPCard, string strVIPDay)
	{
		gameObject.SetActive (true);
		// Here card "1" maps to m_VIP_2 and card "2" maps to m_VIP_1, the opposite of Start. Card
		// "1" with "0" days hides the badge.
		if (strVIPCard.Equals ("1") && !strVIPDay.Equals ("0")) 
		{
			m_VIPTex.mainTexture = m_VIP_2;
			m_Label.text = strVIPDay;
		}else if(strVIPCard.Equals("2"))
		{
			m_VIPTex.mainTexture = m_VIP_1;
			m_Label.text = strVIPDay;
		}else
			gameObject.SetActive(false);
	}

}
