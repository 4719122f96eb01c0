/*
 * Start hides the panel when getSevenDay exceeds 7 or MapRegion is 1 with MapPrimary below 6,
 * otherwise shows effect and dot per m_alertSevenDay; showEffect toggles both only when the state
 * differs from its cached value.
 */
using UnityEngine;

public class SevenDayActive : MonoBehaviour {

	public GameObject m_parents;

	public GameObject m_effect;

	public GameObject m_dian;

	// Use this for initialization
	void Start () {
		if(JFPlayerData.Instance.getSevenDay() > 7 ||(JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary < 6)){
			//不参加
			m_parents.SetActive(false);
		}else{
			//参加
			if(JFPlayerData.Instance.m_alertSevenDay){
				m_effect.SetActive(true);
				m_dian.SetActive(true);
			}else{
				m_effect.SetActive(false);
				m_dian.SetActive(false);
			}
		}
	}
	bool m_bNowEffectShow = false;
	public void showEffect(int nNum,bool bEffectShow){
		if(m_bNowEffectShow != bEffectShow){
			m_bNowEffectShow = bEffectShow;
			m_effect.SetActive(m_bNowEffectShow);
			m_dian.SetActive(m_bNowEffectShow);
		}
	}
}
