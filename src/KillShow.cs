/*
 * Plays a two-stage kill effect. show turns on the optional effect object, plays the start sound
 * and schedules run half a second later. run plays the run sound, hides the effect, makes the
 * sprite animate, then fades and moves the object to the stored end position before destroying it.
 */
using UnityEngine;

public class KillShow : MonoBehaviour
{

    public GameObject m_efft;
    public UISprite m_ui;
    private Vector3 m_endPosition;
    private float m_moveTime = 0.5f;

    public AudioClip m_start_audio;
    public AudioClip m_run_audio;

    public UIPlaySound m_play;


    private float m_RunTime = -1;

    // Update is called once per frame
    void Update()
    {
        if (m_RunTime != -1 && m_RunTime < Time.realtimeSinceStartup)
        {
            m_RunTime = -1;
            run();
        }
    }


    public void show(Vector3 endPosition)
    {
        // If the parent is inactive, the object is destroyed instead of animating. run repeats
        // this check because the parent can go inactive during the delay.
        if (!transform.parent.gameObject.activeSelf)
        {
            destorySelf();
            return;
        }
        m_endPosition = endPosition;
        if (m_efft != null)
        {
            m_efft.SetActive(true);
        }

        // Sounds play only when the audioMusic setting is 0, which is also what GetInt returns for
        // a key that was never saved.
        if (PlayerPrefs.GetInt("audioMusic") == 0)
        {
            m_play.audioClip = m_start_audio;
            m_play.Play();
        }

        // Update compares this deadline against real time, so run still fires while the game is
        // paused by timeScale.
        m_RunTime = Time.realtimeSinceStartup + 0.5f;

    }

    public void run()
    {
        if (!transform.parent.gameObject.activeSelf)
        {
            destorySelf();
            return;
        }

        if (PlayerPrefs.GetInt("audioMusic") == 0)
        {
            m_play.audioClip = m_run_audio;
            m_play.Play();
        }

        if (m_efft != null)
        {
            m_efft.SetActive(false);
        }
        UISpriteAnimation an = gameObject.GetComponent<UISpriteAnimation>();

        // A sprite animation is added and configured only when none exists, so one set up on the
        // prefab keeps its own settings.
        if (an == null)
        {
            an = gameObject.AddComponent<UISpriteAnimation>();
            an.framesPerSecond = 30;
            an.loop = true;
            an.Snap = false;
        }


        TweenAlpha.Begin(gameObject, m_moveTime, 0);
        TweenPosition pos = TweenPosition.Begin(gameObject, m_moveTime, m_endPosition);
        // Destruction is tied to the position tween. The alpha tween has the same 0.5 s length, so
        // the object is fully faded by then.
        pos.AddOnFinished(new EventDelegate.Callback(destorySelf));
    }

    public void destorySelf()
    {
        Destroy(gameObject);
    }
}
