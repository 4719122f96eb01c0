/*
 * One row of the daily task list. Init reads task m_nType from JFPlayerData and sets the reward
 * icon and amount, the earned stars, the progress text and bar, and the claim button. EveryDay
 * calls Init on Start, and getBtn_Item calls it again after a claim. getEveryDay_Item forwards the
 * button press to EveryDay.
 */
using UnityEngine;

public class EveryDayItem : MonoBehaviour {

    public int m_nType;
    public string m_write_start;
    public string m_write_end;
    public UIButton m_GetBtn;
    public UITexture m_GetBtnTexture;
    public GameObject m_GetBtnAnmia;
    public UILabel m_WriteLabel;
    public Transform m_Pro;
    public UILabel m_MoneyLabel;
    public UITexture m_MoneyTex;
    public Texture[] m_GetBtnTexs;
    public Texture[] m_MonetTexs;
    public GameObject[] StartsTex;
    public GameObject[] StartsAnima;

    private string redColor = "[c82929]";
    private string greenColor = "[3ca641]";
    public void Init() {
        EveryDayTask nTask = JFPlayerData.Instance.getEveryDayTask(m_nType);
        if (nTask != null) {
            int nGetNum = JFPlayerData.Instance.getEveryDayGetNum(m_nType);
            // The claim count is capped at 3 for stars and at 2 for the reward icon index.
            // Example: 4 claims light three stars and use m_MonetTexs[2].
            nGetNum = nGetNum > 3 ? 3 : nGetNum;

            m_MoneyTex.mainTexture = m_MonetTexs [nGetNum > 2 ? 2 : nGetNum];
            m_MoneyLabel.text = JFPlayerData.Instance.getEveryDayMoney(nTask).ToString();

            for (int i = 0; i < nGetNum; i++) {
                StartsTex [i].SetActive (true);
            }

            int nNow = JFPlayerData.Instance.getEveryDayTaskNum (m_nType);
            // Progress is clamped to 1. Example: 3 of 5 gives 0.6, which scales the bar to 60
            // percent.
            float nFloat = (float)nNow / (float)nTask.getTaskNum ();
            nFloat = nFloat > 1.0f ? 1.0f : nFloat;
            string str;

            // A complete, unclaimed task shows texture 0 with a pulsing highlight and an enabled
            // button. Once claimed it shows texture 2 with the button disabled. An incomplete task
            // shows texture 1 with the button disabled.
            if (nFloat >= 1.0f) {
                if(JFPlayerData.Instance.bEveryDayGetFinished(m_nType)) {
                    m_GetBtn.isEnabled = false;
                    m_GetBtnTexture.mainTexture = m_GetBtnTexs [2];
                    m_GetBtnAnmia.SetActive (false);
                } else {
                    m_GetBtn.isEnabled = true;
                    m_GetBtnTexture.mainTexture = m_GetBtnTexs [0];
                    m_GetBtnAnmia.SetActive (true);
                    TweenAlpha t = TweenAlpha.Begin (m_GetBtnAnmia, 1.0f, 0.4f);
                    t.style = UITweener.Style.PingPong;
                }
                // When bEveryDayTaskFinished is true, the text shows the target, for example 5/5,
                // instead of the raw count.
                if (JFPlayerData.Instance.bEveryDayTaskFinished(m_nType)) {
                    nNow = nTask.getTaskNum();
                }
                str = m_write_start + " " + redColor + nNow.ToString () + "/" + nTask.getTaskNum ().ToString () + " " + m_write_end;
            } else {
                m_GetBtn.isEnabled = false;
                m_GetBtnTexture.mainTexture = m_GetBtnTexs [1];
                str = m_write_start + " " + greenColor + nNow.ToString () + "/" + nTask.getTaskNum ().ToString () + " " + m_write_end;
                m_GetBtnAnmia.SetActive (false);
            }

            
            m_WriteLabel.text = str;
            m_Pro.localScale = new Vector3(nFloat, 1, 1);
        }
    }

    public void getBtn_Item() {
        int nGetNum = JFPlayerData.Instance.getEveryDayGetNum(m_nType);
        // Plays the star animation for the latest claim: claim counts 1 to 3 map to animations 0
        // to 2, and higher counts stay on 2.
        if (nGetNum > 0) {
            StartsAnima [nGetNum > 3 ? 2 : nGetNum - 1].SetActive (true);
        }
        Init ();
    }

	public void getEveryDay_Item() {
		EveryDay.getInstance.GetEveryDay_Item (m_nType);
	}
}
