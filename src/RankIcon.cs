/*
 * Rank icon. At start it is disabled for players in region 1 below primary stage 6, or when
 * getShowAD returns 0. showEffect changes the effect and badge only when visibility changes, but
 * updates the count on every call.
 */
using UnityEngine;

public class RankIcon : MonoBehaviour {

	public GameObject m_effect;
	public GameObject m_dian;
	public UILabel m_dianLabel;
	private bool m_bNowEffectShow;

	// Use this for initialization
	void Start () {
		if ((JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary < 6) ||
						JFPlayerData.Instance.getShowAD() == 0)
		{
			gameObject.SetActive(false);
			m_bNowEffectShow = false;
		}
	}

	public void showEffect(int nNum, bool bEffectShow)
	{
		if(m_bNowEffectShow != bEffectShow)
		{
			m_bNowEffectShow = bEffectShow;
			m_effect.SetActive(m_bNowEffectShow);
			m_dian.SetActive(m_bNowEffectShow);
			m_dianLabel.text = nNum.ToString();
		}
		m_dianLabel.text = nNum.ToString();
	}



}
