/*
 * Icon for the daily tasks, hidden in region 1 while MapPrimary is below 6. showEffect switches
 * the highlight and count badge together.
 */
using UnityEngine;

public class EveryDayIcon : MonoBehaviour {

    public GameObject m_effect;
    private bool m_bNowEffectShow;
    public GameObject m_dian;
    public UILabel m_dianLabel;

    void Start() {
        if (JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary < 6) {
            this.gameObject.SetActive(false);
        }
    }

    public void showEffect(int nNum, bool bEffectShow) {
        // The badge number is written only when the on/off state changes; a new count with the
        // same state keeps the old number.
        if (m_bNowEffectShow != bEffectShow) {
            m_bNowEffectShow = bEffectShow;
            m_effect.SetActive(m_bNowEffectShow);
            m_dian.SetActive(m_bNowEffectShow);
            m_dianLabel.text = nNum.ToString();
        }
    }
}
