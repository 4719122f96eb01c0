/*
 * Shows one reward slot. setGoods only stores the text, an icon index and an optional texture; the
 * next Update applies them, so changes appear a frame after the call. The first time it applies,
 * it records the widget's size and position as the baseline and derives scale factors against 118
 * by 109. Indexes 5 and 6 show a money label with a raised icon, and other indexes from 0 to 7
 * show a name sprite and label.
 */
using UnityEngine;

public class GetGoodItem : MonoBehaviour
{
	public UITexture m_goodTexture;
	public UILabel m_moneyLabel;
	public UISprite m_moneyLabelTexture;
	public UISprite m_getGoodName;
	public UILabel m_getGoodLabel;
	public GameObject m_getGoodX;
	private int width;
	private int height;
	private float widthScale;
	private float heightScale;
	private Vector3 localPos=Vector3.zero;
	private string m_Text;
	private int m_nTexNum;
	private Texture m_Tex;
	private bool m_startSet;
	public void setGoods(string text, int nTexNum, Texture tex = null)
	{
		m_Text = text;
		m_nTexNum = nTexNum;
		m_Tex = tex;
		m_startSet = true;
	}
	void Update()
	{
		if (m_startSet)
		{
			m_startSet = false;
			// Zero width and height mean no baseline has been captured yet, so the capture runs
			// only once.
			if (width == 0 && height == 0)
			{
				width = m_goodTexture.width;
				height = m_goodTexture.height;
				localPos = m_goodTexture.transform.localPosition;
				// For example, a 236 by 218 widget gives scales of 2 and 2, so a custom 50 by 40
				// texture is drawn at 100 by 80.
				widthScale = width / 118f;
				heightScale = height / 109f;
			}
			set();
		}
	}
	void set()
	{
		// Any index outside 0 to 7 leaves the slot unchanged.
		if (m_nTexNum == 5 || m_nTexNum == 6)
		{
			m_getGoodName.gameObject.SetActive(false);
			m_getGoodLabel.gameObject.SetActive(false);
			m_moneyLabel.gameObject.SetActive(true);
			if (m_Tex != null)
			{
				m_goodTexture.mainTexture = m_Tex;
                m_goodTexture.width = (int)(m_Tex.width * widthScale);
                m_goodTexture.height = (int)(m_Tex.height * heightScale);
			}
			else
			{
				m_goodTexture.mainTexture = GoodsList.getInstance.m_goodList[m_nTexNum];
				m_goodTexture.width = width;
				m_goodTexture.height = height;
			}
			
			m_moneyLabel.text = m_Text;
			// Lifts the icon by a tenth of the baseline height, for example by 10 units when the
			// height is 100.
			m_goodTexture.transform.localPosition = localPos + new Vector3(0, height * 0.1f, 0);
		}
		else if (m_nTexNum >= 0 && m_nTexNum <= 7)
		{
			m_moneyLabel.gameObject.SetActive(false);
			m_getGoodName.gameObject.SetActive(true);
			m_getGoodLabel.gameObject.SetActive(true);
			m_goodTexture.mainTexture = GoodsList.getInstance.m_goodList[m_nTexNum];
			m_goodTexture.width = width;
			m_goodTexture.height = height;
			m_goodTexture.transform.localPosition = localPos;
			m_getGoodLabel.text = m_Text;
			// Sprite names count from 1, so index 0 uses prop_tittle_1.
			m_getGoodName.spriteName = "prop_tittle_" + (m_nTexNum + 1);
		}
	}

}
