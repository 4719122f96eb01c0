/*
 * Drives scene-wide presentation and game state. At Start it reads the _MapTime preference and
 * applies lightmaps, gun lights, skybox, scene init and background music for that time, then
 * fetches the main camera's post effects and turns them all off. The CameraEffect,
 * CameraSnooperEffect and CameraDeadEffect properties switch those effects during play, and
 * GameStatus forwards state changes to UIInputControl. Update advances the death sequence each
 * unpaused frame until clean is called.
 */
using UnityEngine;

public class GameControl : MonoBehaviour
{
    /// <summary>
    /// Values start at 1, so the enum's default 0 is not a named state; resume is stored by
    /// GameStatus but triggers no UI call.
    /// </summary>
    public enum enGameStatus
    {
        play = 1,
        pause,
        resume,
        gameover
    }

    enGameStatus _gameStatus = enGameStatus.play;


    /// <summary>
    /// 技能效果
    /// </summary>
    public GameObject m_MainCameraObj;//主摄像机
    BloomAndLensFlares m_Effect_1;
    ColorCorrectionCurves m_Effect_2;
    PP_NightVisionV2 m_Snooper_Effect_1;
    PP_Emboss m_Snooper_Effect_2;
    public GameObject m_CameraFireEffect;//火效果

    public GameObject m_DayGunLightObj;//白天开镜头上面的光

    public GameObject m_NightGunLightObj;//黑夜开镜头上面的光

	public bool CameraEffect
	{
		get
		{
			// The fire effect object's active state stands for the whole combined effect, bloom
			// and color correction included.
			return m_CameraFireEffect.activeSelf;
		}
		set
		{ 
			if (!value)
			{
				m_Effect_1.enabled=false;
				m_Effect_2.enabled=false;
				m_CameraFireEffect.SetActive(false);
			}else
			{
				m_Effect_1.enabled=true;
				m_Effect_2.enabled=true;	
				m_CameraFireEffect.SetActive(true);
			}
		}
	}
	
	public bool CameraSnooperEffect
	{
		set
		{ 
			if (!value)
			{
				m_Snooper_Effect_1.enabled=false;
				m_Snooper_Effect_2.enabled=false;
				// Bloom is shared with CameraEffect, so it is switched here only while the fire
				// effect is off; otherwise turning the snooper off would strip bloom from an
				// active fire effect.
				if(!CameraEffect)
				{
					m_Effect_1.enabled=false;
				}
			}else
			{
				m_Snooper_Effect_1.enabled=true;
				m_Snooper_Effect_2.enabled=true;	
				if(!CameraEffect)
				{
					m_Effect_1.enabled=true;
				}
			}
		}
	}
	int _nDeadEffectEnd=0;
	void DeadEffectUpdate()
	{
		// Counts frames, not seconds: the counter starts at 1, from 151 on every frame requests
		// gameover (the setter ignores repeats), and at 261 it drops back to 0 and stops.
		if(_nDeadEffectEnd>0)
		{
			++_nDeadEffectEnd;
			if(_nDeadEffectEnd>260)
			{
				_nDeadEffectEnd=0;
			}else if(_nDeadEffectEnd>150)
			{
				GameStatus=enGameStatus.gameover;
			}
		}
	}
	public bool CameraDeadEffect
	{
		set
		{
			if(!value)
			{
				_nDeadEffectEnd=0;
			}else
			{ 
				// Dead is called at once, and game over follows 150 unpaused frames later.
				UIInputControl.getInstance.Dead();
				_nDeadEffectEnd=1;
			}
		}
	}

    public SceneInit m_SceneInit;

