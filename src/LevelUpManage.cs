/*
 * Runs the level-up popup. showInfo fills the level labels and reward by level, optionally plays a
 * sound, resets the run flags and logs an analytics event. Update then counts frames: initInfo
 * snaps every element to its start pose, and later stratAnimation starts the chain. Animation_1 to
 * Animation_3 are linked by tween-finished callbacks, and Animation_4 then runs timed steps.
 * Animation_4 ends by subscribing to touch-down, so the first touch after that hides the panel,
 * clears m_isLevelUp and calls m_endCallBack. Deactivating the panel fires OnDisable, which
 * removes the touch handler again.
 */
using UnityEngine;
using System.Collections;

public class LevelUpManage : MonoBehaviour
{
    public delegate void endFunction();
    public endFunction m_endCallBack;

    private bool isShow = false;
    /// <summary>
    /// -1 means idle. 0 to 2 count Update frames after showInfo.
    /// </summary>
    private int m_animationIsShow = -1;

    public UILabel m_level;
    public UILabel m_moneyNum;
    public UITexture m_goods1;
    public UILabel m_level_bai;

    public UIPlaySound m_sound;
    public GameObject m_di;
    public GameObject m_hz;
    public GameObject m_levelObj;
    public GameObject m_levelbaiObj;
    public GameObject m_AchievementEffect;
    public GameObject m_zuochibang;
    public GameObject m_youchibang;
    public GameObject m_gx;
    public GameObject m_good_1;
    public GameObject m_good_2;
    public GameObject m_huode;

    private Vector3 m_gxBasicPos;
    private Vector3 m_good_1BasicPos;
    private Vector3 m_good_2BasicPos;

    private bool m_isAnimationed;
    private bool m_isAnimation4ed;
    private Vector3 m_OneVec = Vector3.one;

    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    private void subscribeEvent()
    {
        EasyTouch.On_TouchDown += On_TouchDown;
    }

    private void UnsubscribeEvent()
    {
        EasyTouch.On_TouchDown -= On_TouchDown;
    }

    /// <summary>
    /// isShow makes the close run only once per showInfo.
    /// </summary>
    void On_TouchDown(Gesture gesture)
    {
        if (!isShow)
        {
            isShow = true;

            gameObject.SetActive(false);
            JFPlayerData.Instance.m_isLevelUp = false;

            if (m_endCallBack != null)
            {
                m_endCallBack();
            }
        }
    }

    void Update()
    {
        // Trace: showInfo sets 0. The next Update raises it to 1, the one after runs initInfo and
        // raises it to 2, and the third starts the animation and returns to -1.
        if (m_animationIsShow != -1)
        {
            if (m_animationIsShow == 1)
            {
                initInfo();
            }
            else if (m_animationIsShow >= 2)
            {
                m_animationIsShow = -1;
                StartCoroutine(stratAnimation());
                return;
            }

            m_animationIsShow++;
        }
    }

    public void showInfo()
    {
        gameObject.SetActive(true);
        int nLevel = JFPlayerData.Instance.Level;
        m_level.text = "" + nLevel;
        m_level_bai.text = "" + nLevel;

        // The reward count and icon depend on the level. Levels not listed show X3 with the same
        // icon as levels 2 and 3.
        if (nLevel == 2 || nLevel == 3)
        {
            m_moneyNum.text = "X5";
            m_goods1.mainTexture = GoodsList.getInstance.m_goodList[5];
        }
        else if (nLevel == 4)
        {
            m_moneyNum.text = "X5";
            m_goods1.mainTexture = GoodsList.getInstance.m_goodList[3];
        }
        else if (nLevel == 5)
        {
            m_moneyNum.text = "X2";
            m_goods1.mainTexture = GoodsList.getInstance.m_goodList[2];
        }
        else if (nLevel == 6)
        {
            m_moneyNum.text = "X2";
            m_goods1.mainTexture = GoodsList.getInstance.m_goodList[1];
        }
        else if (nLevel == 7)
        {
            m_moneyNum.text = "X1";
            m_goods1.mainTexture = GoodsList.getInstance.m_goodList[0];
        }
        else
        {
            m_moneyNum.text = "X3";
            m_goods1.mainTexture = GoodsList.getInstance.m_goodList[5];
        }

        // GetInt returns 0 for a missing key, so the sound plays unless the preference is set to
        // another value.
        if(UnityEngine.PlayerPrefs.GetInt("audioMusic")==0)
        	m_sound.Play();
        isShow = false;
        m_isAnimationed = false;
        m_isAnimation4ed = false;
        // Starts the frame countdown handled in Update.
        m_animationIsShow = 0;

        string umengId = "erzhan_levelUp";
        string umengData = string.Format("{0}", nLevel);
        UmengManager.Event(umengId,umengData);
    }

