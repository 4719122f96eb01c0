/*
 * Runs one cut-scene element. It moves the object at once, fades it out after a delay, and then
 * destroys it. Two optional callbacks are fired by near-instant tweens that act only as timers.
 * The image callback fires when the fade starts. The words callback fires 30% of the way into the
 * fade. The optional end callback runs just before the object is destroyed.
 */
using UnityEngine;

public class CGFImageAinm : MonoBehaviour {

    private TweenAlpha m_twAph;

    private TweenRotation m_twRo;

    private TweenScale m_twSc1;

    private EventDelegate.Callback m_endCall;
    
	void Start () 
    {
	
	}

    public void RunAim(float moveTime,
                       float daltAphTime,
                       float aphTime, 
                       Vector3 moveVe3,
                       EventDelegate.Callback wordsCallBack,
                       EventDelegate.Callback imageCallBack,
                       EventDelegate.Callback end = null) { 
    
        // Stored so that endCall, run when the fade finishes, can invoke it.
        m_endCall = end;
        TweenPosition.Begin(this.gameObject, 
            moveTime,
            moveVe3);
        m_twAph = TweenAlpha.Begin(this.gameObject, 
                aphTime, 
                0);
        m_twAph.AddOnFinished(endCall);
        m_twAph.delay = daltAphTime;

        if (imageCallBack != null) {
            // A 0.01-second scale tween to 1 that starts after the fade delay. It works as a timer
            // for imageCallBack.
            m_twSc1 = TweenScale.Begin(this.gameObject,
                0.01f,
                new Vector3(1,1,1));
            m_twSc1.delay = daltAphTime;

            m_twSc1.AddOnFinished(imageCallBack);
        }

        if (wordsCallBack != null) {
            // A rotation tween to the current rotation, so nothing visibly turns. Its delay fires
            // wordsCallBack 30% into the fade. With delay 10 and fade 6, that is 10 + 1.8 = 11.8
            // seconds.
            m_twRo =  TweenRotation.Begin(this.gameObject, 0.01f, 
                this.gameObject.transform.localRotation);
            m_twRo.AddOnFinished(wordsCallBack);
            m_twRo.delay = daltAphTime + aphTime * 0.3f;
        }
    }

    public void endCall() {
        if (m_endCall != null) {
            m_endCall();
        }

        // Runs after the end callback, so the callback still sees this object.
        Destroy(this.gameObject);
    }
}
