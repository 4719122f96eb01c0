/*
 * Animates a prop count change through a chain of NGUI tweens. The "X<count>" label is first
 * lowered by num and a texture fades in; then "++" rises, pauses and fades; finally endEffect
 * writes the original count back and hides everything. Each step starts the next from a finish
 * callback, and the steps share m_oldNum, m_oldPosition and aphBegin_, so showAnima must run
 * first.
 */
using UnityEngine;

public class PropAddEffect : MonoBehaviour {


    private bool m_isBig;

    public UITexture m_tex;
    public UILabel m_num;
    public UILabel m_showNum;
    private int m_oldNum;

    public GameObject m_self;
    private bool m_selfActive;

    public void showAnima(int num)
    {
        string temp = m_showNum.text;
        // The "X" prefix is stripped before parsing, and text that fails to parse counts as 0. For
        // example, with "X5" and num 2 the label shows "X3" until endEffect restores "X5".
        temp = temp.Replace("X", string.Empty);
        try
        {
            m_oldNum = int.Parse(temp);
        }
        catch(System.Exception)
        {
            m_oldNum = 0;
        }
       
        m_showNum.text = "X" + (m_oldNum-num);

        // Remembers whether the container was hidden, so endEffect fades it back out only in that
        // case.
        m_selfActive = m_self.activeSelf;
        if(!m_selfActive)
        {
            m_self.GetComponent<UISprite>().alpha = 1f;
        }
        m_self.SetActive(true);       

        m_num.text = "++";

        m_tex.gameObject.SetActive(true);


        // The starting position is saved so endEffect can put the "++" label back after it moves
        // up by m_movePosition (80 units).
        m_oldPosition = new Vector3(m_num.transform.localPosition.x,m_num.transform.localPosition.y,m_num.transform.localPosition.z);

       aphBegin_ =  TweenAlpha.Begin(m_tex.gameObject, m_aphaShowTime, m_apha);
       aphBegin_.AddOnFinished(new EventDelegate.Callback(ShowNum));



    }

    public void ShowNum()
    {
        // Detaches ShowNum from the reveal tween so it is not called again when later alpha tweens
        // on the texture finish.
        aphBegin_.RemoveOnFinished(new EventDelegate(new EventDelegate.Callback(ShowNum)));
        aphBegin_ = TweenAlpha.Begin(m_tex.gameObject, m_aphahideTime, 0);
        m_num.gameObject.SetActive(true);
        m_num.alpha = 1f;
        TweenPosition pos = TweenPosition.Begin(m_num.gameObject,m_moveUpTime,(m_oldPosition +m_movePosition));
        pos.SetOnFinished(new EventDelegate.Callback(stopTime));
        // The chain that ends last calls endEffect. With every duration at 0.5, the texture fade
        // (0.5) is shorter than rise, pause and fade together (1.5), so m_isBig is true and
        // hideNum ends the effect.
        if(m_aphahideTime>=(m_moveUpTime+m_numHideTime+m_stopTime))
        {
            m_isBig = false;
            aphBegin_.SetOnFinished(new EventDelegate.Callback(endEffect));
        }
        else
        {
            m_isBig = true;
        }
    }

    public void stopTime()
    {
        // Tweening to the current scale changes nothing visible; it only works as an m_stopTime
        // delay before hideNum.
        TweenScale sca = TweenScale.Begin(m_num.gameObject, m_stopTime, m_num.transform.localScale);
        sca.SetOnFinished(new EventDelegate.Callback(hideNum));
    }

    public void hideNum()
    {
       TweenAlpha aph = TweenAlpha.Begin(m_num.gameObject,m_numHideTime , 0);
       if(m_isBig == true)
       {
           aph.SetOnFinished(new EventDelegate.Callback(endEffect));
       }
    }

    public void endEffect()
    {
        m_showNum.text = "X" + m_oldNum;

         
        m_num.transform.localPosition = m_oldPosition;
        m_num.gameObject.SetActive(false);
        m_tex.gameObject.SetActive(false);
        // Only a container that was hidden before showAnima fades out over m_selfDisTime and is
        // then deactivated.
        if (!m_selfActive)
        {
            TweenAlpha.Begin(m_self, m_selfDisTime, 0f).SetOnFinished(new EventDelegate.Callback(setDisable));
        }
    }

    public void setDisable()
    {
        m_self.SetActive(false);
    }

    private float m_apha = 0.8f;
    private float m_aphaShowTime = 0.5f;
    private float m_aphahideTime = 0.5f;
    private float m_moveUpTime = 0.5f;
    private float m_stopTime = 0.5f;
    private float m_numHideTime = 0.5f;
    private float m_selfDisTime = 0.5f;

    private Vector3 m_movePosition = new Vector3(0,80,0);
    private Vector3 m_oldPosition = new Vector3(0, 0, 0);

    TweenAlpha aphBegin_;
}
