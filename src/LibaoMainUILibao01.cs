/*
 * Shows the small gift icon only while its control flag is on, which the DIANXIN channel forces,
 * and lock 9 is not 1; every 10 seconds it rechecks and hides once lock 9 becomes 1.
 */
using UnityEngine;

public class LibaoMainUILibao01 : MonoBehaviour {
  public Texture m1Tex;
  public UITexture mTexture;
  private float m_UpdateTime;
  void Start()
  {
    if (Global.CHANNEL.Equals("DIANXIN"))
    {
      Global.bSmallGiftControl = true;
    }
    if ( !Global.bSmallGiftControl || JFPlayerData.Instance.getLockInfo(9) == 1)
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
      if (JFPlayerData.Instance.getLockInfo(9) == 1)
      {
        this.gameObject.SetActive(false);
      }
    }
  }
}
