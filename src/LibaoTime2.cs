/*
 * Same countdown as LibaoTime, fixed to type 1 at Start, but it also hides itself when lock 8 is
 * 1, when the key already holds "false", or when the countdown ends. The label refresh and the
 * lock check share one branch per frame.
 */
using UnityEngine;

public class LibaoTime2 : MonoBehaviour {

  public UILabel m_label;

  private System.DateTime m_nowTime;
  private System.TimeSpan m_timeSpan;
  bool m_bnowTime;
  private float changeTime;

  private int m_nType;

  void Start()
  {
    // The key holds "false" once the offer expired, so there is nothing to count.
    if (JFPlayerData.Instance.getLockInfo(8) == 1 || PlayerPrefs.GetString("LiBaoTime").Equals("false"))
    {
      this.gameObject.SetActive(false);
    }
    else
    {
      // m_nType starts at 0, so type 1 always passes the change check and loads the deadline.
      setShowType(1);
    }
  }

	// Update is called once per frame
	void Update () {
    if (m_bnowTime  && changeTime < Time.time )
    {
      changeTime = Time.time + 1f;

      m_timeSpan = m_nowTime - System.DateTime.Now;

      m_label.text = m_timeSpan.Hours.ToString("D2") + ":" + m_timeSpan.Minutes.ToString("D2") + ":" + m_timeSpan.Seconds.ToString("D2");
      if (m_timeSpan.Hours <= 0 && m_timeSpan.Minutes <= 0 && m_timeSpan.Seconds <= 0)
      {
        m_bnowTime = false;
        if (m_nType == 1)
        {
          PlayerPrefs.SetString("LiBaoTime", "false");
        }
        else if (m_nType == 2)
        {
          PlayerPrefs.SetString("DaLiBaoTime", "false");
        }
        this.gameObject.SetActive(false);
      }
    }
    else if (JFPlayerData.Instance.getLockInfo(8) == 1)
    {
      this.gameObject.SetActive(false);
    }
	}

  /// <summary>
  /// Repeating the current type is ignored so a running countdown is not reloaded.
  /// </summary>
  void setShowType(int nType)
  {
    if ( m_nType != nType )
    {
      m_nType = nType;
      if (m_nType == 1 && !PlayerPrefs.GetString("LiBaoTime").Equals("false") )
      {
        m_bnowTime = System.DateTime.TryParse(PlayerPrefs.GetString("LiBaoTime"), out m_nowTime);
        m_bnowTime = true;
      }
      else if (m_nType == 2 && !PlayerPrefs.GetString("DaLiBaoTime").Equals("false"))
      {
        m_bnowTime = System.DateTime.TryParse(PlayerPrefs.GetString("DaLiBaoTime"), out m_nowTime);
        m_bnowTime = true;
      }
    }
  }
}
