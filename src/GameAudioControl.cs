/*
 * Wraps the AudioSource on the same GameObject so other scripts can play sounds and music through
 * one shared instance, gated by PlayerPrefs flags. The shorter overloads fill in defaults (no
 * loop, pitch 1, no forced stop) and forward to the fullest version.
 */
using UnityEngine;

public class GameAudioControl : MonoBehaviour
{
    private AudioSource m_AudioSource;
    static GameAudioControl _instance;
    /// <summary>
    /// Initializes this instance.
    /// </summary>
    void Start()
    {
        // Every other method uses this source, so none of them can be called before Start has run.
        m_AudioSource = GetComponent<AudioSource>();
    }

    public static GameAudioControl getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (GameAudioControl)FindObjectOfType(typeof(GameAudioControl));

                if (_instance == null)
                {
                    Debug.LogError("There needs to be one active UIInputControl script on a GameObject in your scene.");
                }
            }

            return _instance;
        }
    }

    public void PlayOneShot(AudioClip clip,float volume)
    {
        PlayOneShot(clip, volume, false);
    }

    public void PlayOneShot(AudioClip clip, float volume, bool bLoop)
    {
        PlayOneShot(clip, volume, bLoop, false);
    }

    public void PlayOneShot(AudioClip clip, float volume, bool bLoop, bool bFouce)
    {
        // Nothing plays unless bgMusic is 0; with bFouce the current sound is stopped first,
        // otherwise a call made while the source is busy is dropped.
        if (PlayerPrefs.GetInt("bgMusic") == 0)
        {
            if (bFouce)
            {
                if (m_AudioSource.isPlaying)
                    m_AudioSource.Stop();
            }
            if (!m_AudioSource.isPlaying)
            {
                m_AudioSource.PlayOneShot(clip, volume);
                m_AudioSource.loop = bLoop;
            }
        }
    }

    public void PlayMusic(AudioClip clip, float volume)
    {
        PlayMusic(clip, volume, false);
    }

    public void PlayMusic(AudioClip clip, float volume, bool bLoop)
    {
        PlayMusic(clip, volume, bLoop, 1f, false);
    }

    public void PlayMusic(AudioClip clip, float volume, bool bLoop, float fPitch)
    {
        PlayMusic(clip, volume, bLoop, fPitch, false);
    }

    public void PlayMusic(AudioClip clip, float volume, bool bLoop, float fPitch, bool bFouce)
    {
        // The forced stop happens even when bgMusic turns playback off, so PlayMusic with bFouce
        // can silence the source without starting anything.
        if (m_AudioSource.isPlaying && bFouce)
        {
            m_AudioSource.Stop();
        }

        if (!m_AudioSource.isPlaying && PlayerPrefs.GetInt("bgMusic") == 0)
        {
            if (m_AudioSource.clip != clip)
            {
                m_AudioSource.clip = clip;
            }
            // Volume, loop and pitch are reapplied on every start, so each call sets them fresh.
            m_AudioSource.volume = volume;
            m_AudioSource.loop = bLoop;
            m_AudioSource.pitch = fPitch;
            m_AudioSource.Play();
        }
    }

    public void StopPlay()
    {
        if (m_AudioSource.isPlaying)
        {
            m_AudioSource.Stop();
        }
    }

    public void StartPlay()
    {
        // Resumes whatever clip is assigned, gated by audioMusic rather than the bgMusic flag the
        // play methods use.
        if (PlayerPrefs.GetInt("audioMusic") == 0)
        {
            if (!m_AudioSource.isPlaying)
            {
                m_AudioSource.Play();
            }
        }
    }
}
