/*
 * Switches the texture and the sprite atlas together: setToGun uses index 0 of both arrays and
 * setBack uses index 1.
 */
using UnityEngine;

public class BackButton : MonoBehaviour
{
	public Texture[] m_tex;

	public UITexture m_uitex;

	public UISprite m_selfSprite;

	public UIAtlas[] m_Atlas;

	public void setToGun()
	{
		m_uitex.mainTexture = m_tex[0];
		m_selfSprite.atlas = m_Atlas[0];
	}

	public void setBack()
	{
		m_uitex.mainTexture = m_tex[1];
		m_selfSprite.atlas = m_Atlas[1];
	}
}
