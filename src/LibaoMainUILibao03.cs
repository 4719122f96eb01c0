/*
 * Hides the big gift icon when its control flag is off, lock 4 is 1, or PhoneType is not 1;
 * otherwise rechecks every 10 seconds and hides once lock 4 becomes 1.
 */
using UnityEngine;

public class LibaoMainUILibao03 : MonoBehaviour {
   public UITexture mTexture;

   private float m_UpdateTime;
  void Start()
  {
    if ( !Global.bBigGiftControl || JFPlayerData.Instance.getLockInfo(4) == 1 || JFPlayerData.Instance.PhoneType != 1)
    {
      this.gameObject.SetActive(false);
    }
    else
    {
      m_UpdateTime = Time.time + 10;
    }
  }

  void Update()
  {
    if (m_UpdateTime < Time.time)
    {
      m_UpdateTime = Time.time + 10;

      if (JFPlayerData.Instance.getLockInfo(4) == 1)
      {
        this.gameObject.SetActive(false);
      }
    }
  }
}
