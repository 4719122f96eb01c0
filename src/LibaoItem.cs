/*
 * Switches a gift button between clickable (m_color[0], corner mark shown) and non-clickable
 * (m_color[1], mark hidden).
 */
using UnityEngine;

public class LibaoItem : MonoBehaviour
{
    public UITexture m_btn;
    public GameObject m_jiao;

    public Color[] m_color;

    public void setDisClick()
    {
        m_btn.color = m_color[1];
        // UIButtonColor tints back to defaultColor after hover and press, so it is set too to keep
        // the new colour.
        m_btn.gameObject.GetComponent<UIButtonColor>().defaultColor = m_color[1];
        m_jiao.SetActive(false);
    }

    public void setClick()
    {
        m_btn.color = m_color[0];
        m_btn.gameObject.GetComponent<UIButtonColor>().defaultColor = m_color[0];
        m_jiao.SetActive(true);
    }
}