    private void initInfo()
    {
        // Tweens with zero duration set start values at once.
        TweenAlpha.Begin(m_di, 0.0f, 0.0f);
        TweenAlpha.Begin(m_hz, 0.0f, 0.0f);
        TweenScale.Begin(m_hz, 0.0f, m_OneVec * 1.4f);
        TweenAlpha.Begin(m_gx, 0.0f, 0.0f);
        // Base positions are saved before the offsets so Animation_4 can move the elements back to
        // them.
        m_gxBasicPos = m_gx.transform.localPosition;
        UITexture gx = m_gx.GetComponent<UITexture>();
        // m_gx starts one texture height below its base.
        TweenPosition.Begin(m_gx, 0.0f, m_gxBasicPos - new Vector3(0.0f, 0.0f + gx.height, 0.0f));
        TweenAlpha.Begin(m_good_1, 0.0f, 0.0f);
        m_good_1BasicPos = m_good_1.transform.localPosition;
        UITexture good_1 = m_gx.GetComponent<UITexture>();

        // The offset is twice the width of m_gx's texture; both goods start that far to the right.
        Vector3 m_pos = new Vector3(good_1.width * 2, 0.0f, 0.0f);
        TweenPosition.Begin(m_good_1, 0.0f, m_good_1BasicPos + m_pos);
        TweenAlpha.Begin(m_good_2, 0.0f, 0.0f);
        m_good_2BasicPos = m_good_2.transform.localPosition;
        TweenPosition.Begin(m_good_2, 0.0f, m_good_2BasicPos + m_pos);
        TweenAlpha.Begin(m_huode, 0.0f, 0.0f);

        TweenAlpha.Begin(m_AchievementEffect, 0.0f, 0.0f);
        TweenAlpha.Begin(m_zuochibang, 0.0f, 0.0f);
        TweenAlpha.Begin(m_youchibang, 0.0f, 0.0f);
        // The two wings start tilted ±15 degrees; Animation_4 turns them to about zero.
        TweenRotation.Begin(m_zuochibang, 0.0f, Quaternion.Euler(0.0f, 0.0f, -15.0f));
        TweenRotation.Begin(m_youchibang, 0.0f, Quaternion.Euler(0.0f, 0.0f, 15.0f));
        TweenAlpha.Begin(m_levelObj, 0.0f, 0.0f);
        TweenAlpha.Begin(m_levelbaiObj, 0.0f, 0.0f);
    }

    /// <summary>
    /// m_isAnimationed and m_isAnimation4ed let the sequence run only once per showInfo; showInfo
    /// clears them so a later level-up replays it.
    /// </summary>
    private IEnumerator stratAnimation()
    {
        if (!m_isAnimationed)
        {
            m_isAnimationed = true;
            yield return new WaitForSeconds(0.1f);
            Animation_1();
        }
    }

    //动画1
    private void Animation_1()
    {

        TweenAlpha.Begin(m_di, 0.3f, 1.0f).AddOnFinished(new EventDelegate.Callback(Animation_2));
    }

    //动画2
    private void Animation_2()
    {
        TweenAlpha.Begin(m_hz, 0.1f, 1.0f);
        // m_hz shrinks from 1.4 to 0.9, and Animation_3 settles it at 1.
        TweenScale.Begin(m_hz, 0.08f, m_OneVec * 0.9f).AddOnFinished(new EventDelegate.Callback(Animation_3));
    }

    //动画3
    private void Animation_3()
    {
        TweenScale.Begin(m_hz, 0.005f, m_OneVec);
        StartCoroutine(Animation_4());
    }

    //动画4
    private IEnumerator Animation_4()
    {
        if (!m_isAnimation4ed)
        {
            m_isAnimation4ed = true;
            yield return new WaitForSeconds(0.1f);
            TweenPosition.Begin(m_gx, 0.1f, m_gxBasicPos);
            TweenAlpha.Begin(m_gx, 0.05f, 1.0f);
            TweenAlpha.Begin(m_zuochibang, 0.05f, 1.0f);
            TweenAlpha.Begin(m_youchibang, 0.05f, 1.0f);
            // The small non-zero angles stand in for 0.
            TweenRotation.Begin(m_zuochibang, 0.15f, Quaternion.Euler(0.0f, 0.0f, -0.01f));
            TweenRotation.Begin(m_youchibang, 0.15f, Quaternion.Euler(0.0f, 0.0f, 0.01f));
            TweenAlpha.Begin(m_levelObj, 0.2f, 1.0f);
            TweenAlpha.Begin(m_levelbaiObj, 0.15f, 1.0f);
            TweenAlpha.Begin(m_huode, 0.15f, 1.0f);
            // Waits of 0.1, 0.1, 0.3 and 0.1 seconds add up to 0.6 seconds before touches are
            // accepted.
            yield return new WaitForSeconds(0.1f);
            TweenAlpha.Begin(m_good_1, 0.15f, 1.0f);
            TweenAlpha.Begin(m_good_2, 0.15f, 1.0f);
            TweenPosition.Begin(m_good_1, 0.2f, m_good_1BasicPos);
            TweenPosition.Begin(m_good_2, 0.2f, m_good_2BasicPos);
            yield return new WaitForSeconds(0.3f);
            // The second level label fades back out as the achievement effect fades in.
            TweenAlpha.Begin(m_levelbaiObj, 0.1f, 0.0f);
            TweenAlpha.Begin(m_AchievementEffect, 0.1f, 1.0f);
            yield return new WaitForSeconds(0.1f);
            // Touches during the animation are ignored because the handler is added only here.
            subscribeEvent();
        }
    }
}
