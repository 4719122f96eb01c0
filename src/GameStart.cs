/*
 * Drives the title screen. Awake reads or seeds the sound and first-run preferences and applies
 * the music mute; Start starts analytics for the build channel, hides the start panels, runs the
 * logo sequence and loads player data. When the logo sequence finishes it calls LogoAnimEnd, which
 * either plays the intro CG for a new user or shows the start panels with music; ChangeSc gives
 * the same start view after the CG. Start_Item then loads the loading scene once.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
public class GameStart : MonoBehaviour
{
    int m_bgMusic;
    int m_audioMusic;
    GameDataManage gameData;
    void Awake()
    {
        gameData = GameDataManage.Instance;
        Application.targetFrameRate = 45;
        // A missing key is seeded with the current field value, 0 by default; otherwise
        // m_hasSetBgm decides whether the stored value is loaded or overwritten by the field.
        if (!PlayerPrefs.HasKey("bgMusic"))
        {
            PlayerPrefs.SetInt("bgMusic", m_bgMusic);
        }
        else
        {
            if (!m_hasSetBgm)
            {
                m_bgMusic = PlayerPrefs.GetInt("bgMusic");
            }
            else
            {
                PlayerPrefs.SetInt("bgMusic", m_bgMusic);
            }
        }

        if (!PlayerPrefs.HasKey("audioMusic"))
        {
            PlayerPrefs.SetInt("audioMusic", m_audioMusic);
        }
        else
        {

            // The sound-effect setting is gated by the same m_hasSetBgm flag as the music.
            if (!m_hasSetBgm)
            {
                m_audioMusic = PlayerPrefs.GetInt("audioMusic");
            }
            else
            {
                PlayerPrefs.SetInt("audioMusic", m_audioMusic);
            }

        }
        // A stored music value of 1 mutes both sources; any other value, including the seeded 0,
        // leaves them audible.
        if (m_bgMusic == 1)
        {
            m_source_vs.mute = true;
            m_source_horns.mute = true;
        }
        else
        {
            m_source_vs.mute = false;
            m_source_horns.mute = false;
        }

        // The firstUser key marks a first launch; isNewUser is set here, before Start runs, so
        // LogoAnimEnd can choose the intro CG.
        if (!PlayerPrefs.HasKey("firstUser"))
        {
            PlayerPrefs.SetInt("firstUser", 1);
            PlayerPrefs.SetInt("effect", 1);
            isNewUser = true;

        }

        // The stored time is one day after the first launch and is written only when the key is
        // absent.
        if (!PlayerPrefs.HasKey("LiBaoTime"))
        {
            PlayerPrefs.SetString("LiBaoTime", DateTime.Now.AddDays(1).ToString());
        }
        if (!PlayerPrefs.HasKey("KillMapGunUseNum"))
        {
            PlayerPrefs.SetString("KillMapGunUseNum", "false");
        }

    }

    public AudioSource m_source_vs;
    public AudioSource m_source_horns;
    public GameObject m_CGPamel;
    public Transform m_UIRoot;
    public GameObject m_StartPanel_1;
    public GameObject m_StartPanel_2;
    public GameObject m_StartPanel_3;
    public GameObject m_StartPanel_4;
    public AudioClip m_horns;
    public AudioClip m_CGbg;
    public GameObject m_FireObj;
    bool m_hasSetBgm = false;
    public GameObject m_StartBtnObj;
    public GameObject m_StartWriteObj;
    public LogoAnima m_logoAnima;
    public GameObject m_StartBgIconObj;
    public UILabel m_VerLabel;

    public UnityEngine.Camera m_NGUICamera;
    public UnityEngine.Camera m_Camera;

    Vector3 tempPos;

    bool isNewUser = false;

    void Start()
    {
        tempPos = m_StartPanel_2.transform.localPosition;
        try
        {
            // If the platform parameter call throws, the game falls back to phone type 1, disables
            // m_isTestAdd and blanks the version label, then carries on.
            NetWorkManage.Instance.JF_GetAndroidParameter("360");
        }
        catch (Exception e)
        {
            Debug.Log(e);
            JFPlayerData.Instance.PhoneType = 1;
            JFPlayerData.Instance.m_isTestAdd = false;
            m_VerLabel.text = string.Empty;
        }


        // Each build channel starts the analytics session under its own label; only two channels
        // also set the start-screen icon, and an unmatched channel uses the same label as ZiYING.
        if (Global.GameType.Equals(channelName.XIAOMI))
        {
            TalkingDataGA.OnStart("TALKINGDATA_APP_ID_XIAOMI", "AndroidXiaoMi");
            m_StartBgIconObj.SetActive(true);
        }
        else if (Global.GameType.Equals(channelName.ZiYING))
        {
            TalkingDataGA.OnStart("TALKINGDATA_APP_ID", "AndroidZiYing");
            m_StartBgIconObj.SetActive(false);
        }
        else if (Global.GameType.Equals(channelName.YIDONGMOBILE))
        {
            TalkingDataGA.OnStart("TALKINGDATA_APP_ID", "AndroidSANWANG");
        }
        else if (Global.GameType.Equals(channelName.LIANTONG))
        {
            TalkingDataGA.OnStart("TALKINGDATA_APP_ID", "AndroidLianTong");
        }
        else if (Global.GameType.Equals(channelName.MM))
        {
            TalkingDataGA.OnStart("TALKINGDATA_APP_ID", "AndroidMM");
        }
        else if (Global.GameType.Equals(channelName.DIANXIN))
        {
            TalkingDataGA.OnStart("TALKINGDATA_APP_ID", "AndroidDianXin");
        }
        else if (Global.GameType.Equals(channelName.ALONE360))
        {
            TalkingDataGA.OnStart("TALKINGDATA_APP_ID", "AndroidOnly360");
        }
        else if (Global.GameType.Equals(channelName.ONLYOppO))
        {
            TalkingDataGA.OnStart("TALKINGDATA_APP_ID", "AndroidOnlyOppo");
        }
        else if (Global.GameType.Equals(channelName.JINLI))
        {
            TalkingDataGA.OnStart("TALKINGDATA_APP_ID", "AndroidJinLi");
        }
        else if (Global.GameType.Equals(channelName.LENOVO))
        {
            TalkingDataGA.OnStart("TALKINGDATA_APP_ID", "AndroidLianXiang");
        }
        else if (Global.GameType.Equals(channelName.KUPAI))
        {
            TalkingDataGA.OnStart("TALKINGDATA_APP_ID", "AndroidKuPai");
        }
        else if (Global.GameType.Equals(channelName.HUAWEI))
        {
            TalkingDataGA.OnStart("TALKINGDATA_APP_ID", "AndroidHuaWei");
        }
        else if (Global.GameType.Equals(channelName.UC))
        {
            TalkingDataGA.OnStart("TALKINGDATA_APP_ID", "AndroidUC");
        }
        else if (Global.GameType.Equals(channelName.GOOGLE))
        {
            TalkingDataGA.OnStart("TALKINGDATA_APP_ID", "AndroidGoogle");
        }
        else if (Global.GameType.Equals(channelName.SANWANG))
        {
            TalkingDataGA.OnStart("TALKINGDATA_APP_ID", "AndroidSANWANGQIHOO");
        }
        else
        {
            TalkingDataGA.OnStart("TALKINGDATA_APP_ID", "AndroidZiYing");
        }


        JFPlayerData.Instance.getMac();
        m_FireObj.SetActive(false);
        m_StartPanel_1.SetActive(false);
        m_StartPanel_2.SetActive(false);
        m_StartPanel_3.SetActive(false);
        // runAnimation only starts a coroutine, so the loading and login calls below run in this
        // same frame, well before LogoAnimEnd.
        m_logoAnima.runAnimation();
        //游戏数据初始化
        gameData.Load();
        JFPlayerData.Instance.Login();

        JFPlayerData.Instance.UpdateUserData();

        UmengManager.Event("erzhan_1");

    }

    /// <summary>
    /// Guards Start_Item so repeated presses load the scene only once.
    /// </summary>
    bool _isLoadStart = false;

    public void LogoAnimEnd()
    {
        if (isNewUser)
        {
            m_FireObj.SetActive(false);
            // The CG panel is parented to the UI root and its local scale and position are reset
            // after parenting, so it sits at the root's origin at unit scale.
            GameObject obj = Instantiate(m_CGPamel, Vector3.zero, Quaternion.identity) as GameObject;
            obj.transform.parent = m_UIRoot;

            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            CGManage temp = obj.GetComponent<CGManage>();
            temp.m_start = this;
            temp.stratCGAnima();
            // The CG plays through the horns source at full volume, while the start screen plays
            // m_horns at 0.39.
            m_source_horns.clip = m_CGbg;
            m_source_horns.Play();
            m_source_horns.volume = 1.0f;

            Dictionary<string, object> CG = new Dictionary<string, object>();
            CG.Add("CG", "CG动画");

        }
        else
        {
            m_StartPanel_1.SetActive(true);
            m_StartPanel_3.SetActive(true);
            m_FireObj.SetActive(true);
            m_source_horns.clip = m_horns;
            m_source_horns.volume = 0.39f;
            m_source_horns.Play();
            StartCoroutine(fubiaoti());

            Dictionary<string, object> Start = new Dictionary<string, object>();
            Start.Add("Start", "Start界面");

        }
    }

    /// <summary>
    /// Shows the subtitle panel, then the start button and its text 0.2 seconds later.
    /// </summary>
    IEnumerator fubiaoti()
    {
        m_StartPanel_2.SetActive(true);
        yield return new WaitForSeconds(.2f);
        m_StartBtnObj.SetActive(true);
        m_StartWriteObj.SetActive(true);
    }

    /// <summary>
    /// Gives the same start view as the returning-user branch of LogoAnimEnd and clears isNewUser,
    /// so a later LogoAnimEnd call takes the start-screen branch.
    /// </summary>
    public void ChangeSc()
    {
        m_StartPanel_1.SetActive(true);
        m_StartPanel_3.SetActive(true);
        StartCoroutine(fubiaoti());

        //播放背景音乐
        m_source_horns.clip = m_horns;
        m_source_horns.volume = 0.39f;
        m_source_horns.Play();
        isNewUser = false;
        m_FireObj.SetActive(true);

        Dictionary<string, object> CGToStart = new Dictionary<string, object>();
        CGToStart.Add("CGToStart", "播放完CG");

    }

    public void Start_Item()
    {

        if (!_isLoadStart)
        {
            _isLoadStart = true;

            g_LoadName._LoadName = "SwitchUIScene";
            Application.LoadLevel("LoadingScene");
        }
    }
}
