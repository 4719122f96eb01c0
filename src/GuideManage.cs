/*
 * Runs a staged tutorial on top of the game's screens. Each frame it picks the current step from a
 * guide index (m_id) and a sub-step index (m_sid), both read from JFPlayerData, and has the
 * GuideMaskLayer m_layer show a message box or a highlight around a UI object. Start decides
 * whether guidance runs at all for the current map and can move the stored position with subId.
 * Update then calls guide() while nothing is on screen and, if guide() still shows nothing, tries
 * the daily, boss, money and kill-task side guides. Every shown step sets m_hasShow and registers
 * smallIdCallBack or IdCallBack as the layer's end callback. Those persist the finished step
 * through JFPlayerData and clear m_hasShow, so the next frame shows the following step. ShowShoot
 * and gunMove react to aiming state reported by m_gun while guide index 4 is unfinished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Util;

public class GuideManage : MonoBehaviour
{
    /// <summary>
    /// Overlay that shows messages, highlight spheres, the hand and aim text. Every step stores its
    /// completion handler in m_layer.m_endCallBack, so the last step shown decides what the layer's
    /// end action advances.
    /// </summary>
    public GuideMaskLayer m_layer;
    public GameObject m_root;
    /// <summary>
    /// Panel shown in guide 1 sub-step 2; its own m_endCallBack is set to GetGunCallBack. Start
    /// clears this reference when no guide runs on the current map.
    /// </summary>
    public GuideGetGun m_getGun;
    /// <summary>
    /// Used only in guide 7 sub-step 4, which selects the main gun by zero-based type and id
    /// (GunType - 1, GunId - 1).
    /// </summary>
    public ShowGunControl m_showGun;
    /// <summary>
    /// Used only by ShowMoneyTech, which calls its UICallBack before advancing the sub-step.
    /// </summary>
    public UISwitchInputControl m_inputControl;
    /// <summary>
    /// Polled from Update. techAimToEnemy(2) drives gunMove and techAimToEnemy(1) drives ShowShoot,
    /// each as an on/off signal.
    /// </summary>
    public Gun m_gun;

    /// <summary>
    /// Activated by Start on region 1 maps 3 and 6 only.
    /// </summary>
    public GameObject m_StartItemShou;

    /// <summary>
    /// Template instantiated above an enemy (guide 4) or above the "techbox" object (guide 17).
    /// Each copy gets one-entry show-time arrays: start 0, lasting 8 seconds.
    /// </summary>
    public GameObject m_ArrowPointObj;

    /// <summary>
    /// Menu-screen targets passed to ShowSphere together with m_addPoint. m_switch_StartItemObj is
    /// replaced by UISwitchInputControl's m_StartBtnObj whenever that instance exists at the moment
    /// a start-button step is shown.
    /// </summary>
    public GameObject m_switch_BackItemObj;
    public GameObject m_switch_WriteObj;
    public GameObject m_switch_StartItemObj;
    public GameObject m_switch_UpdateGunObj;
    public GameObject m_switch_update1Obj;

    /// <summary>
    /// Task entries on the map selection screen. guideKillTask highlights the kill-task entry, and
    /// guideBoss highlights the secret-task entry with an offset scaled by its sprite width.
    /// </summary>
    public GameObject m_switch_DayTaskItemObj;
    public GameObject m_switch_KillTaskItemObj;
    public GameObject m_switch_MoneyTaskItemObj;
    public GameObject m_switch_SecreTaskItemObj;

    /// <summary>
    /// In-game targets. The shoot item is highlighted by ShowShoot and hidden, along with the
    /// change item, in guide 4 step 1. The aim-open item is highlighted 140 units above the aim
    /// control. The snooper and prop items are highlighted with an x offset of minus 1.08 times
    /// their sprite width.
    /// </summary>
    public GameObject m_scene_changItemObj;
    public GameObject m_scene_aimOpenItemObj;
    public GameObject m_scene_aimControlObj;
    public GameObject m_scene_shootItemObj;
    public GameObject m_scene_snooperItemObj;
    public GameObject m_scene_prop4ItemObj;
    public GameObject m_scene_prop3ItemObj;
    public GameObject m_scene_prop2ItemObj;
    public GameObject m_scene_prop1ItemObj;
    public GameObject m_scene_MouseLookObj;
    /// <summary>
    /// Its localPosition anchors the sphere, the hand and the teacher image in guide 4 sub-step 1.
    /// </summary>
    public Transform m_scene_KillTypeTransform;

    /// <summary>
    /// Current guide index. It is read from JFPlayerData in Start, addId and subId, and guideBoss,
    /// guideNewGun, guideMoneyLevel and guideKillTask overwrite it just before finishing. It stays
    /// 0 on maps without guidance, which matches no case in guide().
    /// </summary>
    private int m_id = 0;
    /// <summary>
    /// Sub-step within the current guide. addSmallId persists and increments it. Many branches also
    /// assign it directly, according to which persisted sub-step flag is still 0 in the current
    /// scene, so it can skip ahead.
    /// </summary>
    private int m_sid = 0;
    /// <summary>
    /// True while a step is on screen. Update runs guide() and the side guides only while it is
    /// false. smallIdCallBack, IdCallBack and gunMove's reset put it back to false.
    /// </summary>
    public bool m_hasShow = false;
    /// <summary>
    /// Set when a guide starts showing steps and cleared by addId when a whole guide completes.
    /// </summary>
    public bool m_inGuide = false;

    /// <summary>
    /// Guides 4 and 10 (on map 7) return early until this is true. Start resets it to false
    /// whenever guidance is enabled.
    /// </summary>
    public bool m_inGame = false;

    /// <summary>
    /// setInfo only updates the zoom label while this is true. Both end callbacks clear it.
    /// </summary>
    private bool m_inAimControl = false;

    /// <summary>
    /// Set while ShowShoot's highlight is up. Update uses it to close the layer once m_root becomes
    /// inactive.
    /// </summary>
    private bool m_shoot = false;

    /// <summary>
    /// Object searched by setInfo for the zoom label.
    /// </summary>
    private GameObject m_cloneObj;

    public GameObject m_aimControlPObj;

    /// <summary>
    /// Set only in Start when the current map belongs to a guided range. While false, Update
    /// returns at once and none of the guides run.
    /// </summary>
    private bool _isGuideShow = false;

    /// <summary>
    /// Shared offset handed to ShowSphere. Each step writes all three components before use, so no
    /// value carries over between steps.
    /// </summary>
    private Vector3 m_addPoint = Vector3.zero;

    /// <summary>
    /// Set as guideBoss starts a step, so Update does not re-enter it for the same sub-step.
    /// smallIdCallBack clears it, and so does guideBoss itself when no branch applies, so the boss
    /// chain can continue on a later frame.
    /// </summary>
    private bool t_islockBoss = false;
    /// <summary>
    /// Latched true once the main or other gun has Damage of at least 134 with GunType 1. Nothing
    /// in this class resets it.
    /// </summary>
    private bool t_unlock = false;
    /// <summary>
    /// Set by guideBoss. Every case of guide() (except 13 and 14) returns early while it is set, so
    /// the boss chain pre-empts the main guide until IdCallBack clears it.
    /// </summary>
    private bool m_inSect = false;


    /// <summary>
    /// Last state accepted by ShowShoot, so it acts only on changes.
    /// </summary>
    private bool m_shootOldState = false;
    /// <summary>
    /// Starts true. GunShootCallBack sets it false, and the next falling edge in ShowShoot then
    /// closes the layer and disables ShowShoot for good.
    /// </summary>
    private bool m_showClose = true;
    /// <summary>
    /// Once true, every later ShowShoot call returns immediately.
    /// </summary>
    private bool m_shootClose = false;
    /// <summary>
    /// Last state handled by gunMove, so it acts only on changes.
    /// </summary>
    private bool m_oldGunMoveState = false;

    /// <summary>
    /// Cleared in guide 4 sub-step 3, after which gunMove ignores every call.
    /// </summary>
    private bool m_gunMoveShouldShow = true;

    /// <summary>
    /// Makes the reSetPlayerRos call in guide 4 sub-step 1 happen at most once per component
    /// lifetime.
    /// </summary>
    private bool _isRestTouchPos = false;

    /// <summary>
    /// Arrow created in guide 4 sub-step 1. The null check keeps repeated calls from creating a
    /// second arrow.
    /// </summary>
    private GameObject _ArrowObj;

    /// <summary>
    /// Frame counter for guide 10 on map 7. Starting from 0, the first two qualifying calls raise
    /// it to 1 and 2; the third sets it to -1 and shows the message once. -1 then blocks both
    /// branches.
    /// </summary>
    private int m_isMessageShow_10 = 0;

    /// <summary>
    /// Found lazily under m_cloneObj the first time setInfo needs it, then reused.
    /// </summary>
    public UILabel m_aimLabel;
    /// <summary>
    /// Makes MoveCall close the layer only once, even if several coroutines were started.
    /// </summary>
    private bool m_isrun1 = false;
    /// <summary>
    /// Makes UpdateGunIdCall finish guide 7 only once, even though guide() may start the coroutine
    /// on several frames before the first one runs.
    /// </summary>
    private bool m_isrun = false;
    private float m_oldSlider;
    /// <summary>
    /// -1 means no baseline yet; the first value passed to setInfo becomes the reference for later
    /// changes.
    /// </summary>
    private float m_oldaimValue = -1f;
    private Vector3 m_oldSliderVec = Vector3.one;
    private bool bSetSlider = true;

    // Use this for initialization
    void Start()
    {
        // Guidance runs in region 1 on primary maps below 24, and in region 2 on map 28. Any other
        // map drops the mask layer in the final branch.
        if(JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary < 24)
        {
            _isGuideShow = true;
            // Restores the persisted guide position, so a tutorial resumes where the player left
            // off.
            m_id = JFPlayerData.Instance.getGuideId();
            m_sid = JFPlayerData.Instance.getSmallGuideId();

            m_hasShow = false;
            m_inGame = false;

            // On region 1 maps 13, 14 and 21, subId passes 13, 15 or 16 to castGuidByIndex and
            // then rereads m_id and m_sid. The stored position therefore reflects that map's own
            // guide entry before the first Update.
            if(JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary == 13)
            {
                subId(13);
            }
            else if(JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary == 14)
            {
                subId(15);
            }
            else if(JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary == 21)
            {
                subId(16);
            }

            // Already inside the region 1 branch, so this only checks for primary maps 3 and 6.
            if(JFPlayerData.Instance.MapPrimary == 3 || JFPlayerData.Instance.MapPrimary == 6)
            {
                if (m_StartItemShou != null)
                {
                    m_StartItemShou.SetActive(true);
                }
            }
        }
        else if(JFPlayerData.Instance.MapRegion == 2 && JFPlayerData.Instance.MapPrimary == 28)
        {
            _isGuideShow = true;
            m_id = JFPlayerData.Instance.getGuideId();
            m_sid = JFPlayerData.Instance.getSmallGuideId();

            m_hasShow = false;
            m_inGame = false;

            // Entry 17 pairs with case 17 of guide(), which again requires region 2 and map 28.
            subId(17);
        }
        else if (m_layer != null)
        {
            // With no guidance on this map, the layer object is destroyed and the references
            // cleared. _isGuideShow stays false, so Update never touches them.
            UnityEngine.GameObject.Destroy(m_layer.gameObject);
            m_getGun = null;
            m_layer = null;
            // Lets Unity release assets that were only referenced by the destroyed layer.
            Resources.UnloadUnusedAssets();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!_isGuideShow)
        {
            return;
        }
        // Nothing is on screen, so look for the next step. guide() may set m_hasShow, in which
        // case the side guides below are skipped for this frame.
        if (!m_hasShow)
        {
            guide();

            if (!m_hasShow)
            {
                // While the switch UI shows its own panel or notice, the side guides wait, so two
                // overlays never compete.
                if (UISwitchInputControl.getInstance != null && (UISwitchInputControl.getInstance.m_isShow == true || UISwitchInputControl.getInstance.m_isNoticeShow == true))
                {
                    return;
                }

                // The unlock test runs only while guide 18 is unfinished. Either gun can trigger
                // it; for example a main gun with Damage 134 and GunType 1 sets t_unlock, and the
                // other gun is then not checked.
                if(JFPlayerData.Instance.getGuideByIndex(18) == 0)
                {
                    if(JFPlayerData.Instance.getMainGun() != null && JFPlayerData.Instance.getMainGun().Damage >= 134 && JFPlayerData.Instance.getMainGun().GunType == 1)
                    {
                        t_unlock = true;
                    }

                    if(!t_unlock && JFPlayerData.Instance.getOhterGun() != null && JFPlayerData.Instance.getOhterGun().Damage >= 134 && JFPlayerData.Instance.getOhterGun().GunType == 1)
                    {
                        t_unlock = true;
                    }
                }

                // Daily-map side guide, shown until guide index 17 is recorded.
                if (JFPlayerData.Instance.getStartGameType() == MapType.DailyMap && JFPlayerData.Instance.getGuideByIndex(17) == 0)
                {
                    guideNewGun();
                }

                // The boss chain also needs region 1 with MapBlackOps equal to 1. t_islockBoss
                // keeps it from re-entering while one of its steps is being handled.
                if (t_unlock && JFPlayerData.Instance.getGuideByIndex(18) == 0 && !t_islockBoss && JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapBlackOps == 1)
                {
                    guideBoss();
                }

                if(JFPlayerData.Instance.getStartGameType() == MapType.MoneyMap && JFPlayerData.Instance.getGuideByIndex(19) == 0)
                {
                    guideMoneyLevel();
                }

                // Kill-task guidance starts either from the kill-task screen or when a kill map
                // was started.
                if (JFPlayerData.Instance.m_playerInScene == GameScene.KillTaskScene || JFPlayerData.Instance.getStartGameType() == MapType.KillMap)
                {
                    if (JFPlayerData.Instance.getGuideByIndex(20) == 0)
                    {
                        guideKillTask();
                    }
                }
            }
        }

        // While ShowShoot's highlight is up, an inactive m_root makes the layer close.
        if(m_hasShow && m_shoot && !m_root.activeSelf)
        {
            m_layer.exit();
        }

        // The aim and shoot hints apply only until guide index 4 is recorded, and only in the
        // shoot and aim scenes. gunMove runs first, so it can reset m_sid before ShowShoot checks
        // m_sid >= 3.
        if(JFPlayerData.Instance.getGuideByIndex(4) == 0)
        {
            if(JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene || JFPlayerData.Instance.m_playerInScene == GameScene.GameAimScene)
            {
                if (m_gun != null)
                {
                    gunMove(m_gun.techAimToEnemy(2));
                }
            }

            if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene || JFPlayerData.Instance.m_playerInScene == GameScene.GameAimScene)
            {
                if (m_gun != null && m_sid >= 3)
                {
                    ShowShoot(m_gun.techAimToEnemy(1));
                }
            }
        }

    }

    /// <summary>
    /// Boss-unlock chain. Two messages are followed by highlights that lead from the gun upgrade
    /// screen or the game screen back to map selection and the start button. Once sub-step 6 is
    /// recorded, the chain records guide 18 through IdCallBack.
    /// </summary>
    public void guideBoss()
    {
        //如果在等级升级界面、可升级武器界面
        if (JFPlayerData.Instance.m_isLevelUp || JFPlayerData.Instance.m_updateGun)
        {
            return;
        }

        // All three flags are set before any branch runs. If no branch applies, the else at the
        // end releases only t_islockBoss, while m_inSect keeps blocking guide().
        t_islockBoss = true;
        m_inSect = true;
        m_inGuide = true;

        // Sub-steps 1 and 2 are plain messages. Any other value is resolved by finding the first
        // unfinished sub-step flag, from 3 to 6, that matches the current scene.
        switch (m_sid)
        {
            case 1:
                m_layer.ShowOnlyMessage(true, "恭喜三哥，解锁暗杀行动任务。", 0);
                m_hasShow = true;
                m_layer.m_endCallBack = smallIdCallBack;
                break;
            case 2:
                m_layer.ShowOnlyMessage(true, "射杀敌军Boss，这里全是肥差啊，这银币奖励的可哗哗的，三哥一个也别放过。", 0);
                m_hasShow = true;
                m_layer.m_endCallBack = smallIdCallBack;
                break;
            default:
                // Highlights the back button with an offset of (80, -80). The same step appears on
                // the game screen as sub-step 4.
                if (JFPlayerData.Instance.m_playerInScene == GameScene.UpdateGunScene && JFPlayerData.Instance.getSmallGuideByIndex(3) == 0)
                {
                    m_sid = 3;
                    m_addPoint.x = 80;
                    m_addPoint.y = -80;
                    m_addPoint.z = 0;
                    m_layer.ShowSphere(m_addPoint, false, m_switch_BackItemObj, true, 0, true, true, false, false, 0.5f).SetActive(true);
                    m_hasShow = true;
                    m_layer.m_endCallBack = smallIdCallBack;
                }
                else if (JFPlayerData.Instance.m_playerInScene == GameScene.GameScene && JFPlayerData.Instance.getSmallGuideByIndex(4) == 0)
                {
                    m_sid = 4;
                    m_addPoint.x = 80;
                    m_addPoint.y = -80;
                    m_addPoint.z = 0;
                    m_layer.ShowSphere(m_addPoint, false, m_switch_BackItemObj, true, 0, true, true, false, false, 0.5f).SetActive(true);
                    m_hasShow = true;
                    m_layer.m_endCallBack = smallIdCallBack;
                }
                else if (JFPlayerData.Instance.m_playerInScene == GameScene.ChoseMapScene && JFPlayerData.Instance.getSmallGuideByIndex(5) == 0)
                {
                    m_sid = 5;

                    //取得本体宽度,计算偏移值
                    float switch_width = m_switch_SecreTaskItemObj.transform.GetComponent<UISprite>().width;
                    float ratio = switch_width / 128f;
                    Debug.Log("偏移比例==========" + ratio);

                    m_addPoint.x = -215f * ratio;
                    m_addPoint.y = 90;
                    m_addPoint.z = 0;
                    m_layer.ShowSphere(m_addPoint, false, m_switch_SecreTaskItemObj, true, 180f, true, true, false, false, 0.5f).SetActive(true);
                    m_hasShow = true;
                    m_layer.m_endCallBack = smallIdCallBack;
                }
                else if (JFPlayerData.Instance.m_playerInScene == GameScene.ChoseMapScene && JFPlayerData.Instance.getSmallGuideByIndex(6) == 0)
                {
                    m_sid = 6;
                    m_addPoint.x = 0;
                    m_addPoint.y = 150;
                    m_addPoint.z = 0;

                    // The start button's "LibaoTouch" child gets m_layer.exit added to its
                    // onClick. When the layer has a callback name, it also gets a UIButtonMessage
                    // that sends that name to m_gameControl on press. This runs every time the
                    // branch is reached.
                    if (UISwitchInputControl.getInstance != null)
                    {
                        m_switch_StartItemObj = UISwitchInputControl.getInstance.m_StartBtnObj;
                        UIButton[] btns = m_switch_StartItemObj.GetComponentsInChildren<UIButton>();
                        for (int i = 0; i < btns.Length; i++)
                        {
                            if (btns[i] != null && btns[i].gameObject.name.Equals("LibaoTouch"))
                            {
                                btns[i].onClick.Add(new EventDelegate(m_layer.exit));
                                if (m_layer.m_btnCallBack_name != null && !string.Empty.Equals(m_layer.m_btnCallBack_name))
                                {
                                    UIButtonMessage message = btns[i].gameObject.AddComponent<UIButtonMessage>();
                                    message.target = m_layer.m_gameControl;
                                    message.functionName = m_layer.m_btnCallBack_name;
                                    message.trigger = UIButtonMessage.Trigger.OnPress;
                                }
                            }
                        }
                    }

                    m_layer.ShowSphere(m_addPoint, false, m_switch_StartItemObj, true, 180, true, true, false, false, 0.5f).SetActive(true);
                    m_hasShow = true;
                    m_layer.m_endCallBack = smallIdCallBack;
                }
                else if (JFPlayerData.Instance.getSmallGuideByIndex(6) == 1)
                {
                    m_id = 18;

                    IdCallBack();
                }
                else
                {
                    // No step fits the current scene, so the lock is released and Update retries
                    // on a later frame.
                    t_islockBoss = false;
                }
                break;
        }
    }

    /// <summary>
    /// One message in the shoot or aim scene, then guide 17 is recorded. It branches on m_sid
    /// alone, so it relies on the sub-step counter that guide() and the other chains also advance.
    /// </summary>
    public void guideNewGun()
    {
        if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene || JFPlayerData.Instance.m_playerInScene == GameScene.GameAimScene)
        {
            m_inGuide = true;
            switch (m_sid)
            {
                case 1:
                    m_layer.ShowOnlyMessage(true, "恭喜三哥，新武器训练场每天有新武器供三哥训练用。都杠杠的，贼亮贼亮的，，", 0);
                    m_hasShow = true;
                    m_layer.m_endCallBack = smallIdCallBack;
                    break;
                case 2:
                    // m_id is overwritten just before IdCallBack, so addId records index 17 rather
                    // than whatever main guide was current.
                    m_id = 17;

                    IdCallBack();
                    break;
            }
        }
    }

    /// <summary>
    /// Same shape as guideNewGun: one message in the shoot or aim scene, then guide 19 is recorded.
    /// </summary>
    public void guideMoneyLevel()
    {
        if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene || JFPlayerData.Instance.m_playerInScene == GameScene.GameAimScene)
        {
            m_inGuide = true;
            switch (m_sid)
            {
                case 1:
                    m_layer.ShowOnlyMessage(true, "悬赏行动—推荐使用冲锋枪。射杀敌人可赢取大量银币，致命击杀还有额外奖励奥。", 0);
                    m_hasShow = true;
                    m_layer.m_endCallBack = smallIdCallBack;
                    break;
                case 2:
                    m_id = 19;

                    IdCallBack();
                    break;
            }
        }
    }

    /// <summary>
    /// Kill-task chain of sub-steps 1 to 11. Each call picks the first branch whose scene matches
    /// and whose sub-step flag is still 0, and later steps also require an earlier flag to be 1.
    /// After sub-step 11, guide 20 is recorded and the layer is hidden.
    /// </summary>
    public void guideKillTask()
    {
        if (JFPlayerData.Instance.m_playerInScene == GameScene.GameScene && JFPlayerData.Instance.getSmallGuideByIndex(1) == 0)
        {
            m_inGuide = true;
            m_sid = 1;
            m_addPoint.x = 80;
            m_addPoint.y = -80;
            m_addPoint.z = 0;
            m_layer.ShowSphere(m_addPoint, false, m_switch_BackItemObj, true, 0, true, true, false, false, 0.5f).SetActive(true);
            m_hasShow = true;
            m_layer.m_endCallBack = smallIdCallBack;
        }
        else if (JFPlayerData.Instance.m_playerInScene == GameScene.KillTaskScene && JFPlayerData.Instance.getSmallGuideByIndex(2) == 0)
        {
            m_sid = 2;

            // The "KillMapGunUseNum" preference is "true" from sub-step 2 until sub-step 11 sets
            // it back to "false".
            PlayerPrefs.SetString("KillMapGunUseNum", "true");

            m_layer.ShowOnlyMessage(true, "恭喜三哥，开启狂暴行动。", 0);
            m_hasShow = true;
            m_layer.m_endCallBack = smallIdCallBack;
        }
        else if (JFPlayerData.Instance.m_playerInScene == GameScene.KillTaskScene && JFPlayerData.Instance.getSmallGuideByIndex(3) == 0)
        {
            m_sid = 3;
            m_layer.ShowOnlyMessage(true, "最新情报显示敌人的大部队要偷袭我方101阵地，敌人如果得逞，我军将遭受重创！三哥，一定要阻止敌人！", 0);
            m_hasShow = true;
            m_layer.m_endCallBack = smallIdCallBack;
        }
        else if (JFPlayerData.Instance.m_playerInScene == GameScene.ChoseMapScene && JFPlayerData.Instance.getSmallGuideByIndex(4) == 0)
        {
            m_sid = 4;
            m_addPoint.x = 0;
            m_addPoint.y = 120;
            m_addPoint.z = 0;
            // Unlike the other menu highlights, the ninth argument here is true.
            m_layer.ShowSphere(m_addPoint, false, m_switch_KillTaskItemObj, true, 180f, true, true, true, false, 0.5f).SetActive(true);
            m_hasShow = true;
            m_layer.m_endCallBack = smallIdCallBack;
        }
        else if (JFPlayerData.Instance.m_playerInScene == GameScene.KillTaskScene && JFPlayerData.Instance.getSmallGuideByIndex(5) == 0)
        {
            m_sid = 5;
            m_addPoint.x = 0;
            m_addPoint.y = 150;
            m_addPoint.z = 0;

            if (UISwitchInputControl.getInstance != null)
            {
                m_switch_StartItemObj = UISwitchInputControl.getInstance.m_StartBtnObj;
                UIButton[] btns = m_switch_StartItemObj.GetComponentsInChildren<UIButton>();
                for (int i = 0; i < btns.Length; i++)
                {
                    if (btns[i] != null && btns[i].gameObject.name.Equals("LibaoTouch"))
                    {
                        btns[i].onClick.Add(new EventDelegate(m_layer.exit));
                        if (m_layer.m_btnCallBack_name != null && !string.Empty.Equals(m_layer.m_btnCallBack_name))
                        {
                            UIButtonMessage message = btns[i].gameObject.AddComponent<UIButtonMessage>();
                            message.target = m_layer.m_gameControl;
                            message.functionName = m_layer.m_btnCallBack_name;
                            message.trigger = UIButtonMessage.Trigger.OnPress;
                        }
                    }
                }
            }

            m_layer.ShowSphere(m_addPoint, false, m_switch_StartItemObj, true, 180, true, true, false, false, 0.5f).SetActive(true);
            m_hasShow = true;
            m_layer.m_endCallBack = smallIdCallBack;
        }
        else if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene && JFPlayerData.Instance.getSmallGuideByIndex(6) == 0)
        {
            m_sid = 6;
            m_layer.ShowOnlyMessage(true, "三哥，这是敌人的大部队，我们可不能放过他们", 0);
            m_hasShow = true;
            m_layer.m_endCallBack = smallIdCallBack;
        }
        else if ((JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene || JFPlayerData.Instance.m_playerInScene == GameScene.GameAimScene)
            && JFPlayerData.Instance.getSmallGuideByIndex(7) == 0 && GameDataControl.getInstance.KillNumber >= 5)
        {
            m_sid = 7;
            m_layer.ShowOnlyMessage(true, "三哥，敌人太多了，我想想办法，我们一定要阻止这些敌人通过。这有把重机枪MG-43", 0);
            m_hasShow = true;
            m_layer.m_endCallBack = smallIdCallBack;
        }
        else if ((JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene || JFPlayerData.Instance.m_playerInScene == GameScene.GameAimScene)
            && JFPlayerData.Instance.getSmallGuideByIndex(8) == 0 && JFPlayerData.Instance.getSmallGuideByIndex(7) == 1)
        {
            m_sid = 8;
            m_layer.ShowOnlyMessage(true, "三哥，你能驾驭重机枪不！撸的敌人带劲，这把MG-34重机枪就能送三哥。", 0);
            m_hasShow = true;
            m_layer.m_endCallBack = smallIdCallBack;
        }
        else if ((JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene || JFPlayerData.Instance.m_playerInScene == GameScene.GameAimScene)
            && JFPlayerData.Instance.getSmallGuideByIndex(9) == 0 && JFPlayerData.Instance.getSmallGuideByIndex(7) == 1)
        {
            // Sub-step 9 shows nothing. It completes as soon as Gun.getInstance.change_CallBack()
            // returns true, and is retried each frame until then.
            if (Gun.getInstance.change_CallBack())
            {
                m_sid = 9;
                m_hasShow = false;
                smallIdCallBack();
            }
        }
        else if (JFPlayerData.Instance.m_playerInScene == GameScene.KillTaskScene && JFPlayerData.Instance.getSmallGuideByIndex(10) == 0 && JFPlayerData.Instance.getSmallGuideByIndex(9) == 1)
        {
            m_sid = 10;
            m_layer.ShowOnlyMessage(true, "三哥果然神勇，成功粉碎了敌人的偷袭计划。这把MG-43就送三哥了，这敌人可多着呢！注意升级弹夹。", 0);
            m_hasShow = true;
            m_layer.m_endCallBack = smallIdCallBack;
        }
        else if (JFPlayerData.Instance.m_playerInScene == GameScene.KillTaskScene && JFPlayerData.Instance.getSmallGuideByIndex(11) == 0 && JFPlayerData.Instance.getSmallGuideByIndex(10) == 1)
        {
            // Sub-step 11 clears the message and background, grants the goods, shows the
            // gun-received panel and completes at once, without waiting for input.
            m_sid = 11;
            m_hasShow = false;
            m_layer.ShowOnlyMessage(false, string.Empty, 0);
            m_layer.m_bg.SetActive(false);

            JFPlayerData.Instance.getGoods(10, 1, "3,1");
            UISwitchInputControl.getInstance.showGetGoodsGun(3, 1);

            PlayerPrefs.SetString("KillMapGunUseNum", "false");

            smallIdCallBack();
        }
        else if (JFPlayerData.Instance.getSmallGuideByIndex(11) == 1)
        {
            m_id = 20;
            IdCallBack();

            if (m_layer != null)
            {
                m_layer.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Called each frame with techAimToEnemy(1), but acts only on changes. A rising edge highlights
    /// the shoot button. A falling edge closes the highlight and, unless GunShootCallBack has run,
    /// shows the follow-up hint in message mode 3.
    /// </summary>
    public void ShowShoot(bool state)
    {
        if (m_shootClose)
        {
            return;
        }

        // An unchanged state does nothing, so the highlight is built once per transition rather
        // than every frame.
        if (m_shootOldState == state)
        {
            return;
        }

        if (state)
        {
            // If the layer is not ready, m_shootOldState is left unchanged, so the same rising
            // edge is tried again on the next frame.
            if (!m_layer.m_judMove)
            {
                return;
            }

            m_layer.gameObject.GetComponent<BoxCollider>().enabled = false;

            m_addPoint.x = 0;
            m_addPoint.y = 170;
            m_addPoint.z = 0;

            // Names GunShootCallBack, which sets m_showClose false; ShowShoot reads that flag on
            // the next falling edge.
            m_layer.m_btnCallBack_name = "GunShootCallBack";
            GameObject shoot = m_layer.ShowSphere(m_addPoint, false, m_scene_shootItemObj, true, 180, true, true, false, false, 0.5f);
            shoot.SetActive(true);

            // Only the highlighted clone stays visible; the round sphere and the layer's collider
            // are switched off.
            m_layer.m_sphere.SetActive(false);

            m_layer.gameObject.GetComponent<BoxCollider>().enabled = false;

            // A UIPanel found under the returned object is destroyed, when there is one.
            var panel = shoot.GetComponentInChildren<UIPanel>();
            if (panel != null)
            {
                Destroy(panel.gameObject);
            }
            m_hasShow = true;
            m_layer.m_aimZi.SetActive(true);
            m_layer.m_aimZi.GetComponent<UILabel>().text = "点击开火,射杀敌人。";
            m_layer.m_endCallBack = smallIdCallBack;

			m_layer.setCalGun();

            // Lets Update close the layer if m_root goes inactive while this highlight is up.
            m_shoot = true;
        }
        else
        {
            // Clearing m_judMove means the next rising edge waits until the layer sets it again.
            m_layer.m_judMove = false;
            m_layer.exit();

            m_shoot = false;
            // m_showClose false means the shoot button's callback already ran. The layer is closed
            // and ShowShoot is switched off for good; m_shootOldState is not updated on this path.
            if (!m_showClose)
			{
				m_layer.exit();

                m_shootClose = true;

                return;
			}

            // Message mode 3 with smallIdCallBack as the end handler, then the layer moves toward
            // the target.
            m_layer.ShowOnlyMessage(false, string.Empty, 3);
            m_layer.m_endCallBack = smallIdCallBack;

            m_layer.setMovToTarget();
		}

        m_shootOldState = state;
    }

    /// <summary>
    /// Reacts to changes in techAimToEnemy(2). Either edge closes the layer. A falling edge also
    /// records sub-steps 1 to 4 through castSmallGuideByIndex, resets m_sid to 1, clears m_hasShow
    /// and turns aiming off, so guide 4 starts again from its first sub-step.
    /// </summary>
    public void gunMove(bool state)
    {
        if(!m_gunMoveShouldShow)
        {
            return;
        }

        if (m_oldGunMoveState == state)
        {
            return;
        }

        // The state is stored before branching, so both edges are handled once each.
        m_oldGunMoveState = state;

        if (state)
        {
            if(m_layer)
            {
                m_layer.exit();
            }
        }
        else
        {
            if(m_layer)
            {
                m_layer.exit();
            }

            JFPlayerData.Instance.castSmallGuideByIndex(1);
            JFPlayerData.Instance.castSmallGuideByIndex(2);
            JFPlayerData.Instance.castSmallGuideByIndex(3);
            JFPlayerData.Instance.castSmallGuideByIndex(4);

            // Back to sub-step 1 with nothing shown, so the next Update re-enters guide 4 from the
            // swipe hint.
            m_sid = 1;
            m_hasShow = false;

            if(Gun.getInstance.isAim)
            {
                Gun.getInstance.isAim = false;
            }
        }
    }

    /// <summary>
    /// Main tutorial, chosen by m_id and then m_sid. Most cases first return while m_inSect is set,
    /// and many also gate on MapPrimary, the start-game type or the current scene, waiting without
    /// changing state until they fit. Message steps end through smallIdCallBack; the last step of
    /// each case calls IdCallBack, which loads the next guide from JFPlayerData. Cases 13 and 14
    /// complete at once.
    /// </summary>
    public void guide()
    {
        //如果在等级升级界面、可升级武器界面
        if (JFPlayerData.Instance.m_isLevelUp || JFPlayerData.Instance.m_updateGun)
        {
            return;
        }

        switch (m_id)
        {
            case 1:
                if (m_inSect)
                {
                    return;
                }

                switch (m_sid)
                {
                    case 1:
                        m_inGuide = true;
                        m_layer.ShowOnlyMessage(true, "三哥，我是娴淑。您的武器九九式狙击步枪，已经给您带来了，我可给擦的亮亮的。", 0);
                        m_hasShow = true;
                        m_layer.m_endCallBack = smallIdCallBack;
                        // Each shown step reports a "guide" event with a single key naming the
                        // guide and sub-step.
                        Dictionary<string, object> dictionary1_1 = new Dictionary<string, object>();
                        dictionary1_1.Add("guide_1_1", "引导对话");
                        TalkingDataGA.OnEvent("guide", dictionary1_1);
                        break;
                    case 2:
                        m_layer.ShowOnlyMessage(false, string.Empty, 0);
                        // The gun panel replaces the message box; its end callback,
                        // GetGunCallBack, closes the layer before advancing.
                        m_getGun.showInfo(0, 0);
                        m_hasShow = true;
                        m_getGun.m_endCallBack = GetGunCallBack;
                        Dictionary<string, object> dictionary1_2 = new Dictionary<string, object>();
                        dictionary1_2.Add("guide_1_2", "送枪");
                        TalkingDataGA.OnEvent("guide", dictionary1_2);
                        break;
                    // Reaching sub-step 3 completes guide 1 without showing anything.
                    case 3:
                        IdCallBack();
                        break;
                }
                break;
            case 2:
                if (m_inSect)
                {
                    return;
                }
                switch (m_sid)
                {
                    case 1:
                        m_inGuide = true;
                        m_layer.ShowOnlyMessage(true, "三哥，啥也别说，先弄死一个敌人，给咱家人出出气。你可把握点。", 0);
                        m_hasShow = true;
                        m_layer.m_endCallBack = smallIdCallBack;
                        Dictionary<string, object> dictionary2_1 = new Dictionary<string, object>();
                        dictionary2_1.Add("guide_2_1", "对话");
                        TalkingDataGA.OnEvent("guide", dictionary2_1);
                        break;
                    case 2:
                        IdCallBack();
                        break;
                }
                break;
            case 3:
                if (m_inSect)
                {
                    return;
                }
                switch (m_sid)
                {
                    case 1:
                        // Outside the game screen this sub-step is skipped at once by advancing
                        // m_sid.
                        if (JFPlayerData.Instance.m_playerInScene == GameScene.GameScene)
                        {
                            m_inGuide = true;
                            m_addPoint.x = 80;
                            m_addPoint.y = -80;
                            m_addPoint.z = 0;
                            m_layer.ShowSphere(m_addPoint, false, m_switch_BackItemObj, true, 0, true, true, false, false, 0.5f).SetActive(true);
                            m_hasShow = true;
                            m_layer.m_endCallBack = smallIdCallBack;
                            Dictionary<string, object> dictionary3_1 = new Dictionary<string, object>();
                            dictionary3_1.Add("guide_3_1", "从买枪界面引导");
                            TalkingDataGA.OnEvent("guide", dictionary3_1);
                        }
                        else
                        {
                            smallIdCallBack();
                        }
                        break;
                    case 2:
                        m_layer.ShowOnlyMessage(true, string.Empty, 1);
                        m_hasShow = true;
                        m_layer.m_endCallBack = smallIdCallBack;
                        Dictionary<string, object> dictionary3_2 = new Dictionary<string, object>();
                        dictionary3_2.Add("guide_3_2", "引导");
                        TalkingDataGA.OnEvent("guide", dictionary3_2);
                        break;
                    case 3:
                        m_layer.ShowOnlyMessage(true, "三哥 这里是任务说明，三哥可看准了。别给咱丢人。", 0);
                        // The write object is moved under the layer's clone parent just long
                        // enough to read its localPosition in that parent's space. The sphere is
                        // then placed there at 260 by 120, and the original parent is restored.
                        Transform parent = m_switch_WriteObj.transform.parent;
                        m_switch_WriteObj.transform.parent = m_layer.m_cloneParentsObj.transform;
                        m_hasShow = true;
                        m_layer.m_bg.SetActive(false);
                        m_layer.m_sphere.SetActive(true);
                        m_layer.m_sphere.GetComponent<GuideSprite>().setInfo(m_switch_WriteObj.transform.localPosition, 260, 120);
                        m_layer.m_endCallBack = smallIdCallBack;
                        m_switch_WriteObj.transform.parent = parent;
                        Dictionary<string, object> dictionary3_3 = new Dictionary<string, object>();
                        dictionary3_3.Add("guide_3_3", "对话3-3");
                        TalkingDataGA.OnEvent("guide", dictionary3_3);
                        break;
                    case 4:
                        m_addPoint.x = 0;
                        m_addPoint.y = 150;
                        m_addPoint.z = 0;

                        if (UISwitchInputControl.getInstance != null)
                        {
                            m_switch_StartItemObj = UISwitchInputControl.getInstance.m_StartBtnObj;
                            UIButton[] btns = m_switch_StartItemObj.GetComponentsInChildren<UIButton>();
                            for (int i = 0; i < btns.Length; i++)
                            {
                                if (btns[i] != null && btns[i].gameObject.name.Equals("LibaoTouch"))
                                {
                                    btns[i].onClick.Add(new EventDelegate(m_layer.exit));
                                    if (m_layer.m_btnCallBack_name != null && !string.Empty.Equals(m_layer.m_btnCallBack_name))
                                    {
                                        UIButtonMessage message = btns[i].gameObject.AddComponent<UIButtonMessage>();
                                        message.target = m_layer.m_gameControl;
                                        message.functionName = m_layer.m_btnCallBack_name;
                                        message.trigger = UIButtonMessage.Trigger.OnPress;
                                    }
                                }
                            }
                        }

                        m_layer.ShowSphere(m_addPoint, false, m_switch_StartItemObj, true, 180, true, true, false, false, 0.5f).SetActive(true);
                        m_hasShow = true;
                        m_layer.m_endCallBack = smallIdCallBack;

                        Dictionary<string, object> dictionary3_4 = new Dictionary<string, object>();
                        dictionary3_4.Add("guide_3_4", "引导进游戏");
                        TalkingDataGA.OnEvent("guide", dictionary3_4);
                        break;
                    case 5:
                        IdCallBack();
                        break;
                }
                break;
            case 4:
                if (m_inSect)
                {
                    return;
                }

                // Guide 4 waits until m_inGame is set and the current game is a daily map.
                if (!m_inGame)
                {
                    return;
                }

                if(JFPlayerData.Instance.getStartGameType() != MapType.DailyMap)
                {
                    return;
                }

                switch (m_sid)
                {
                    case 1:
                        if (m_scene_shootItemObj != null)
                        {
                            m_scene_shootItemObj.SetActive(false);
                        }

                        if (m_scene_changItemObj != null)
                        {
                            m_scene_changItemObj.SetActive(false);
                        }

                        #region 危险箭头创建
                        // The arrow goes 5 units above the first object tagged "Enemy". The
                        // _ArrowObj check keeps later calls from adding more arrows.
                        GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
                        if (enemy != null && _ArrowObj == null)
                        {
                            _ArrowObj = Instantiate(m_ArrowPointObj, enemy.transform.position + Vector3.up * 5.0f, enemy.transform.rotation) as GameObject;

                            ArrowPoint arrowObj = _ArrowObj.GetComponent<ArrowPoint>();
                            if (arrowObj != null)
                            {
                                arrowObj.m_ShowTime = new float[1];
                                arrowObj.m_ShowTimeLast = new float[1];

                                arrowObj.m_ShowTime[0] = 0;
                                arrowObj.m_ShowTimeLast[0] = 8.0f;
                            }
                        }
                        #endregion

                        m_inGuide = true;
                        m_layer.ShowOnlyMessage(false, string.Empty, 2);
                        m_layer.ShowOnlySphere(m_scene_KillTypeTransform.localPosition, new Vector3(3, 3, 0));

                        #region 引导手指

                        m_layer.m_shou.SetActive(true);
                        // The hand sits at (-100, 90) from the kill-type anchor, turned 180
                        // degrees. The teacher image is shifted left by 0.42 of its width; for
                        // example, a width of 500 moves it 210 units left.
                        m_layer.m_shou.transform.localPosition = m_scene_KillTypeTransform.localPosition + new Vector3(-100, 90, 0);
                        m_layer.m_shou.transform.localEulerAngles = new Vector3(0, 0, 180);
                        m_layer.m_shou.GetComponent<GuideShouAnim>().runLMove();
                        UITexture teacher_tex = m_layer.m_guideLR.GetComponent<UITexture>();
                        m_layer.m_guideLR.transform.localPosition = m_scene_KillTypeTransform.localPosition - new Vector3(teacher_tex.width * 0.42f, 0, 0);
                        m_layer.m_guideLR.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        m_layer.m_teachMove = true;
                        #endregion

                        m_layer.m_endCallBack = smallIdCallBack;
                        m_hasShow = true;
                        Dictionary<string, object> dictionary4_1 = new Dictionary<string, object>();
                        dictionary4_1.Add("guide_4_1", "滑动引导");
                        TalkingDataGA.OnEvent("guide", dictionary4_1);

                        // The player rotation is reset to (15, 10.3, 1.7) only on the first pass
                        // through this step.
                        if (!_isRestTouchPos)
                        {
                            _isRestTouchPos = true;
                            UIInputControl control = UIInputControl.getInstance;
                            if (control != null)
                            {
                                control.reSetPlayerRos(new Vector3(15f, 10.3f, 1.7f));
                            }
                        }

                        break;
                    case 2:
                        // The highlight follows the aim control's world position plus 140 on y. No
                        // end callback is set here; setGunAimSlider advances this step once the
                        // slider passes 0.7.
                        m_addPoint.x = m_scene_aimControlObj.transform.position.x;
                        m_addPoint.y = m_scene_aimControlObj.transform.position.y + 140;
                        m_addPoint.z = 0;
                        GameObject objShow = m_layer.ShowSphere(m_addPoint, false, m_scene_aimOpenItemObj, true, 180f, true, true, true, true, 0f);
                        objShow.SetActive(true);
                        m_hasShow = true;

                        m_layer.m_aimZi.SetActive(true);
                        m_layer.m_aimZi.GetComponent<UILabel>().text = "滑动开启瞄准镜";

                        Dictionary<string, object> dictionary4_2 = new Dictionary<string, object>();
                        dictionary4_2.Add("guide_4_2", "滑动开镜引导");
                        TalkingDataGA.OnEvent("guide", dictionary4_2);
                        break;
                    case 3:
                        // From here on gunMove ignores aim changes, so losing aim no longer
                        // rewinds guide 4.
                        m_gunMoveShouldShow = false;
                        m_layer.ShowOnlyMessage(false, string.Empty, 3);
                        m_layer.setSphereActive(false);
                        m_layer.m_endCallBack = smallIdCallBack;
                        m_hasShow = true;

                        m_layer.setMovToTarget();
                        m_layer.m_aimZi.GetComponent<UILabel>().text = "调整瞄准镜，瞄准敌人要害";
                        m_layer.SetCloneObj(false);
                        break;
                    default:
                        break;
                }
                break;
            case 5:
                if (m_inSect)
                {
                    return;
                }

                // Guide 5 starts only after the first primary map. Sub-step 1 waits for the game
                // or map selection screen.
                if (JFPlayerData.Instance.MapPrimary > 1)
                {
                    switch (m_sid)
                    {
                        case 1:
                            m_inGuide = true;
                            if (JFPlayerData.Instance.m_playerInScene == GameScene.GameScene || JFPlayerData.Instance.m_playerInScene == GameScene.ChoseMapScene)
                            {
                                m_layer.ShowOnlyMessage(true, "果然是我三哥，刘得贵那个挨千刀的，又想祸祸咱家，三哥你可要给他点颜色看看。", 0);
                                m_hasShow = true;
                                m_layer.m_endCallBack = smallIdCallBack;
                                Dictionary<string, object> dictionary5_1 = new Dictionary<string, object>();
                                dictionary5_1.Add("guide_5_1", "第二关引导对话");
                                TalkingDataGA.OnEvent("guide", dictionary5_1);
                            }
                            break;
                        default:
                            // Later sub-steps are picked by the first unfinished flag that fits
                            // the scene: back button on the game screen, start button on map
                            // selection, then the thermal message and the snooper highlight in the
                            // shoot scene.
                            if (JFPlayerData.Instance.m_playerInScene == GameScene.GameScene && JFPlayerData.Instance.getSmallGuideByIndex(2) == 0)
                            {
                                m_sid = 2;
                                m_addPoint.x = 80;
                                m_addPoint.y = -80;
                                m_addPoint.z = 0;
                                m_layer.ShowSphere(m_addPoint, false, m_switch_BackItemObj, true, 0, true, true, false, false, 0.5f).SetActive(true);
                                m_hasShow = true;
                                m_layer.m_endCallBack = smallIdCallBack;
                                Dictionary<string, object> dictionary5_2 = new Dictionary<string, object>();
                                dictionary5_2.Add("guide_5_2", "买枪界面引导进入");
                                TalkingDataGA.OnEvent("guide", dictionary5_2);
                            }
                            else if (JFPlayerData.Instance.m_playerInScene == GameScene.ChoseMapScene && JFPlayerData.Instance.getSmallGuideByIndex(3) == 0)
                            {
                                m_sid = 3;
                                m_addPoint.x = 0;
                                m_addPoint.y = 150;
                                m_addPoint.z = 0;

                                if (UISwitchInputControl.getInstance != null)
                                {
                                    m_switch_StartItemObj = UISwitchInputControl.getInstance.m_StartBtnObj;
                                    UIButton[] btns = m_switch_StartItemObj.GetComponentsInChildren<UIButton>();
                                    for (int i = 0; i < btns.Length; i++)
                                    {
                                        if (btns[i] != null && btns[i].gameObject.name.Equals("LibaoTouch"))
                                        {
                                            btns[i].onClick.Add(new EventDelegate(m_layer.exit));
                                            if (m_layer.m_btnCallBack_name != null && !string.Empty.Equals(m_layer.m_btnCallBack_name))
                                            {
                                                UIButtonMessage message = btns[i].gameObject.AddComponent<UIButtonMessage>();
                                                message.target = m_layer.m_gameControl;
                                                message.functionName = m_layer.m_btnCallBack_name;
                                                message.trigger = UIButtonMessage.Trigger.OnPress;
                                            }
                                        }
                                    }
                                }

                                m_layer.ShowSphere(m_addPoint, false, m_switch_StartItemObj, true, 180, true, true, false, false, 0.5f).SetActive(true);
                                m_hasShow = true;
                                m_layer.m_endCallBack = smallIdCallBack;
                                Dictionary<string, object> dictionary5_3 = new Dictionary<string, object>();
                                dictionary5_3.Add("guide_5_3", "关卡界面引导进入");
                                TalkingDataGA.OnEvent("guide", dictionary5_3);
                            }
                            else if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene && JFPlayerData.Instance.getSmallGuideByIndex(4) == 0)
                            {
                                m_sid = 4;
                                m_layer.ShowOnlyMessage(true, "三哥，这是热能模式，可以迅速找到敌人。", 0);
                                m_hasShow = true;
                                m_layer.m_endCallBack = smallIdCallBack;
                                Dictionary<string, object> dictionary5_4 = new Dictionary<string, object>();
                                dictionary5_4.Add("guide_5_4", "热能镜对话");
                                TalkingDataGA.OnEvent("guide", dictionary5_4);
                            }
                            else if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene && JFPlayerData.Instance.getSmallGuideByIndex(5) == 0)
                            {
                                m_sid = 5;

                                UISprite uisprite = m_scene_snooperItemObj.GetComponent<UISprite>();
                                float m_addPoint_X = 0;
                                if (uisprite != null) { m_addPoint_X = uisprite.localSize.x * 1.08f; }

                                m_addPoint.x = -m_addPoint_X;
                                m_addPoint.y = 150;
                                m_addPoint.z = 0;
                                m_layer.ShowSphere(m_addPoint, false, m_scene_snooperItemObj, true, 180, true, true, false, false, 0.5f).SetActive(true);
                                m_hasShow = true;
                                m_layer.m_endCallBack = smallIdCallBack;
                                Dictionary<string, object> dictionary5_5 = new Dictionary<string, object>();
                                dictionary5_5.Add("guide_5_5", "提示点击热能镜");
                                TalkingDataGA.OnEvent("guide", dictionary5_5);
                            }
                            else if (JFPlayerData.Instance.getSmallGuideByIndex(5) == 1)
                            {
                                IdCallBack();
                            }
                            break;
                    }
                }
                break;
            case 6:
                if (m_inSect)
                {
                    return;
                }
                if (JFPlayerData.Instance.MapPrimary > 3)
                {
                    switch (m_sid)
                    {
                        case 1:
                            if (JFPlayerData.Instance.m_playerInScene == GameScene.GameScene || JFPlayerData.Instance.m_playerInScene == GameScene.ChoseMapScene)
                            {
                                m_layer.ShowOnlyMessage(true, "还有那个叫什么太君小野的，天天来咱家，一双色眯眯的眼睛，盯着我看啊，看啊。。。猥琐呀。。那个太猥琐了。。。", 0);
                                m_hasShow = true;
                                m_layer.m_endCallBack = smallIdCallBack;
                                m_inGuide = true;
                            }
                            break;
                        default:
                            if (JFPlayerData.Instance.m_playerInScene == GameScene.GameScene && JFPlayerData.Instance.getSmallGuideByIndex(2) == 0)
                            {
                                m_sid = 2;
                                m_addPoint.x = 80;
                                m_addPoint.y = -80;
                                m_addPoint.z = 0;
                                m_layer.ShowSphere(m_addPoint, false, m_switch_BackItemObj, true, 0, true, true, false, false, 0.5f).SetActive(true);
                                m_hasShow = true;
                                m_layer.m_endCallBack = smallIdCallBack;
                            }
                            else if (JFPlayerData.Instance.m_playerInScene == GameScene.ChoseMapScene && JFPlayerData.Instance.getSmallGuideByIndex(3) == 0)
                            {
                                m_sid = 3;
                                m_addPoint.x = 0;
                                m_addPoint.y = 150;
                                m_addPoint.z = 0;

                                if (UISwitchInputControl.getInstance != null)
                                {
                                    m_switch_StartItemObj = UISwitchInputControl.getInstance.m_StartBtnObj;
                                    UIButton[] btns = m_switch_StartItemObj.GetComponentsInChildren<UIButton>();
                                    for (int i = 0; i < btns.Length; i++)
                                    {
                                        if (btns[i] != null && btns[i].gameObject.name.Equals("LibaoTouch"))
                                        {
                                            btns[i].onClick.Add(new EventDelegate(m_layer.exit));
                                            if (m_layer.m_btnCallBack_name != null && !string.Empty.Equals(m_layer.m_btnCallBack_name))
                                            {
                                                UIButtonMessage message = btns[i].gameObject.AddComponent<UIButtonMessage>();
                                                message.target = m_layer.m_gameControl;
                                                message.functionName = m_layer.m_btnCallBack_name;
                                                message.trigger = UIButtonMessage.Trigger.OnPress;
                                            }
                                        }
                                    }
                                }

                                m_layer.ShowSphere(m_addPoint, false, m_switch_StartItemObj, true, 180, true, true, false, false, 0.5f).SetActive(true);
                                m_hasShow = true;
                                m_layer.m_endCallBack = smallIdCallBack;
                            }
                            else if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene && JFPlayerData.Instance.getSmallGuideByIndex(4) == 0)
                            {
                                // A guide sign of 1 is added to the player before the message is
                                // shown.
                                Player.getInstance.addGuideSign(1);

                                m_sid = 4;
                                m_layer.ShowOnlyMessage(true, "三哥，能瞄准油桶不！可瞅准了，那家伙要是打炸了,就太爽了。", 0);
                                m_hasShow = true;
                                m_layer.m_endCallBack = smallIdCallBack;
                            }
                            else if (JFPlayerData.Instance.getSmallGuideByIndex(4) == 1)
                            {
                                IdCallBack();
                            }
                            break;
                    }
                }
                break;

            case 7:
                if (m_inSect)
                {
                    return;
                }

                if (JFPlayerData.Instance.MapPrimary > 4)
                {
                    // The main gun's type and id are read before any branch and used as zero-based
                    // indices in sub-steps 4 and 5.
                    int guntype1 = JFPlayerData.Instance.getMainGun().GunType;
                    int gunid = JFPlayerData.Instance.getMainGun().GunId;

                    m_inGuide = true;
                    if (JFPlayerData.Instance.m_playerInScene == GameScene.ChoseMapScene && JFPlayerData.Instance.getSmallGuideByIndex(1) == 0)
                    {
                        m_sid = 1;
                        m_layer.ShowOnlyMessage(true, "杀的爽啊！不愧是我的三哥。", 0);
                        m_hasShow = true;
                        m_layer.m_endCallBack = smallIdCallBack;
                    }
                    else if ((JFPlayerData.Instance.m_playerInScene == GameScene.ChoseMapScene || JFPlayerData.Instance.m_playerInScene == GameScene.GameScene)
                        && JFPlayerData.Instance.getSmallGuideByIndex(2) == 0)
                    {
                        m_sid = 2;
                        m_layer.ShowOnlyMessage(true, "三哥，去升级一下武器吧，有把好枪才好干活啊。", 0);
                        // Showing sub-step 2 also records sub-step 1, so entering from the game
                        // screen does not bring the first message back.
                        JFPlayerData.Instance.setSmallGuideByIndex(1);
                        m_hasShow = true;
                        m_layer.m_endCallBack = smallIdCallBack;
                    }
                    else if (JFPlayerData.Instance.m_playerInScene == GameScene.ChoseMapScene && JFPlayerData.Instance.getSmallGuideByIndex(3) == 0)
                    {
                        m_sid = 3;
                        m_addPoint.x = 80;
                        m_addPoint.y = -80;
                        m_addPoint.z = 0;
                        m_layer.ShowSphere(m_addPoint, false, m_switch_BackItemObj, true, 0f, true, true, false, false, 0.5f).SetActive(true);
                        m_hasShow = true;
                        m_layer.m_endCallBack = smallIdCallBack;
                    }
                    else if (JFPlayerData.Instance.m_playerInScene == GameScene.GameScene && JFPlayerData.Instance.getSmallGuideByIndex(4) == 0)
                    {
                        m_sid = 4;
                        m_showGun.choseGun(guntype1 - 1, gunid - 1);
                        m_addPoint.x = 0;
                        m_addPoint.y = 140;
                        m_addPoint.z = 0;
                        m_layer.ShowSphere(m_addPoint, false, m_switch_UpdateGunObj, true, 180, true, true, false, false, 0.5f).SetActive(true);
                        m_hasShow = true;
                        m_layer.m_endCallBack = smallIdCallBack;
                    }
                    else if (JFPlayerData.Instance.m_playerInScene == GameScene.UpdateGunScene && JFPlayerData.Instance.getSmallGuideByIndex(5) == 0)
                    {
                        m_sid = 5;
                        // The message is shown instead of the upgrade highlight when ammo is
                        // already upgraded at least once, or when the next ammo level costs more
                        // than the player's money; otherwise the upgrade button is highlighted
                        // with the sphere made invisible.
                        if (JFPlayerData.Instance.getMainGun().getAttrButeLevel(EnumUpdateAttribute.Ammo) >= 1 || TSingleton<GunDataManage>.Instance.getGun(guntype1 - 1, gunid - 1).m_gunAttribute[0, JFPlayerData.Instance.getMainGun().getAttrButeLevel(EnumUpdateAttribute.Ammo)].getNeedMoney() > (int)JFPlayerData.Instance.Money)
                        {
                            m_layer.ShowOnlyMessage(true, "这在里可以提升枪的属性", 0);
                            m_hasShow = true;
                            m_layer.m_endCallBack = smallIdCallBack;
                        }
                        else
                        {
                            m_layer.m_sphere.GetComponent<UISprite>().alpha = 0;
                            m_addPoint.x = 0;
                            m_addPoint.y = 140;
                            m_addPoint.z = 0;
                            m_layer.ShowSphere(m_addPoint, false, m_switch_update1Obj, true, 180, true, true, false, false, 0.5f).SetActive(true);
                            m_hasShow = true;
                            m_layer.m_endCallBack = smallIdCallBack;
                        }
                    }
                    else if (JFPlayerData.Instance.getSmallGuideByIndex(5) == 1)
                    {
                        // The sphere alpha is restored and guide 7 completes after 0.4 seconds.
                        // guide() may start this coroutine on more than one frame; m_isrun makes
                        // only the first one act.
                        StartCoroutine(UpdateGunIdCall());
                    }
                }
                break;
            case 8:
                if (m_inSect)
                {
                    return;
                }
                switch (m_sid)
                {
                    case 1:
                        m_inGuide = true;
                        m_layer.ShowOnlyMessage(true, "前方紧急情报，敌军要处决平民，请三哥前往射杀敌军枪手。百姓的安危可就托付给三哥了！", 0);
                        m_hasShow = true;
                        m_layer.m_endCallBack = smallIdCallBack;
                        break;
                    default:
                        if (JFPlayerData.Instance.m_playerInScene == GameScene.UpdateGunScene && JFPlayerData.Instance.getSmallGuideByIndex(2) == 0)
                        {
                            m_sid = 2;
                            m_addPoint.x = 80;
                            m_addPoint.y = -80;
                            m_addPoint.z = 0;
                            GameObject switBtn = m_layer.ShowSphere(m_addPoint, false, m_switch_BackItemObj, true, 0, true, true, false, false, 0.5f);
                            switBtn.SetActive(true);
                            // Each back-button highlight on these screens also calls setBack on
                            // the object returned by ShowSphere.
                            switBtn.GetComponent<BackButton>().setBack();
                            m_hasShow = true;
                            m_layer.m_endCallBack = smallIdCallBack;
                        }
                        else if (JFPlayerData.Instance.m_playerInScene == GameScene.GameScene && JFPlayerData.Instance.getSmallGuideByIndex(3) == 0)
                        {
                            m_sid = 3;
                            m_addPoint.x = 80;
                            m_addPoint.y = -80;
                            m_addPoint.z = 0;
                            GameObject switBtn = m_layer.ShowSphere(m_addPoint, false, m_switch_BackItemObj, true, 0, true, true, false, false, 0.5f);
                            switBtn.SetActive(true);
                            switBtn.GetComponent<BackButton>().setBack();
                            m_hasShow = true;
                            m_layer.m_endCallBack = smallIdCallBack;
                        }
                        else if (JFPlayerData.Instance.m_playerInScene == GameScene.ChoseMapScene && JFPlayerData.Instance.getSmallGuideByIndex(4) == 0)
                        {
                            m_sid = 4;
                            m_addPoint.x = 0;
                            m_addPoint.y = 150;
                            m_addPoint.z = 0;

                            if (UISwitchInputControl.getInstance != null)
                            {
                                m_switch_StartItemObj = UISwitchInputControl.getInstance.m_StartBtnObj;
                                UIButton[] btns = m_switch_StartItemObj.GetComponentsInChildren<UIButton>();
                                for (int i = 0; i < btns.Length; i++)
                                {
                                    if (btns[i] != null && btns[i].gameObject.name.Equals("LibaoTouch"))
                                    {
                                        btns[i].onClick.Add(new EventDelegate(m_layer.exit));
                                        if (m_layer.m_btnCallBack_name != null && !string.Empty.Equals(m_layer.m_btnCallBack_name))
                                        {
                                            UIButtonMessage message = btns[i].gameObject.AddComponent<UIButtonMessage>();
                                            message.target = m_layer.m_gameControl;
                                            message.functionName = m_layer.m_btnCallBack_name;
                                            message.trigger = UIButtonMessage.Trigger.OnPress;
                                        }
                                    }
                                }
                            }

                            m_layer.ShowSphere(m_addPoint, false, m_switch_StartItemObj, true, 180, true, true, false, false, 0.5f).SetActive(true);
                            m_hasShow = true;
                            m_layer.m_endCallBack = smallIdCallBack;
                        }
                        else if (JFPlayerData.Instance.getSmallGuideByIndex(4) == 1)
                        {
                            IdCallBack();
                        }
                        break;
                }
                break;
            case 9:
                if (m_inSect)
                {
                    return;
                }

                if (JFPlayerData.Instance.MapPrimary < 6)
                {
                    return;
                }
                
                if(JFPlayerData.Instance.getStartGameType() != MapType.DailyMap)
                {
                    return;
                }

                if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene && JFPlayerData.Instance.getSmallGuideByIndex(1) == 0)
                {
                    m_inGuide = true;
                    m_sid = 1;

                    m_layer.ShowOnlyMessage(true, "开启道具敌人标记。三哥，试试这个，可以标记敌人的位置。", 0);
                    m_hasShow = true;
                    m_layer.m_endCallBack = smallIdCallBack;
                }
                else if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene && JFPlayerData.Instance.getSmallGuideByIndex(2) == 0)
                {
                    m_sid = 2;

                    // One target-finding item is granted if the player has none, so the
                    // highlighted prop can be used.
                    if (JFPlayerData.Instance.getTargetFind() < 1)
                    {
                        JFPlayerData.Instance.setTargetFind("1");
                    }

                    UISprite uisprite = m_scene_prop4ItemObj.GetComponent<UISprite>();
                    float m_addPoint_X = 0;
                    if (uisprite != null) { m_addPoint_X = uisprite.localSize.x * 1.08f; }

                    m_addPoint.x = -m_addPoint_X;
                    m_addPoint.y = 150;
                    m_addPoint.z = 0;
                    m_layer.ShowSphere(m_addPoint, false, m_scene_prop4ItemObj, true, 180, true, true, false, false, 0.5f).SetActive(true);
                    m_hasShow = true;
                    m_layer.m_endCallBack = smallIdCallBack;
                }
                else if (JFPlayerData.Instance.getSmallGuideByIndex(2) == 1)
                {
                    // Once sub-step 2 is recorded, a confirmation message is shown and guide 9
                    // completes.
                    UIInputControl.getInstance.ShowMessage("三哥，已开启敌人标记。请注意屏幕红色气球标记。", 1, 0);

                    IdCallBack();
                }
                break;

            case 10:
                if (m_inSect)
                {
                    return;
                }

                if (JFPlayerData.Instance.getStartGameType() != MapType.DailyMap)
                {
                    return;
                }

                // On map 7 this case only shows the grenade hint, on the third qualifying call,
                // and returns. The prop steps below start from map 8.
                if (JFPlayerData.Instance.MapPrimary == 7)
                {
                    if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene || JFPlayerData.Instance.m_playerInScene == GameScene.GameAimScene)
                    {
                        if (!m_inGame)
                        {
                            return;
                        }

                        if (m_isMessageShow_10 < 2 && m_isMessageShow_10 != -1)
                        {
                            m_isMessageShow_10++;
                        }
                        else if (m_isMessageShow_10 != -1)
                        {
                            m_isMessageShow_10 = -1;
                            UIInputControl.getInstance.ShowMessage("三哥，看见那家伙腰间的手雷了吗！你可给我射中了！", 1, 0);
                            return;
                        }
                    }
                }

                if (JFPlayerData.Instance.MapPrimary < 8)
                {
                    return;
                }

                if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene && JFPlayerData.Instance.getSmallGuideByIndex(1) == 0)
                {
                    m_sid = 1;
                    m_inGuide = true;

                    m_layer.ShowOnlyMessage(true, "开启道具穿甲子弹。三哥，这个穿甲子弹可以轻易打穿敌人的护甲。可精贵着呢，可不能任性用奥！", 0);
                    m_hasShow = true;
                    m_layer.m_endCallBack = smallIdCallBack;
                }
                else if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene && JFPlayerData.Instance.getSmallGuideByIndex(2) == 0)
                {
                    m_sid = 2;

                    // One armour-piercing item is granted if the player has none before its prop
                    // is highlighted.
                    if (JFPlayerData.Instance.getSpecilalBullet() < 1)
                    {
                        JFPlayerData.Instance.setSpecilalBullet("1");
                    }

                    UISprite uisprite = m_scene_prop2ItemObj.GetComponent<UISprite>();
                    float m_addPoint_X = 0;
                    if (uisprite != null) { m_addPoint_X = uisprite.localSize.x * 1.08f; }

                    m_addPoint.x = -m_addPoint_X;
                    m_addPoint.y = 150;
                    m_addPoint.z = 0;
                    m_layer.ShowSphere(m_addPoint, false, m_scene_prop2ItemObj, true, 180, true, true, false, false, 0.5f).SetActive(true);
                    m_hasShow = true;
                    m_layer.m_endCallBack = smallIdCallBack;
                }
                else if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene && JFPlayerData.Instance.getSmallGuideByIndex(3) == 0)
                {
                    m_sid = 3;

                    m_layer.ShowOnlyMessage(true, "开启道具时间凝聚。三哥，再试试这个，时间凝聚可以让时间变慢。", 0);
                    m_hasShow = true;
                    m_layer.m_endCallBack = smallIdCallBack;
                }
                else if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene && JFPlayerData.Instance.getSmallGuideByIndex(4) == 0)
                {
                    m_sid = 4;

                    // One slow-time item is granted if the player has none.
                    if (JFPlayerData.Instance.getSlowTime() < 1)
                    {
                        JFPlayerData.Instance.setSlowTime("1");
                    }

                    UISprite uisprite = m_scene_prop3ItemObj.GetComponent<UISprite>();
                    float m_addPoint_X = 0;
                    if (uisprite != null) { m_addPoint_X = uisprite.localSize.x * 1.08f; }

                    m_addPoint.x = -m_addPoint_X;
                    m_addPoint.y = 150;
                    m_addPoint.z = 0;
                    m_layer.ShowSphere(m_addPoint, false, m_scene_prop3ItemObj, true, 180, true, true, false, false, 0.5f).SetActive(true);
                    m_hasShow = true;
                    m_layer.m_endCallBack = smallIdCallBack;
                    
                    // Also sets _isUsePiercingFree on the player when the slow-time prop is
                    // highlighted.
                    Player.getInstance._isUsePiercingFree = true;
                }
                else if (JFPlayerData.Instance.getSmallGuideByIndex(4) == 1)
                {
                    UIInputControl.getInstance.ShowMessage("三哥，已开启时间凝聚+穿甲弹模式。", 1, 0);

                    IdCallBack();
                }
                break;

            case 11:
                if (m_inSect)
                {
                    return;
                }

                if (JFPlayerData.Instance.MapPrimary < 10)
                {
                    return;
                }

                // The bomb top-up runs before the daily-map check, so it also applies to other
                // game types on map 10 and later.
                if (JFPlayerData.Instance.getBombNum() < 1)
                {
                    JFPlayerData.Instance.setBombNum("1");
                }
                
                if(JFPlayerData.Instance.getStartGameType() != MapType.DailyMap)
                {
                    return;
                }

                if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene && JFPlayerData.Instance.getSmallGuideByIndex(1) == 0)
                {
                    m_inGuide = true;
                    m_sid = 1;

                    m_layer.ShowOnlyMessage(true, "开启道具火炮支援。上级特批给你申请了火炮支援，可以把鬼子炸上天了。爽一把吧！", 0);
                    m_hasShow = true;
                    m_layer.m_endCallBack = smallIdCallBack;
                }
                else if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene && JFPlayerData.Instance.getSmallGuideByIndex(2) == 0)
                {
                    m_sid = 2;

                    UISprite uisprite = m_scene_prop1ItemObj.GetComponent<UISprite>();
                    float m_addPoint_X = 0;
                    if (uisprite != null) { m_addPoint_X = uisprite.localSize.x * 1.08f; }

                    m_addPoint.x = -m_addPoint_X;
                    m_addPoint.y = 150;
                    m_addPoint.z = 0;
                    m_layer.ShowSphere(m_addPoint, false, m_scene_prop1ItemObj, true, 180, true, true, false, false, 0.5f).SetActive(true);
                    m_hasShow = true;
                    m_layer.m_endCallBack = smallIdCallBack;
                }
                else if (JFPlayerData.Instance.getSmallGuideByIndex(2) == 1)
                {
                    // Once sub-step 2 is recorded, a confirmation message is shown and guide 11
                    // completes.
                    UIInputControl.getInstance.ShowMessage("三哥，已呼叫火炮支援，预计3秒炮弹到达。", 1, 0);

                    IdCallBack();
                }
                break;
            case 12:
                if (m_inSect)
                {
                    return;
                }

                if (JFPlayerData.Instance.MapPrimary < 12)
                {
                    return;
                }

                if(JFPlayerData.Instance.getStartGameType() != MapType.DailyMap)
                {
                    return;
                }

                // Cases 12, 15 and 16 share one shape: a message in the shoot scene, then
                // completion on the next pass in that scene.
                switch (m_sid)
                {
                    case 1:
                        if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene)
                        {
                            m_layer.ShowOnlyMessage(true, "三哥，敌人的物资，咱可能不放过啊!那可是搜刮的咱们老百姓的。 ", 0);
                            m_hasShow = true;
                            m_layer.m_endCallBack = smallIdCallBack;
                            m_inGuide = true;
                        }
                        break;
                    case 2:
                        if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene)
                        {
                            IdCallBack();
                        }
                        break;
                }
                break;

            case 13:
                // Guides 13 and 14 have no steps and complete as soon as they become current.
                IdCallBack();
                break;
            case 14:
                IdCallBack();
                break;

            case 15:
                if (m_inSect)
                {
                    return;
                }

                if (JFPlayerData.Instance.MapPrimary < 14)
                {
                    return;
                }

                if(JFPlayerData.Instance.getStartGameType() != MapType.DailyMap)
                {
                    return;
                }

                switch (m_sid)
                {
                    case 1:
                        if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene)
                        {
                            m_layer.ShowOnlyMessage(true, "三哥，先一枪击毙一个，然后趁机射杀前来救治的医疗兵。 ", 0);
                            m_hasShow = true;
                            m_layer.m_endCallBack = smallIdCallBack;
                            m_inGuide = true;
                        }
                        break;
                    case 2:
                        if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene)
                        {
                            IdCallBack();
                        }
                        break;
                }
                break;

            case 16:
                if (m_inSect)
                {
                    return;
                }

                if (JFPlayerData.Instance.MapPrimary < 21)
                {
                    return;
                }

                if(JFPlayerData.Instance.getStartGameType() != MapType.DailyMap)
                {
                    return;
                }

                switch (m_sid)
                {
                    case 1:
                        if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene)
                        {
                            m_layer.ShowOnlyMessage(true, "三哥，看准挎斗的油箱，打中就会爆炸。炸死这帮家伙。", 0);
                            m_hasShow = true;
                            m_layer.m_endCallBack = smallIdCallBack;
                            m_inGuide = true;
                        }
                        break;
                    case 2:
                        if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene)
                        {
                            IdCallBack();
                        }
                        break;
                }
                break;
            case 17:
                if (m_inSect)
                {
                    return;
                }

                // Guide 17 applies only to region 2 map 28, the map Start pairs with entry 17.
                if (JFPlayerData.Instance.MapRegion != 2 || JFPlayerData.Instance.MapPrimary != 28)
                {
                    return;
                }

                if(JFPlayerData.Instance.getStartGameType() != MapType.DailyMap)
                {
                    return;
                }

                switch (m_sid)
                {
                    case 1:
                        if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene)
                        {
                            // A guide sign of 2 is added to the player before the message is
                            // shown.
                            Player.getInstance.addGuideSign(2);

                            m_inGuide = true;
                            m_layer.ShowOnlyMessage(true, "三哥，看见那个电台了吗，射击破坏电台，就可以引诱出敌人的工程兵并趁机射杀。", 0);
                            m_hasShow = true;
                            m_layer.m_endCallBack = smallIdCallBack;
                        }
                        break;
                    case 2:
                        #region 危险箭头创建
                        // An arrow is placed 2 units above the object tagged "techbox" on every
                        // call that reaches sub-step 2, including calls made outside the shoot
                        // scene.
                        GameObject techBoxs = GameObject.FindGameObjectWithTag("techbox");
                        if (techBoxs != null)
                        {
                            GameObject newObj = Instantiate(m_ArrowPointObj, techBoxs.transform.position + Vector3.up * 2.0f, techBoxs.transform.rotation) as GameObject;

                            ArrowPoint arrowObj = newObj.GetComponent<ArrowPoint>();
                            if (arrowObj != null)
                            {
                                arrowObj.m_ShowTime = new float[1];
                                arrowObj.m_ShowTimeLast = new float[1];

                                arrowObj.m_ShowTime[0] = 0;
                                arrowObj.m_ShowTimeLast[0] = 8.0f;
                            }
                        }
                        #endregion

                        if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene)
                        {
                            IdCallBack();
                        }
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Shows the zoom value with an "x" suffix while m_inAimControl is set. The first value becomes
    /// the baseline; a later value differing by at least 1.5 starts MoveCall, so a baseline of 2
    /// followed by 3.5 triggers it. float.Parse throws FormatException when txt is not a number.
    /// </summary>
    public void setInfo(string txt)
    {
        if (m_inAimControl)
        {
            if (m_cloneObj != null)
            {
                if (m_aimLabel == null)
                {
                    m_aimLabel = m_cloneObj.GetComponentInChildren<UILabel>();
                }

                if (m_aimLabel != null)
                {
                    m_aimLabel.text = txt + "x";

                    // The -1 sentinel stands for no baseline yet. The baseline is never updated
                    // after that, so every later value is compared with the first one.
                    if(m_oldaimValue == -1)
                    {
                        m_oldaimValue = float.Parse(txt);
                    }
                    else if(UnityEngine.Mathf.Abs(m_oldaimValue - float.Parse(txt)) >= 1.5f)
                    {
                        StartCoroutine(MoveCall());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Closes the layer one second after a large zoom change. m_isrun1 lets only the first such
    /// coroutine act, however many were started.
    /// </summary>
    private IEnumerator MoveCall()
    {
        yield return new WaitForSeconds(1);

        if (!m_isrun1)
        {
            m_isrun1 = true;
            m_layer.exit();
        }
    }

    /// <summary>
    /// Runs 0.4 seconds after guide 7's last sub-step is recorded. It restores the sphere alpha to
    /// 0.51, which guide 7 had set to 0, and completes the guide once.
    /// </summary>
    private IEnumerator UpdateGunIdCall()
    {
        yield return new WaitForSeconds(0.4f);
        if (!m_isrun)
        {
            m_isrun = true;
            m_layer.m_sphere.GetComponent<UISprite>().alpha = 0.49f + 0.02f;
            IdCallBack();
        }
    }

    /// <summary>
    /// End handler of the gun panel. The layer is closed first so its overlay does not stay up over
    /// the next sub-step.
    /// </summary>
    public void GetGunCallBack()
    {
        m_layer.exit();
        smallIdCallBack();
    }

    /// <summary>
    /// Lets the switch input control finish its own UI action before the sub-step advances.
    /// </summary>
    public void ShowMoneyTech()
    {
        m_inputControl.UICallBack();
        smallIdCallBack();
    }

    /// <summary>
    /// Called by name on press of the shoot button highlighted by ShowShoot. Clearing m_showClose
    /// makes ShowShoot's next falling edge close the layer and stop.
    /// </summary>
    public void GunShootCallBack()
    {
        m_showClose = false;
    }

    /// <summary>
    /// Default end handler for single steps. It records the current sub-step, moves to the next one
    /// and clears the show, aim-label, shoot and boss-lock flags, so the next Update can show the
    /// following step, including the next boss sub-step.
    /// </summary>
    public void smallIdCallBack()
    {
        addSmallId();
        m_hasShow = false;

        m_inAimControl = false;

        m_shoot = false;

        t_islockBoss = false;
    }

    /// <summary>
    /// End handler for a whole guide. It clears m_inSect so guide() can run again, records m_id,
    /// reloads m_id and m_sid from JFPlayerData and clears the show flags.
    /// </summary>
    public void IdCallBack()
    {
        if (m_inSect)
        {
            m_inSect = false;
        }
        addId();
        m_hasShow = false;

        m_inAimControl = false;

        m_shoot = false;
    }

    /// <summary>
    /// The flag for the current m_sid is saved before the increment; for example, m_sid 3 records
    /// flag 3, and the next frame looks at sub-step 4.
    /// </summary>
    void addSmallId()
    {
        JFPlayerData.Instance.setSmallGuideByIndex(m_sid);
        m_sid++;
    }

    /// <summary>
    /// The next guide is whatever JFPlayerData reports after m_id is recorded, so the order of
    /// guides is decided there, not here.
    /// </summary>
    void addId()
    {
        JFPlayerData.Instance.setGuideByIndex(m_id);

        m_inGuide = false;
        m_id = JFPlayerData.Instance.getGuideId();
        m_sid = JFPlayerData.Instance.getSmallGuideId();
    }

    /// <summary>
    /// Used only from Start to move the stored position to a map-specific entry before the first
    /// Update.
    /// </summary>
    void subId(int id)
    {
        JFPlayerData.Instance.castGuidByIndex(id);
        m_id = JFPlayerData.Instance.getGuideId();
        m_sid = JFPlayerData.Instance.getSmallGuideId();
    }

    /// <summary>
    /// Advances guide 4 sub-step 2 when the aim slider passes 0.7. It destroys the given SliderBtn
    /// component and hides the hand. Values of 0.7 or below, or any other sub-step, leave
    /// everything unchanged.
    /// </summary>
    public void setGunAimSlider(float slider, Vector3 sliderVec, SliderBtn btn)
    {
        if (slider > 0.7f && m_sid == 2)
        {
            Destroy(btn);

            m_layer.m_shou.SetActive(false);

            smallIdCallBack();
        }
    }
}
