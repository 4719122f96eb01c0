/*
 * Drives a level-select screen. Button handlers pick a mode (SwitchLevel_1 or SwitchLevel_2) and
 * then a level (select_1 to select_5). They update the detail texture and objective labels and
 * write the choice to PlayerPrefs under "_level" and "_type", and StartItem then loads the loading
 * scene. Each frame, Update also shifts four scene objects sideways with the device accelerometer
 * for a parallax effect. A static accessor finds the instance in the scene on first use.
 */
using UnityEngine;

/// <summary>
/// Level select input control.
/// </summary>
public class UISInputControl : MonoBehaviour 
{
    // start panel.
    public UIPanel     m_SwitchPanel;
    /// <summary>
    /// Made fully transparent by GameStart when Start runs.
    /// </summary>
    public UIPanel     m_StartPanel;


    public UITexture    m_DetailTexture;
    public Texture      m_Texture_1;
    public Texture      m_Texture_2;

    public UILabel      m_Label_1;
    public UILabel      m_Label_3;
    
    public UISprite m_tempFive;

    private static UISInputControl _instance; // 单例

    /// <summary>
    /// Zero until a mode handler runs, so _SwitchNum reads -1 and any select_ handler called first
    /// stores -1 as "_type" and shows the text of its non-1 branch.
    /// </summary>
    private int m_switch_level; // 选择关卡

    public static UISInputControl getInstance
    {
        get
        {
            if(_instance == null)
            {
                // The search result is cached; if none exists an error is logged, null is returned
                // and the search runs again on the next access.
                _instance = (UISInputControl)FindObjectOfType(typeof(UISInputControl));
                if (_instance == null)
                {
                    Debug.LogError("There needs to be one active UISInputControl script on a GameObject in your scene.");
                }
            }
            return _instance;
        }
    }

    void Start ()
    {
        GameStart();
    }

    void Update ()
    {
        phyMove();
    }

    /// <summary>
    /// GameStart this instance.
    /// </summary>
    private void GameStart()
    {
        // init start panel.
        m_StartPanel.alpha = 0f;
    }

    /// <summary>
    /// hit the SwitchLevel_1
    /// </summary>
    public void SwitchLevel_1()
    {
        // Set before the label branch below so the branch sees the new mode; the branch replaces
        // the first text given to m_Label_1, leaving the level-1 objective for this mode.
        _SwitchNum = 1;

        // Unity objects convert to false when unassigned or destroyed, so this sprite is optional.
        if (m_tempFive)
        {
            m_tempFive.enabled = true;
        }

        m_DetailTexture.mainTexture = m_Texture_1;
        m_Label_1.text = "60秒杀死10个敌军士兵";
        m_Label_3.text = "180";
        if (_SwitchNum ==1)
        {
            m_Label_1.text = "60秒杀死1个敌军士兵";
        }
        else
        {
            m_Label_1.text = "60秒杀死5个敌军士兵";
        }

        // Changing mode also resets the stored level to "1", matching the objective text just
        // shown.
        PlayerPrefs.SetString("_level", "1");
        PlayerPrefs.SetInt("_type", _SwitchNum);

    }

    /// <summary>
    /// hit the SwitchLevel_2
    /// </summary>
    public void SwitchLevel_2()
    {
        // Mode 2 hides the optional sprite that mode 1 shows.
        _SwitchNum = 2;

        if (m_tempFive)
        {
            m_tempFive.enabled = false;
        }

        m_DetailTexture.mainTexture = m_Texture_2;
        m_Label_1.text = "杀死2个敌军士兵";
        m_Label_3.text = "200";

        if (_SwitchNum ==1)
        {
            m_Label_1.text = "60秒杀死1个敌军士兵";
        }
        else
        {
            m_Label_1.text = "60秒杀死5个敌军士兵";
        }

        PlayerPrefs.SetString("_level", "1");
        PlayerPrefs.SetInt("_type", _SwitchNum);

    }

    /// <summary>
    /// _Switch num.
    /// </summary>
    /// <value>
    /// 获取选择关卡类型
    /// </value>
    private int _SwitchNum
    {
        set
        {
            this.m_switch_level = value;
        }
        // Any stored value of 0 or below reads as -1.
        get
        {
            if (m_switch_level > 0)
            {
                return m_switch_level;
            }
            else
            {
                return -1;
            }
        }
    }

    /// <summary>
    /// hit the StartItem and enter the game.
    /// </summary>
    public void StartItem()
    {
        g_LoadName._LoadName = "ErPaoShou";
        Application.LoadLevel("LoadingScene");      
    }

    /// <summary>
    /// Gains per unit of accelerometer x: the person objects follow the tilt at 0.1, while the
    /// smoke and background move the opposite way at 0.05; e.g. acceleration.x 0.5 moves m_person
    /// +0.05 and m_bg -0.025 from their start x.
    /// </summary>
    private float m_x_py = 0.1f;
    private float m_bg_py = 0.05f;
    
