/*
 * Starts with the texture and effect hidden unless the control flag is on and lock 8 is nonzero,
 * then checks every 10 seconds and reveals both once lock 8 reads 1, also switching the start
 * button's atlas.
 */
using UnityEngine;

public class LibaoMainUILibao02 : MonoBehaviour {

  public UITexture m_mainTexture;
  public GameObject m_effect;

  private float m_UpdateTime;

  void Start()
  {
    if (!Global.TELVATOControl || JFPlayerData.Instance.getLockInfo(8) == 0)
    {
      m_mainTexture.enabled = false;
      m_effect.SetActive(false);

      m_UpdateTime = Time.time + 10;
    }

  }

  void Update()
  {
    // Once the texture is enabled this check stops running, so nothing here hides it again.
    if (m_mainTexture.enabled == false && m_UpdateTime < Time.time)
    {
      m_UpdateTime = Time.time + 10;

      if (Global.TELVATOControl && JFPlayerData.Instance.getLockInfo(8) == 1)
      {
        m_mainTexture.enabled = true;
        m_effect.SetActive(true);
        if ( UISwitchInputControl.getInstance != null )
        {
          UISwitchInputControl.getInstance.m_StartBtnObj.GetComponent<UISprite>().atlas = UISwitchInputControl.getInstance.m_StartLibaoBtn[1];
        }
      }
    }

  }

}
