/*
 * Plays a repeating ripple on two objects while a prop is open. Each object grows from scale 1 to
 * 2.3 while fading from full alpha to 0 over 2 s, then restarts from its own finish callback.
 * openPorp starts the first ripple at once and the second after a 1 s tween, so they run a second
 * apart. _bAnimation blocks a second start and ends both loops once closePorp clears it.
 */
using UnityEngine;

public class PropOpen : MonoBehaviour
{
    public GameObject m_baidi1;
    public GameObject m_baidi2;
    bool _bAnimation = false;
    // Use this for initialization
    void Start()
    {
        m_baidi1.transform.localScale = Vector3.one;
        m_baidi2.transform.localScale = Vector3.one;
        m_baidi1.SetActive(false);
        m_baidi2.SetActive(false);

    }

    public void openPorp()
    {
        if(_bAnimation==false)
        {
            _bAnimation = true;
            onFinish1();
            // This scale tween to Vector3.one on this object serves as the 1 s delay before the
            // second ripple starts.
            TweenScale myTween = TweenScale.Begin(gameObject, 1.0f, Vector3.one);
            myTween.AddOnFinished(new EventDelegate.Callback(this.onFinish2));
        }
    }

    void onFinish1()
    {
        if(_bAnimation==false)
        {
            return;
        }
        if (!m_baidi1.activeSelf)
        {
            m_baidi1.SetActive(true);
        }
        m_baidi1.transform.localScale = Vector3.one;
        // A zero-length alpha tween snaps the object back to full opacity before the 2 s fade
        // begins.
        TweenAlpha.Begin(m_baidi1, 0.0f, 1.0f);
        TweenScale myTween = TweenScale.Begin(m_baidi1, 2.0f, new Vector3(2.3f, 2.3f, 0.0f));
        TweenAlpha.Begin(m_baidi1, 2.0f, 0.0f);
        myTween.AddOnFinished(new EventDelegate.Callback(this.onFinish1));
    }

    void onFinish2()
    {
        if (_bAnimation == false)
        {
            return;
        }
        if (!m_baidi2.activeSelf)
        {
            m_baidi2.SetActive(true);
        }
        m_baidi2.transform.localScale = Vector3.one;
        TweenAlpha.Begin(m_baidi2, 0.0f, 1.0f);
        TweenScale myTween = TweenScale.Begin(m_baidi2, 2.0f, new Vector3(2.3f, 2.3f, 0.0f));
        TweenAlpha.Begin(m_baidi2, 2.0f, 0.0f);
        myTween.AddOnFinished(new EventDelegate.Callback(this.onFinish2));




    }

    public void closePorp()
    {
        // After the flag is cleared, any finish callback that still arrives returns early, so
        // neither ripple restarts.
        if (_bAnimation)
        {
            _bAnimation = false;
            this.m_baidi1.SetActive(false);
            this.m_baidi2.SetActive(false);
        }
    }
}