    /// <summary>
    /// Set once the start positions are captured, so later frames offset from those fixed
    /// baselines.
    /// </summary>
    private bool  m_isFirst;

    private Vector3 m_oldPosition = new Vector3(0, 0, 0);
    private Vector3 m_oldLei = new Vector3(0,0,0);
    private Vector3 m_oldyan = new Vector3(0, 0, 0);
    private Vector3 m_oldbg = new Vector3(0, 0, 0);
    public GameObject m_person;
    public GameObject m_person_lei;
    

    public GameObject m_yan;
    public GameObject m_bg;
    private float m_x;
    private float m_lei_x;

    private float m_yan_x;
    private float m_bg_x;


    void phyMove()
    {
        // Baselines are taken on the first frame when all four objects are assigned; until then
        // nothing moves.
        if (m_person && !m_isFirst && m_person_lei && m_yan && m_bg)
        {
            m_oldPosition = new Vector3(m_person.transform.position.x,
                                        m_person.transform.position.y,
                                        m_person.transform.position.z);
            m_oldLei = new Vector3(m_person_lei.transform.position.x,
                                        m_person_lei.transform.position.y,
                                        m_person_lei.transform.position.z);
            m_oldyan = new Vector3(m_yan.transform.position.x,
                                        m_yan.transform.position.y,
                                        m_yan.transform.position.z);
            m_oldbg = new Vector3(m_bg.transform.position.x,
                                        m_bg.transform.position.y,
                                        m_bg.transform.position.z);

            m_isFirst = true;
        }

        // Each frame x is recomputed from the baseline rather than added to, so holding the device
        // level returns every object to its start; y and z are kept.
        if (m_person && m_person_lei && m_yan && m_bg)
        {
            float temp = 0;
            temp = Input.acceleration.x * m_x_py;
            m_x = temp + m_oldPosition.x;
            m_lei_x = temp + m_oldLei.x;

            float temp1 = 0;
            temp1 = -(Input.acceleration.x) * m_bg_py;
            m_yan_x = temp1 + m_oldyan.x;
            m_bg_x = temp1 + m_oldbg.x;

            m_person.transform.position = new Vector3(m_x,
                                                       m_person.transform.position.y,
                                                       m_person.transform.position.z);
            m_person_lei.transform.position = new Vector3(m_lei_x,
                                                       m_person_lei.transform.position.y,
                                                       m_person_lei.transform.position.z);
            m_yan.transform.position = new Vector3(m_yan_x,
                                                       m_yan.transform.position.y,
                                                       m_yan.transform.position.z);
            m_bg.transform.position = new Vector3(m_bg_x,
                                                       m_bg.transform.position.y,
                                                       m_bg.transform.position.z);
     
        }
    }

    /// <summary>
    /// Select_1 is the level select.
    /// </summary>
    public void select_1()
    {
        // Each select_ handler shows the objective for the current mode and stores its level
        // number together with the mode.
        if (_SwitchNum == 1)
        {
            m_Label_1.text = "60秒杀死1个敌军士兵";
        }
        else
        {
            m_Label_1.text = "60秒杀死5个敌军士兵";
        }

        PlayerPrefs.SetString("_level", "1");
        PlayerPrefs.SetInt("_type", _SwitchNum);
    }

    /// <summary>
    /// Select_2 is the level select.
    /// </summary>
    public void select_2()
    {
        if (_SwitchNum == 1)
        {
            m_Label_1.text = "60秒致命击杀一名敌军军官";
        }
        else
        {
            m_Label_1.text = "60秒杀死10个敌军士兵";
        }

        PlayerPrefs.SetString("_level", "2");
        PlayerPrefs.SetInt("_type", _SwitchNum);
    }

    /// <summary>
    /// Select_3 is the level select.
    /// </summary>
    public void select_3()
    {
        if (_SwitchNum == 1)
        {
            m_Label_1.text = "60秒油桶杀死2个敌军士兵";
        }
        else
        {
            m_Label_1.text = "90秒敌军士兵逃跑小于7名";
        }

        PlayerPrefs.SetString("_level", "3");
        PlayerPrefs.SetInt("_type", _SwitchNum);
    }

    /// <summary>
    /// Select_4 is the level select.
    /// </summary>
    public void select_4()
    {
        if (_SwitchNum == 1)
        {
            m_Label_1.text = "60秒杀死2个敌军士兵,并保证群众安全";
        }
        else
        {
            m_Label_1.text = "90秒保证群众安全";
        }

        PlayerPrefs.SetString("_level", "4");
        PlayerPrefs.SetInt("_type", _SwitchNum);
    }

    /// <summary>
    /// Select_5 is the level select.
    /// </summary>
    public void select_5()
    {
        // Level 5 has only a mode-1 objective; in any other mode neither the label nor PlayerPrefs
        // change, so the previous selection stays stored.
        if (_SwitchNum == 1)
        {
            m_Label_1.text = "60秒杀死2个敌军狙击手";
            PlayerPrefs.SetString("_level", "5");
            PlayerPrefs.SetInt("_type", _SwitchNum);
        }
    }
}
