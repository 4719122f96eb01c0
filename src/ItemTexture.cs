/*
 * Swaps a UITexture between an enable texture and a disable texture on each click, with state code
 * 1 for enable and 2 for disable.
 */
using UnityEngine;
 

public class ItemTexture : MonoBehaviour {
    public int m_StartAtWitchTexture; //0 unknow,1 enableTexture,2 disableTexture

    private UITexture m_mainTexutre;
    private int m_useTexture;

    public Texture m_EnableTexture;
    public Texture m_DisableTexture;
   

    // Use this for initialization
    void Start()
    {
        m_mainTexutre = GetComponent<UITexture>();

        if (m_StartAtWitchTexture == 1)
        {
            m_mainTexutre.mainTexture = m_EnableTexture;
        }
        else if (m_StartAtWitchTexture == 2)
        {
            m_mainTexutre.mainTexture = m_DisableTexture;
        }
        // With a start code of 0 the texture is left as it was. Any state other than 1 then
        // switches to the enable texture on the first click.
        m_useTexture = m_StartAtWitchTexture;
    }

    public void OnClick()
    {
        if (m_useTexture == 1)
        {
            m_useTexture = 2;
            m_mainTexutre.mainTexture = m_DisableTexture;
        }
        else
        {
            m_useTexture = 1;
            m_mainTexutre.mainTexture = m_EnableTexture;

        }
    }
}