    bool _isCleanAll=false;
    void Start()
    {
        int nTime = PlayerPrefs.GetInt("_MapTime");
        LightMapInit(nTime);
        GunLightInit(nTime);
        SkyInit(nTime);
        if (m_SceneInit != null)
        {
            m_SceneInit.Init(nTime);
        }
        UIInputControl.getInstance.BgMusicInit(nTime);
        UIInputControl.getInstance.StartShow();

        m_Effect_1 = m_MainCameraObj.GetComponent<BloomAndLensFlares>();
        m_Effect_2 = m_MainCameraObj.GetComponent<ColorCorrectionCurves>();
        m_Effect_1.enabled = false;
        m_Effect_2.enabled = false;
        m_CameraFireEffect.SetActive(false);

        m_Snooper_Effect_1 = m_MainCameraObj.GetComponent<PP_NightVisionV2>();
        m_Snooper_Effect_2 = m_MainCameraObj.GetComponent<PP_Emboss>();
        m_Snooper_Effect_1.enabled = false;
        m_Snooper_Effect_2.enabled = false;

        // Effects stay off unless the effect preference is 0.
        if (PlayerPrefs.GetInt("effect") == 0)
        {
            CameraEffect = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (_isCleanAll)
            return;
		// Paused frames do not advance the death counter.
		if(_gameStatus!=enGameStatus.pause)
		{
		DeadEffectUpdate();
		}
    }

    static GameControl _instance;
    public static GameControl getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (GameControl)FindObjectOfType(typeof(GameControl));

                if (_instance == null)
                {
                    Debug.LogError("There needs to be one active GameControl script on a GameObject in your scene.");
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// 清理数据
    /// </summary>
    public void clean()
    {
        // Setting this first makes Update return early, and clearing _instance makes getInstance
        // search again.
        _isCleanAll = true;
        m_MainCameraObj = null;
        m_Effect_1 = null;
        m_Effect_2 = null;
        m_Snooper_Effect_1 = null;
        m_Snooper_Effect_2 = null;
        m_Snooper_Effect_2 = null;
        m_CameraFireEffect = null;
        _instance = null;

    }

    bool _isPersonOrBombGameOver = false;
    /// <summary>
    /// 玩家死亡或者炸弹爆炸导致游戏结束
    /// </summary>
    public void PersonOrBombGameOver()
    {
        // Only the first call reaches StopPlay(1); later deaths or explosions are ignored.
        if (!_isPersonOrBombGameOver)
        {
            _isPersonOrBombGameOver = true;
            UIInputControl.getInstance.StopPlay(1);
        }
    }

    public enGameStatus GameStatus
    {
        set
        {
            // Only a change calls UIInputControl, and gameover shows the game-over UI only when
            // m_gameType is not 0.
            if (value != _gameStatus)
            {
                _gameStatus = value;
                if (_gameStatus == enGameStatus.play)
                {
                    UIInputControl.getInstance.ResumeGame();
                }
                else if (_gameStatus == enGameStatus.pause)
                {
                    UIInputControl.getInstance.PauseGame();
                }
                else if (_gameStatus == enGameStatus.gameover)
                {
                    if (GameDataControl.getInstance.m_gameType != 0)
                    {
                        UIInputControl.getInstance.GameOver();
                    }
                }
            }
        }

        get
        {
            return _gameStatus;
        }
    }

    void LightMapInit(int nMapTime)
    {
        string sceneName = Application.loadedLevelName;
        // The daily scene reuses the kill map's lightmaps.
        if (sceneName.CompareTo("Scene_Daily") == 0)
        {
            sceneName = "Scene_KillMap";
        }
        LightMapTexLoad(nMapTime, sceneName);
    }

    void GunLightInit(int nMapTime)
    {
        // 1 is day and 2 is night; any other value leaves both lights as they are.
        if (nMapTime == 1)
        {
            m_NightGunLightObj.SetActive(false);
            m_DayGunLightObj.SetActive(true);
        }
        else if (nMapTime == 2)
        {
            m_DayGunLightObj.SetActive(false);
            m_NightGunLightObj.SetActive(true);
        }
    }

    public Material[] m_SkyDayMaterial;
    public Material[] m_SkyNightMaterial;

    void SkyInit(int nMapTime)
    {
        if (nMapTime == 1)
        {
            // The level string must parse as an integer, and the remainder picks a skybox, e.g.
            // level 7 with 3 day materials uses index 1.
            RenderSettings.skybox = m_SkyDayMaterial[int.Parse(PlayerPrefs.GetString("_level")) % m_SkyDayMaterial.Length];
        }
        else if (nMapTime == 2)
        {
            RenderSettings.skybox = m_SkyNightMaterial[int.Parse(PlayerPrefs.GetString("_level")) % m_SkyNightMaterial.Length];
        }
    }

    void LightMapTexLoad(int nMapTime, string sceneName)
    {
        Texture2D[] texs = new Texture2D[35];
        int nCount = 0;
        // Loads Lightmap-0, Lightmap-1 and so on until the first missing index, so a gap in the
        // numbering ends the list; the buffer holds 35 entries.
        while (true)
        {
            texs[nCount] = Resources.Load("LightMap/" + sceneName + "/" + nMapTime + "/Lightmap-" + nCount + "_comp_light", typeof(Texture2D)) as Texture2D;
            if (texs[nCount] == null)
                break;
            nCount++;
        }
        LightmapData[] tmpLightMapDatas = new LightmapData[nCount];
        for (int i = 0; i < nCount; i++)
        {
            tmpLightMapDatas[i] = new LightmapData();
        }
        for (int i = 0; i < nCount; i++)
        {
            tmpLightMapDatas[i].lightmapFar = texs[i];
            texs[i] = null;
        }
        // Replaces all scene lightmaps with the loaded set, then unloads assets no longer
        // referenced.
        LightmapSettings.lightmaps = tmpLightMapDatas;
        Resources.UnloadUnusedAssets();
    }
}
