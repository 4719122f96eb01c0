/*
 * Controls the notice icon. At start it is disabled for players in region 1 below primary stage 6.
 * Otherwise it stays invisible and unclickable until FouceLogin becomes true, which Update checks
 * every frame. showEffect turns the effect and badge on or off and sets the count.
 */
using UnityEngine;

public class NoticeIcon : MonoBehaviour {

	public GameObject m_effect;
	public GameObject m_dian;
	public UILabel m_dianLabel;
	public UITexture mTexture;
	public BoxCollider mBoxCollider;
	public UITexture mBgTexture;

	/// <summary>
	/// Starts at -1, so the first showEffect call redraws unless it passes a count of -1 with the
	/// effect off.
	/// </summary>
	private int m_nNum = -1;
	private bool m_bNowEffectShow;
	// Use this for initialization
	void Start () {
		if (JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary < 6)
		{
			gameObject.SetActive(false);
		}
		else if(!JFPlayerData.Instance.FouceLogin)
		{
			mTexture.enabled = false;
			mBoxCollider.enabled = false;
			mBgTexture.enabled = false;
		}
	}

	public void showEffect(int nNum, bool bEffectShow)
	{
		// Redraws only when the visibility or the count differs from the last call.
		if (m_bNowEffectShow != bEffectShow || m_nNum != nNum)
		{
			m_nNum = nNum;
			m_bNowEffectShow = bEffectShow;
			m_effect.SetActive(m_bNowEffectShow);
			m_dian.SetActive(m_bNowEffectShow);
			m_dianLabel.text = nNum.ToString();
		}
	}

	void Update()
	{
		if(JFPlayerData.Instance.FouceLogin && !mTexture.enabled)
		{
			mTexture.enabled = true;
			mBoxCollider.enabled = true;
			mBgTexture.enabled = true;
		}
	}
}
