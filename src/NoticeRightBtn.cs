/*
 * Claim button. Its BtnEnable setter swaps between the enabled and disabled textures and turns the
 * UIButton on or off to match.
 */
using UnityEngine;

public class NoticeRightBtn : MonoBehaviour {

	public UIButton m_button;
	public UITexture m_buttonTex;
	public Texture m_btnEnable;
	public Texture m_btnDisable;

	public bool BtnEnable
	{
		set{
			if(value)
				m_buttonTex.mainTexture = m_btnEnable;
			else
				m_buttonTex.mainTexture = m_btnDisable;
			m_button.enabled = value;
		}
	}
}
