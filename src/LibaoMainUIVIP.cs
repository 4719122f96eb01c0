/*
 * Hides the VIP entry when VIPCard is "1" or "2" or its show flag is off; otherwise rechecks after
 * 5 seconds, then every 3, for the card values only.
 */
using UnityEngine;

public class LibaoMainUIVIP : MonoBehaviour {
  private float m_UpdateTime;
  void Start()
  {
    if (JFPlayerData.Instance.VIPCard.Equals("1") || JFPlayerData.Instance.VIPCard.Equals("2") || !Global.bVIPShowControl )
    {
      this.gameObject.SetActive(false);
    }
    else
    {
      m_UpdateTime = Time.time + 5;
    }
  }

  void Update()
  {
    if (m_UpdateTime < Time.time)
    {
      m_UpdateTime = Time.time + 3;
      if (JFPlayerData.Instance.VIPCard.Equals("1") || JFPlayerData.Instance.VIPCard.Equals("2"))
      {
        this.gameObject.SetActive(false);
      }
    }
    
  }
}
