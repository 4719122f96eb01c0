/*
 * Sets a reward slot's label and icon directly, with no sizing or deferral.
 */
using UnityEngine;

public class GetGoodItem2 : MonoBehaviour
{
    public UILabel m_label;
    public UITexture m_tex;
    public void setGoods(string text, Texture ui)
	{
        m_label.text = text;
        m_tex.mainTexture = ui;
	}
}
