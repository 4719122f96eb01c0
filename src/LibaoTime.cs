/*
 * Counts down to a deadline stored as date text in PlayerPrefs, "LiBaoTime" for type 1 or
 * "DaLiBaoTime" for type 2. setShowType loads it; Update refreshes once a second and writes
 * "false" to the key at expiry, which showLiBao reads as no timer.
 */
using UnityEngine;

public class LibaoTime : MonoBehaviour {

  public UILabel m_label;

  private System.DateTime m_nowTime;
  private System.TimeSpan m_timeSpan;
  bool m_bnowTime;
  private float changeTime;

  private int m_nType;

	// Update is called once per frame
	void Update () {
    if (m_bnowTime  && changeTime < Time.time )
    {
      changeTime = Time.time + 1f;

      m_timeSpan = m_nowTime - System.DateTime.Now;

      // Remaining time as two-digit parts, e.g. 1 h 5 min 9 s shows "01:05:09"; Hours leaves out
      // whole days.
      m_label.text = m_timeSpan.Hours.ToString("D2") + ":" + m_timeSpan.Minutes.ToString("D2") + ":" + m_timeSpan.Seconds.ToString("D2");
      // After the deadline all parts are zero or negative, which ends the countdown.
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
      }
    }
	}

  public void setShowType(int nType)
  {
    // Repeating the current type is ignored so a running countdown is not reloaded.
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
