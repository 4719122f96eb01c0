/*
 * Controls the invite menu icon. At start it hides itself for players in region 1 below primary 6,
 * or when the ad flag is 0. showEffect toggles a highlight effect and a counter badge.
 */
using UnityEngine;

public class InvitelIcon : MonoBehaviour {

	public GameObject m_effect;
	public GameObject m_dian;
	public UILabel m_dianLabel;
    private bool m_bNowEffectShow;
	// Use this for initialization
	void Start () 
    {
        if ((JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary < 6) || JFPlayerData.Instance.getShowAD() == 0)
        {
            gameObject.SetActive(false);
        }
	}

	public void showEffect(int nNum, bool bEffectShow)
	{
        // Only a change in the flag does anything, so a new number with the same flag leaves the
        // label as it was.
        if (m_bNowEffectShow != bEffectShow)
        {
            m_bNowEffectShow = bEffectShow;
            m_effect.SetActive(m_bNowEffectShow);
            m_dian.SetActive(m_bNowEffectShow);
            m_dianLabel.text = nNum.ToString();
        }
	}
}
