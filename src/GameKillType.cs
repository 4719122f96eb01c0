/*
 * Shows a texture as a pop-up that scales up to 1.2 and holds, then fades and slides left before
 * destroying its own object. Show stores a real-time deadline, and Update polls it to start the
 * fade-out once.
 */
using UnityEngine;

public class GameKillType : MonoBehaviour {


    public UITexture m_ShowTex;
    bool m_bShowSlow;

    float m_fCallBackTime = -1;

    private float m_fScaleTime = 0.02f;

	// Update is called once per frame
	void Update () {
        // -1 means nothing is pending. Real time is used, so the deadline still passes while
        // Time.timeScale is 0.
        if (m_fCallBackTime != -1 && m_fCallBackTime < Time.realtimeSinceStartup)
        {
            m_fCallBackTime = -1;
            CallBack(); 
        }
	}

    public void Show(Texture tex)
    {
        m_ShowTex.mainTexture = tex;
        gameObject.SetActive(true);
        TweenScale sc =  TweenScale.Begin(gameObject, m_fScaleTime, new Vector3(1.2f, 1.2f, 1.0f));
        // The hold lasts 0.02 s of scaling plus 0.5 s, so the fade starts about 0.52 s after Show.
        m_fCallBackTime = Time.realtimeSinceStartup + m_fScaleTime + 0.5f;
        

    }

    void CallBack()
    {
        TweenAlpha aph = TweenAlpha.Begin(gameObject, 0.2f, 0);
        aph.AddOnFinished(new EventDelegate.Callback(DelSelf));
        TweenPosition pos = TweenPosition.Begin(gameObject, 0.2f, transform.localPosition - new Vector3(15, 0, 0));
    }

    void DelSelf()
    {
        Destroy(gameObject);
    }
}
