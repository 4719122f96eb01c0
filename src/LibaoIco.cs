/*
 * Decides once in Start whether the gift icon is visible, and lets callers toggle its effect and
 * dot.
 */
using UnityEngine;

public class LibaoIco : MonoBehaviour 
{
    public GameObject m_effect;
    public GameObject m_dian;

    private bool m_isShow = false;

    private bool m_bNowEffectShow = false;

    void Start()
    {
        // Hidden in region 1 before primary map 6.
        if (JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary < 6)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // Otherwise shown if any of lock ids 1, 2 and 4 to 7 reads 0; id 3 is skipped.
            for (int i = 0; i < 7; ++i)
            {
                if (i == 2) continue;

                if (JFPlayerData.Instance.getLockInfo(i + 1) == 0)
                {
                    m_isShow = true;
                    break;
                }

            }
            gameObject.SetActive(m_isShow);
        }
    }

    public void showEffect(int nNum, bool bEffectShow)
    {
        // Objects are switched only when the requested value differs from the current one.
        if (m_bNowEffectShow != bEffectShow)
        {
            m_bNowEffectShow = bEffectShow;
            m_effect.SetActive(m_bNowEffectShow);
            m_dian.SetActive(m_bNowEffectShow);
        }
    }
}
