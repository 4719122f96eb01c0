/*
 * Left-column notice button. It shows a notice's title, tint and new marker, and sends clicks to
 * NoticeManage using the object's name, which NoticeManage sets to the notice key.
 */
using UnityEngine;

public class NoticeLeftBtn : MonoBehaviour {

	public UILabel m_tittleLabel;
	public UITexture m_BtnTexture;
	public GameObject m_NewTexture;

	public void BtnInfoInit(NoticeItemInfo info)
	{
		m_tittleLabel.text = info.tittleStr;
		m_BtnTexture.color = info.colorBtn;
		m_NewTexture.SetActive(info.bStatus);
	}

	public void New_Item()
	{
		NoticeManage.getInstance.NoticeLeft_Item (gameObject.name);
	}

	public void reSetNew()
	{
		// Hides the new marker once the stored notice, looked up by this object's name, is no
		// longer marked new.
		if(!JFPlayerData.Instance.NoticeItems[gameObject.name].bStatus && m_NewTexture.activeSelf)
		{
			m_NewTexture.SetActive(false);
		}
	}
}
