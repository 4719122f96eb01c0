/*
 * Mirrors isShowLiBaoStatus onto the m_dian badge, whose label is fixed at "1"; Start sets the
 * first state and Update polls each frame, toggling only on a change.
 */
using UnityEngine;

public class LibaoShenMiStates : MonoBehaviour {

  private bool m_isClicked;

  public GameObject m_dian;
  private UILabel m_num;

  void Start()
  {
    m_isClicked = JFPlayerData.Instance.isShowLiBaoStatus();
    if (m_dian != null)
    {
      m_dian.SetActive(m_isClicked);
      m_num = m_dian.GetComponentInChildren<UILabel>();
    }
    if (null != m_num)
    {
      m_num.text = "1";
    }
  }

  void Update()
  {
    if (m_isClicked != JFPlayerData.Instance.isShowLiBaoStatus())
    {
      m_isClicked = JFPlayerData.Instance.isShowLiBaoStatus();
      if ( m_dian != null )
      {
        m_dian.SetActive(m_isClicked);
      }
    }
  }
}
