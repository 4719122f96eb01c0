/*
 * Shows one shortfall row: setInfo puts the given texture into m_ico and the text into m_label.
 */
using UnityEngine;

public class AttrNotEnoughItem : MonoBehaviour {
 
    public UITexture m_ico;
    public UILabel m_label;

	// Use this for initialization
	void Start () {
 
    }

    //设置图片,文字信息
    public void setInfo(Texture ico,string tex)
    {
        m_ico.mainTexture = ico;
        m_label.text = tex;
    }


}
