/*
 * Drives a gun-selection screen. Three arrays of gun objects, picked by m_gunType, form a
 * carousel: the gun at index m_midNum sits on the center anchor and the previous center gun is
 * sent to a side anchor. Arrow clicks, category switches and choseGun update m_gunType and
 * m_midNum, move the MoveGun components, and then refresh the info panel through m_changInfo and
 * the requirement badge through updateGunSet. changeToUpdate sets m_isInUpdate, so Update then
 * polls the centered child and keeps m_updateSelectId in step with it. Purchase, equip and upgrade
 * actions pass both indices to JFPlayerData shifted up by one, then map its integer results to
 * messages, effects and the upgrade animation.
 */
using UnityEngine;
using System.Collections;

public class ShowGunControl : MonoBehaviour
{
    /// <summary>
    /// Gun objects for each category. Every element needs a MoveGun component, and the array order
    /// sets both the carousel order and the meaning of m_midNum.
    /// </summary>
    public GameObject[] m_gunSnip;          // 狙击枪
    public GameObject[] m_gunChonfeng;      // 冲锋枪
    public GameObject[] m_gunZhongji;       // 重机枪
    /// <summary>
    /// Index into whichever array m_gunType selects. doLeft and doRight wrap it back into
    /// 0..length-1, and init resets it to 0.
    /// </summary>
    public int m_midNum;                    // 当前中心的枪
    /// <summary>
    /// Also selects the atlas in m_GunAtlas, and is sent to JFPlayerData as m_gunType + 1.
    /// </summary>
    public int m_gunType;                   // 0:狙击枪，1:冲锋枪,2:重机枪
    /// <summary>
    /// Targets that the MoveGun calls move guns to. The outgoing gun goes left or right depending
    /// on direction, the selected gun goes to m_center, and m_center also becomes the parent of
    /// every upgrade effect.
    /// </summary>
    public GameObject m_left;               // 左边的位置对象
    public GameObject m_center;             // 中心的位置对象
    public GameObject m_right;              // 右边的位置对象
    public ChangeGunInfo m_changInfo;       // 显示信息
    public UpdateControl m_updateControl;	// 升级界面的控制类
    /// <summary>
    /// Holds the MoveGun now at the center, so the next selection can send it away and the upgrade
    /// effects can spin it through its RotateGun. It is null until init or choseGun sets it.
    /// </summary>
    private MoveGun m_movCenter = null;     // 当前中心的枪
    public UICenterOnChild m_center_onChild; // 升级界面的里面的组件UICenterOnChild，用来改变中心对象
    /// <summary>
    /// Used as the EnumUpdateAttribute by every upgrade call. Update rewrites it from the centered
    /// child's name, and doLeft, doRight and the category switches reset it to 0.
    /// </summary>
    private int m_updateSelectId = 0;       // 升级界面当前选中的ID
    private string centerName;
    /// <summary>
    /// Gates the per-frame polling in Update. Only changeToUpdate sets it to true.
    /// </summary>
    private bool m_isInUpdate = false;      // 当前是否再升级界面
    /// <summary>
    /// Template cloned for each upgrade effect. Only the clones are reparented and moved; the
    /// template stays where it is.
    /// </summary>
    public GameObject m_effect;             // 升级成功动画
    public TuiJianGuan m_tuijian;           // 推荐馆
    public EnterAttrUpdateManage m_UpdateManage; // 弹出的对话框


    /// <summary>
    /// Indexed by t_index - 1 in updateGunSet, so the highest t_index used (5) needs at least five
    /// entries.
    /// </summary>
    public Texture[] m_GunUnit;         // 枪材料的单位
    public UIAtlas[] m_GunAtlas;        // 枪的三个图集

    /// <summary>
    /// Entry 0 is shown for sniper gun 6 and entry 1 for heavy gun 4.
    /// </summary>
    public Texture[] m_GunMax;
    public UITexture m_GunUnitSet;      // 枪材料的单位值
    public GameObject m_GunUnitSet2;    // 三个值的值
    public UISprite m_GunAtlasSet;      // 枪的图集
    public UILabel m_GunLabelSet;       // 1个等级限制的值
    public GameObject m_GunSetObj;      // 单个国家标识
    public UITexture m_GunMaxSet;		// 最强国家标识
    public GameObject m_GunMaxClipSet;  // 最ok弹夹显示文本
    /// <summary>
    /// Formats for the gain text that setGunUpdateStr builds. F1 keeps one decimal, so 2.5 prints
    /// "+2.5"; "#0" prints a whole number, so 3 prints "+3".
    /// </summary>
    private string m_formt_damage_add = "+{0:F1}";
    private string m_formt_acc_add = "+{0:F1}%";		// 精准度
    private string m_formt_zoom_add = "+{0:F1}";		// 变焦
    private string m_formt_clip_add = "+{0:#0}";		// 弹夹
    private string m_formt_ther_add = "+{0:#0}";		// 散射

    /// <summary>
    /// Centering targets for the upgrade list, indexed by attribute. onCenter centers on the entry
    /// for the lowest-level attribute.
    /// </summary>
    public Transform[] m_TargetCenter;
    public UpdateAnimation m_GunUpdateAniamtion;   //升级的动画~！

    /// <summary>
    /// Up to two gain texts, filled by setGunUpdateStr and passed to setStatus. Both are cleared at
    /// the start of every build, so text from an earlier upgrade never carries over.
    /// </summary>
    private string m_str1 = string.Empty;
    private string m_str2 = string.Empty;

    void Start()
    {
        // Cleared before init, so init does not send a previous center gun away when the screen
        // opens.
        m_movCenter = null;
        init();
        m_updateSelectId = 0;
        m_changInfo.setTex(m_gunType);
        m_changInfo.gameObject.SetActive(true);
        m_updateControl.gameObject.SetActive(false);
        m_isInUpdate = false;
        m_changInfo.buyOrUpdate(m_gunType, m_midNum);
        updateGunSet();
    }
    
    /// <summary>
    /// Does work only while the upgrade panel is open. It reads the child that UICenterOnChild has
    /// centered, and compares its id with the last one. Because of that comparison, the click sound
    /// (played only when the audioMusic preference is 0) and the changeAttr refresh happen once per
    /// change, not once every frame.
    /// </summary>
    void Update()
    {
        if (m_isInUpdate)
        {
            GameObject go = m_center_onChild.centeredObject;
            if (go != null)
            {
                centerName = m_center_onChild.centeredObject.name;
                // The centered object's name must contain an underscore followed by an integer; a
                // name like "attr_3" gives id 3. A name without "_" makes the index throw, and a
                // non-numeric part makes int.Parse throw.
                int id = int.Parse(centerName.Split('_')[1]);

                if (id != m_updateSelectId)
                {
                    // 播放声音
                    if (PlayerPrefs.GetInt("audioMusic") == 0)
                    {
                        m_center_onChild.GetComponentInChildren<UIPlaySound>().Play();
                    }
                    m_updateSelectId = id;
                    m_updateControl.changeAttr(m_gunType, m_midNum, m_updateSelectId);
                }
            }
        }
    }

    ///  初始化操作
    void init()
    {
        // Always restarts the current category at its first gun. Any gun already at the center
        // goes to the left anchor first; then gun 0 becomes m_movCenter, moves to the center, and
        // the info panel refreshes. For an m_gunType outside 0..2 the list stays null, and nothing
        // changes except m_midNum.
        m_midNum = 0;
        GameObject[] t_gunList = null;
        switch (m_gunType)
        {
            case 0: t_gunList = m_gunSnip; break;
            case 1: t_gunList = m_gunChonfeng; break;
            case 2: t_gunList = m_gunZhongji; break;
        }

        if (t_gunList != null)
        {
            if (m_movCenter != null)
            {
                // 将原来中心的枪运动到左边
                m_movCenter.doLeft(1, m_left.transform, false);
            }

            MoveGun mg = t_gunList[m_midNum].GetComponent<MoveGun>();
            m_movCenter = mg;
            // 将第一把枪移动到中心位置
            mg.doLeft(0, m_center.transform, true);
            // 初始化信息
            m_changInfo.changInfo(m_gunType, m_midNum);
        }
    }

    /// <summary>
    /// 点击向左移动
    /// </summary>
    /// 
    public void doLeft()
    {
        // Steps the carousel back by one and wraps from the first gun to the last: with 5 guns and
        // m_midNum 0, the outgoing gun goes to the right anchor and index 4 comes in. A list of
        // zero or one gun returns untouched, so a single gun never slides off.
        GameObject[] t_gunList = null;
        switch (m_gunType)
        {
            case 0:
                t_gunList = m_gunSnip;
                break;
            case 1:
                t_gunList = m_gunChonfeng;
                break;
            case 2:
                t_gunList = m_gunZhongji;
                break;
        }
        
        if (t_gunList != null)
        {
            int t_len = t_gunList.Length;

            if (t_len <= 0)
            {
                return;
            }

            if (t_len == 1)
            {
                return;
            }
            
            MoveGun mg = t_gunList[m_midNum].GetComponent<MoveGun>();
            // 将原来的枪运动到右边
            mg.doRight(4, m_right.transform, false);
        
            // Reset before the index moves, so the next upgrade view for the new gun starts on
            // attribute 0.
            m_updateSelectId = 0;
            m_midNum--;
			m_isInUpdate = false;
            if (m_midNum < 0)
            {
                m_midNum = t_len - 1;
            }
            // mg held the outgoing gun and is now reused for the incoming one.
            mg = t_gunList[m_midNum].GetComponent<MoveGun>();
            m_movCenter = mg;
            // 将新的枪移动到中心位置
            mg.doRight(3, m_center.transform, true);
        
            m_changInfo.changInfo(m_gunType, m_midNum);
            m_changInfo.buyOrUpdate(m_gunType, m_midNum);
            // changeToBuy also hides the upgrade panel and reruns updateGunSet; the move itself
            // does neither.
            changeToBuy();
        }
    }

    /// <summary>
    /// 点击向右移动
    /// </summary>
    /// 
    public void doRight()
    {
        // Mirrors doLeft. The current gun goes to the left anchor and the index moves forward,
        // wrapping from last to 0: with 5 guns, 4 becomes 0.
        GameObject[] t_gunList = null;
        switch (m_gunType)
        {
            case 0:
                t_gunList = m_gunSnip;
                break;
            case 1:
                t_gunList = m_gunChonfeng;
                break;
            case 2:
                t_gunList = m_gunZhongji;
                break;
        }

        if (t_gunList != null)
        {
            int t_len = t_gunList.Length;

            if (t_len <= 0)
            {
                return;
            }

            if (t_len == 1)
            {
                return;
            }

            MoveGun mg = t_gunList[m_midNum].GetComponent<MoveGun>();
            // 将原来的枪运动到左边
            mg.doLeft(1, m_left.transform, false);
            m_updateSelectId = 0;
            m_midNum++;
			m_isInUpdate = false;
            if (m_midNum >= t_gunList.Length)
            {
                m_midNum = 0;
            }
            mg = t_gunList[m_midNum].GetComponent<MoveGun>();
            m_movCenter = mg;
            // 将新的枪移动到中心位置
            mg.doLeft(0, m_center.transform, true);
            m_changInfo.changInfo(m_gunType, m_midNum);
            m_changInfo.buyOrUpdate(m_gunType, m_midNum);
            changeToBuy();
        }
        
    }

    IEnumerator onCenter()
    {
        // Started by changeToUpdate right after the upgrade panel is activated. The short wait
        // lets at least one frame pass before centering. Nothing happens while the m_UpdateManage
        // dialog is active.
        yield return new WaitForSeconds(0.001f);
        if (m_UpdateManage.gameObject.activeSelf == false)
        {
            // Only the first sniper gun centers on its lowest-level attribute among indices 0 to
            // 4. The strict "<" keeps the earlier index on ties, so levels {2,1,1,3,4} pick index
            // 1. Since m_isInUpdate is already true by now, Update picks up the centered child as
            // the new m_updateSelectId.
            if (m_gunType == 0 && m_midNum == 0)
            {
                PlayerGunStruct _tPlayerGun = JFPlayerData.Instance.getPlayerGunStruct(m_gunType, m_midNum);
                int _min = int.MaxValue;
                int _updateSelectId = 0;
                for (int i = 0; i < 5; i++)
                {
                    int _level = _tPlayerGun.getAttrButeLevel((EnumUpdateAttribute)i);
                    if (_level < _min)
                    {
                        _min = _level;
                        _updateSelectId = i;
                    }
                }
                m_center_onChild.CenterOn(m_TargetCenter[_updateSelectId]);
            }
            else
            {
                // Every other gun centers the star manager's list on its first entry.
                m_updateControl.m_starMan.gameObject.GetComponentInChildren<UICenterOnChild>().CenterOn(m_updateControl.m_starMan.m_first.transform);
            }
        }
    }

    /// <summary>
    /// 点击切换到狙击枪
    /// </summary>
    /// 
    public void changeToSnip()
    {
        // Returns early when sniper is already shown, so a repeated click does not reset the
        // carousel. Upgrade state is cleared before init restarts at gun 0, and buyOrUpdate and
        // updateGunSet then read the new m_midNum.
        if (m_gunType == 0)
            return;
        m_gunType = 0;
        m_changInfo.setTex(m_gunType);
        m_isInUpdate = false;
        m_updateSelectId = 0;
        init();
        m_changInfo.buyOrUpdate(m_gunType, m_midNum);
        updateGunSet();
    }

    /// <summary>
    /// 点击切换到冲锋枪
    /// </summary>
    /// 
    public void changeToChongfeng()
    {
        // Same sequence as changeToSnip, for category 1.
        if (m_gunType == 1)
            return;
        m_gunType = 1;
        m_changInfo.setTex(m_gunType);
        m_isInUpdate = false;
        m_updateSelectId = 0;
        init();
        m_changInfo.buyOrUpdate(m_gunType, m_midNum);
        updateGunSet();
    }

    /// <summary>
    /// 点击切换到重机枪
    /// </summary>
    public void changeToZhongji()
    {
        // Same sequence as changeToSnip, for category 2.
        if (m_gunType == 2)
            return;

        m_gunType = 2;
        m_changInfo.setTex(m_gunType);
        m_isInUpdate = false;
        m_updateSelectId = 0;
        init();
        m_changInfo.buyOrUpdate(m_gunType, m_midNum);
        updateGunSet();
    }

    /// <summary>
    /// 切换到升级画面
    /// </summary>
    /// 
    public void changeToUpdate()
    {
        // Swaps the info panel for the upgrade panel, starts the deferred centering, and refreshes
        // stars and attributes with the current m_updateSelectId. m_isInUpdate is set last, after
        // every refresh has run.
        m_changInfo.gameObject.SetActive(false);
        m_updateControl.gameObject.SetActive(true);
        StartCoroutine(onCenter());
        m_updateControl.changeStar(m_gunType, m_midNum);
        m_updateControl.changeAttr(m_gunType, m_midNum, m_updateSelectId);
        m_updateControl.changeAllAttr(m_gunType, m_midNum);
        m_isInUpdate = true;
    }

    /// <summary>
    /// 切换到购买界面
    /// </summary>
    /// 
    public void changeToBuy()
    {
        // Shows the info panel again and stops Update's polling. doLeft and doRight depend on this
        // call to redraw the requirement badge.
        m_changInfo.gameObject.SetActive(true);
        m_updateControl.gameObject.SetActive(false);
        m_isInUpdate = false;
        updateGunSet();
    }

    /// <summary>
    /// 使用科研颗粒进行购买
    /// </summary>
    /// 
    public void buyGunUseMoney()
    {
        // JFPlayerData takes 1-based ids, so sniper gun 0 is sent as (1, 1). A positive result
        // refreshes the buttons and shows the acquired gun as the same 1-based pair. -1 and -3
        // show the data-error alert, -2 shows the already-owned alert, and any other result (0 or
        // below -3) opens the not-enough-money prompt.
        int t_ret = JFPlayerData.Instance.buyGunByMoney((enGunInfoType)(m_gunType + 1), m_midNum + 1);
        
        if (t_ret > 0)
        {
            m_changInfo.buyOrUpdate(m_gunType, m_midNum);

            if ( UISwitchInputControl.getInstance != null )
            {
                int [] gunInfo = new int[2];
                gunInfo[0] = (m_gunType + 1);
                gunInfo[1] = (m_midNum + 1);

                UISwitchInputControl.getInstance.showGetGoods(null, gunInfo , 2);
            }
        }
        else if (t_ret == -1)
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_errData, 0);
        }
        else if (t_ret == -2)
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_hasBuyGun, 0);
        }
        else if (t_ret == -3)
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_errData, 0);
        }
        else
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.TakeItem, StringManage.str_alert_moneyNotEnoughToBuy2, (int)UISwitchInputControl.TakeItem.Money);
        }
    }

    /// <summary>
    /// 使用元宝进行购买
    /// </summary>
    /// 
    public void buyGunUseCoin()
    {
        // Maps results the same way as buyGunUseMoney, except that the fallback uses the coin
        // message and TakeItem.Coin; it also logs the result.
        int t_ret = JFPlayerData.Instance.buyGunByCoin((enGunInfoType)(m_gunType + 1), m_midNum + 1);
        Debug.Log("returnType:" + t_ret);
        if (t_ret > 0)
        {
            m_changInfo.buyOrUpdate(m_gunType, m_midNum);

            if ( UISwitchInputControl.getInstance != null )
            {
                int [] gunInfo = new int[2];
                gunInfo[0] = (m_gunType + 1);
                gunInfo[1] = (m_midNum + 1);
                UISwitchInputControl.getInstance.showGetGoods(null, gunInfo , 2);
            }
        }
        else if (t_ret == -1)
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_errData, 0);
        }
        else if (t_ret == -2)
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_hasBuyGun, 0);
        }
        else if (t_ret == -3)
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_errData, 0);
        }
        else
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.TakeItem, StringManage.str_alert_moneyNotEnoughToBuy, (int)UISwitchInputControl.TakeItem.Coin);
        }
    }

    public void showGunUpdateSucEffect()
    {
        // The clone starts at the template's pose. Setting transform.parent keeps that world pose,
        // so the localPosition on the next lines is what actually places the clone relative to the
        // center anchor.
        GameObject t_obj = Instantiate(m_effect, m_effect.transform.position, m_effect.transform.rotation) as GameObject;
        t_obj.transform.parent = m_center.transform;
        t_obj.transform.localPosition = new Vector3(0f, -0.15f, 2.0f);
        m_updateControl.playUpdateMusic();
        // Needs m_movCenter to be set and to carry a RotateGun. The closing onClick also closes
        // out the m_UpdateManage dialog for the callers that use this method.
        m_movCenter.gameObject.GetComponent<RotateGun>().round();
        m_UpdateManage.onClick();
    }

    /// <summary>
    /// Builds the gain text for the attribute just upgraded. It reads the new level of
    /// m_updateSelectId and uses level - 1 as the row of m_gunAttribute, so level 3 reads row 2.
    /// Level 0 gives -1 and returns, and so does any null lookup; callers treat an empty m_str1 as
    /// "no animation".
    /// </summary>
    public void setGunUpdateStr()
    {
        m_str1 = string.Empty;
        m_str2 = string.Empty;

        GunStruct t_gunStruct = TSingleton<GunDataManage>.Instance.getGun(m_gunType, m_midNum);
        if (t_gunStruct == null)
            return;

        PlayerGunStruct t_playerGun = JFPlayerData.Instance.getPlayerGunStruct(m_gunType, m_midNum);
        if (t_playerGun == null)
            return;

        int t_level = t_playerGun.getAttrButeLevel((EnumUpdateAttribute)m_updateSelectId);
        t_level--;
        if (t_level < 0)
            return;

        // 重机枪弹夹升级
        if (m_midNum >= 3 && m_gunType == 2 && t_level >= 4)
        {
            m_str1 = string.Format(m_formt_clip_add, 2);
            return;
        }

        GunAttributeManage t_gunAttribute = t_gunStruct.m_gunAttribute[m_updateSelectId, t_level];
        if (t_gunAttribute == null)
            return;

        // num counts the filled strings. Attributes are checked in the fixed order damage,
        // accuracy, zoom, clip, thermal, and only the first two positive ones are kept. Example:
        // damage 0, accuracy 1.5, zoom 0, clip 3 gives m_str1 "+1.5%" and m_str2 "+3".
        int num = 0;
        if (t_gunAttribute.getDamage() > 0)
        {
            m_str1 = string.Format(m_formt_damage_add, t_gunAttribute.getDamage());
            ++num;
        }
        if (t_gunAttribute.getAccuracy() > 0)
        {
            if (num == 0)
            {
                m_str1 = string.Format(m_formt_acc_add, t_gunAttribute.getAccuracy());
                ++num;
            }
            else
            {
                m_str2 = string.Format(m_formt_acc_add, t_gunAttribute.getAccuracy());
                ++num;
            }
        }
        if (t_gunAttribute.getZoom() > 0 && num < 2)
        {
            if (num == 0)
            {
                m_str1 = string.Format(m_formt_zoom_add, t_gunAttribute.getZoom());
                ++num;
            }
            else
            {
                m_str2 = string.Format(m_formt_zoom_add, t_gunAttribute.getZoom());
                ++num;
            }
        }
        if (t_gunAttribute.getClip() > 0 && num < 2)
        {
            if (num == 0)
            {
                // 重机枪
                if (m_midNum >= 3 && m_gunType == 2 && t_level >= 4)
                {
                    m_str1 = string.Format(m_formt_clip_add, 5);
                }
                else
                {
                    m_str1 = string.Format(m_formt_clip_add, t_gunAttribute.getClip());
                }
                ++num;
            }
            else
            {
                m_str2 = string.Format(m_formt_clip_add, t_gunAttribute.getClip());
                ++num;
            }
        }

        if (t_gunAttribute.getThermal() > 0 && num < 2)
        {
            if (num == 0)
            {
                m_str1 = string.Format(m_formt_ther_add, t_gunAttribute.getThermal());
                ++num;
            }
            else
            {
                m_str2 = string.Format(m_formt_ther_add, t_gunAttribute.getThermal());
                ++num;
            }

        }
    }

    /// <summary>
    /// 请求快速升级枪的所有属性
    /// </summary>
    public void updateAllGunAttr()
    {
        // Requests a fast upgrade of every attribute. Result 2 is handled like a single upgrade of
        // m_updateSelectId, with the effect and the gain animation. Result 1 refreshes stars and
        // attributes for every index below Attribute_Max, with the effect but no gain text. The
        // final onClick runs for every result except when the result-2 path returns because no
        // gain text was built.
        PlayerGunStruct t_playerGun = JFPlayerData.Instance.getPlayerGunStruct(m_gunType, m_midNum);
        int _ret = JFPlayerData.Instance.fastUpdateGunAllLevel((enGunInfoType)(m_gunType + 1), m_midNum + 1);

        if (_ret == 2)
        {
            m_updateControl.starLevelUp(m_gunType, m_midNum, m_updateSelectId);
            m_updateControl.changeAttr(m_gunType, m_midNum, m_updateSelectId);
            m_updateControl.playUpdateMusic();
            GameObject t_obj = Instantiate(m_effect, m_effect.transform.position, m_effect.transform.rotation) as GameObject;
            t_obj.transform.parent = m_center.transform;
            t_obj.transform.localPosition = new Vector3(0f, -0.15f, 2.0f);

            m_movCenter.gameObject.GetComponent<RotateGun>().round();

            // Built after the upgrade call, so getAttrButeLevel already returns the raised level.
            setGunUpdateStr();
            if (string.IsNullOrEmpty(m_str1))
                return;

            if (string.IsNullOrEmpty(m_str2))
            {
                // With a single gain, the second slot shows a fixed "+1.0%".
                m_GunUpdateAniamtion.setStatus(m_updateSelectId, m_str1, "+1.0%");
            }
            else
            {
                m_GunUpdateAniamtion.setStatus(m_updateSelectId, m_str1, m_str2);
            }
        }
        else if (_ret == 1)
        {
            for (int i = 0; i < (int)EnumUpdateAttribute.Attribute_Max; ++i)
            {
                m_updateControl.starAllLevelUp(m_gunType, m_midNum, i);
                m_updateControl.changeAttr(m_gunType, m_midNum, i);
            }
            m_updateControl.playUpdateMusic();
            GameObject t_obj = Instantiate(m_effect, m_effect.transform.position, m_effect.transform.rotation) as GameObject;
            t_obj.transform.parent = m_center.transform;
            t_obj.transform.localPosition = new Vector3(0f, -0.15f, 2.0f);

            m_movCenter.gameObject.GetComponent<RotateGun>().round();
        }
        else if (_ret == -1)
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_errData, 0);
        }
        else if (_ret == -2)
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_gunNotBuy, 0);
        }
        else if (_ret == -3)
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_maxAttrGun, 0);
        }
        else if (_ret == -4)
        {
            // -4 falls back to fastUpdateGunCDTime for the selected attribute. If that also
            // returns -4, the money prompt shows with item type 2; any other negative shows the
            // data-error alert, and a non-negative result shows nothing here.
            int i = JFPlayerData.Instance.fastUpdateGunCDTime((enGunInfoType)(m_gunType + 1), m_midNum + 1, (EnumUpdateAttribute)m_updateSelectId);
            if(i == -4)
            {
                UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.TakeItem, StringManage.str_alert_moneyNotEnoughToUpdate, 2);
            }
            else if(i < 0)
            {
                UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_errData, 0);
            }

        }
        else if (_ret == -5)
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_errData, 0);
        }
        else
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.TakeItem, StringManage.str_alert_moneyNotEnoughToGoldUpdate, (int)UISwitchInputControl.TakeItem.Coin);
        }

        m_UpdateManage.onClick();
    }


    // 升级枪视频广告
    /// <summary>
    /// 请求单个属性
    /// </summary>
    public void updateGunAttr()
    {
        #region 视频广告
        // Upgrades one attribute, m_updateSelectId, by the first route that applies: a rewarded
        // video when ads are on and Global.isVideoUp is set, then a paid timer skip when the
        // attribute has a running time, then a normal money upgrade. The video route returns at
        // once. Its callback clears isVideoUp and reacts only to results 2 and -3, and neither it
        // nor this route calls m_UpdateManage.onClick.
        if (Global.ShowAds && Global.isVideoUp)
        {
            AdsManager.ShowVideoAds(eAdPos.lvUpVideo, () =>
            {
                Global.isVideoUp = false;
                int _ret2 = JFPlayerData.Instance.updateGunByVideo((enGunInfoType)(m_gunType + 1), m_midNum + 1, (EnumUpdateAttribute)m_updateSelectId);
                if (_ret2 == 2)
                {
                    m_updateControl.starLevelUp(m_gunType, m_midNum, m_updateSelectId);
                    m_updateControl.changeAttr(m_gunType, m_midNum, m_updateSelectId);
                    m_updateControl.playUpdateMusic();
                    GameObject t_obj = Instantiate(m_effect, m_effect.transform.position, m_effect.transform.rotation) as GameObject;
                    t_obj.transform.parent = m_center.transform;
                    t_obj.transform.localPosition = new Vector3(0f, -0.15f, 2.0f);

                    m_movCenter.gameObject.GetComponent<RotateGun>().round();

                    setGunUpdateStr();
                    // This return only leaves the callback.
                    if (string.IsNullOrEmpty(m_str1))
                        return;

                    if (string.IsNullOrEmpty(m_str2))
                    {
                        m_GunUpdateAniamtion.setStatus(m_updateSelectId, m_str1, "+1.0%");
                    }
                    else
                    {
                        m_GunUpdateAniamtion.setStatus(m_updateSelectId, m_str1, m_str2);
                    }
                }
                else if (_ret2 == -3)
                {
                    UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_maxAttrGun, 0);
                }
            });
            return;
        }
        #endregion

        PlayerGunStruct t_playerGun = JFPlayerData.Instance.getPlayerGunStruct(m_gunType, m_midNum);
        // A non-zero time sends the click to fastUpdateGunCDTime instead of starting a new
        // upgrade. A positive result counts as success and goes through showGunUpdateSucEffect,
        // which also calls onClick. A result of 0 shows nothing. This branch always returns before
        // the analytics event.
        if (t_playerGun.getAttrButeTime((EnumUpdateAttribute)m_updateSelectId) != 0)
        {
            int ret = JFPlayerData.Instance.fastUpdateGunCDTime((enGunInfoType)(m_gunType + 1), m_midNum + 1, (EnumUpdateAttribute)m_updateSelectId);
            if (ret == -4)
            {
                UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.TakeItem, StringManage.str_alert_moneyNotEnoughToGoldUpdate, (int)UISwitchInputControl.TakeItem.Coin);
            }
            else if (ret < 0)
            {
                UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_errData, 0);
            }
            else if (ret > 0)
            {
                m_updateControl.starLevelUp(m_gunType, m_midNum, m_updateSelectId);
                m_updateControl.changeAttr(m_gunType, m_midNum, m_updateSelectId);
                showGunUpdateSucEffect();

                setGunUpdateStr();
                if (string.IsNullOrEmpty(m_str1))
                    return;

                if (string.IsNullOrEmpty(m_str2))
                {
                    m_GunUpdateAniamtion.setStatus(m_updateSelectId, m_str1, "+1.0%");
                }
                else
                {
                    m_GunUpdateAniamtion.setStatus(m_updateSelectId, m_str1, m_str2);
                }
            }
            return;
        }

        // Cleared before the money call and set again only in the fallback branch, so the flag
        // describes just this attempt.
        JFPlayerData.Instance.HasNotEnoughSliver = false;
        int _ret = JFPlayerData.Instance.updateGunByMoney((enGunInfoType)(m_gunType + 1), m_midNum + 1, (EnumUpdateAttribute)m_updateSelectId);
        if (_ret == 2)
        {
            m_updateControl.starLevelUp(m_gunType, m_midNum, m_updateSelectId);
            m_updateControl.changeAttr(m_gunType, m_midNum, m_updateSelectId);
            m_updateControl.playUpdateMusic();
            GameObject t_obj = Instantiate(m_effect, m_effect.transform.position, m_effect.transform.rotation) as GameObject;
            t_obj.transform.parent = m_center.transform;
            t_obj.transform.localPosition = new Vector3(0f, -0.15f, 2.0f);

            m_movCenter.gameObject.GetComponent<RotateGun>().round();

            setGunUpdateStr();
            if (string.IsNullOrEmpty(m_str1))
                return;

            if (string.IsNullOrEmpty(m_str2))
            {
                m_GunUpdateAniamtion.setStatus(m_updateSelectId, m_str1, "+1.0%");
            }
            else
            {
                m_GunUpdateAniamtion.setStatus(m_updateSelectId, m_str1, m_str2);
            }
        }
        else if (_ret == 1)
        {
            // Result 1 refreshes stars and attributes with no effect, sound or gain text.
            m_updateControl.starLevelUp(m_gunType, m_midNum, m_updateSelectId);
            m_updateControl.changeAttr(m_gunType, m_midNum, m_updateSelectId);
        }
        else if (_ret == -1)
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_errData, 0);
        }
        else if (_ret == -2)
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_gunNotBuy, 0);
        }
        else if (_ret == -3)
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_maxAttrGun, 0);
        }
        else if (_ret == -4)
        {
            int ret = JFPlayerData.Instance.fastUpdateGunCDTime((enGunInfoType)(m_gunType + 1), m_midNum + 1, (EnumUpdateAttribute)m_updateSelectId);
            if (ret == -4)
            {
                UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.TakeItem, StringManage.str_alert_moneyNotEnoughToUpdate, 2);
            }
            else if (ret < 0)
            {
                UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_errData, 0);
            }
        }
        else if (_ret == -5)
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.Alert, StringManage.str_alert_errData, 0);
        }
        else
        {
            UISwitchInputControl.getInstance.ShowMessage((int)UISwitchInputControl.UIMessageType.TakeItem, StringManage.str_alert_moneyNotEnoughToUpdate, (int)UISwitchInputControl.TakeItem.Money);
            JFPlayerData.Instance.HasNotEnoughSliver = true;
        }

        m_UpdateManage.onClick();
        // The analytics event is sent only for the two success codes, after the dialog's onClick.
        // The result-2 path skips both when no gain text was built.
        if ((_ret == 1) || (_ret == 2))
        {
            UmengManager.Event("erzhan_11");
        }
    }

    /// <summary>
    /// 将当前换上主武器
    /// </summary>
    public void equip_MainItem()
    {
        // Equips the center gun in the main slot using 1-based ids. Success refreshes the buttons;
        // failure only writes a log line.
        if (JFPlayerData.Instance.equipGun((enGunInfoType)(m_gunType + 1), m_midNum + 1, (int)GunEquipPos.GUN_MAIN))
        {
            m_changInfo.buyOrUpdate(m_gunType, m_midNum);
        }
        else
        {
            Debug.Log("equip_MainItem Error!");
        }
    }

    public void equip_BackupItem()
    {
        // Same as equip_MainItem, for the GUN_ASSIST slot.
        if (JFPlayerData.Instance.equipGun((enGunInfoType)(m_gunType + 1), m_midNum + 1, (int)GunEquipPos.GUN_ASSIST))
        {
            m_changInfo.buyOrUpdate(m_gunType, m_midNum);
        }
        else
        {
            Debug.Log("equip_BackupItem Error!");
        }
    }

    /// <summary>
    /// 直接选择枪，用于推荐馆直接跳转
    /// </summary>
    /// <param name="gunType"></param>
    /// <param name="gunId"></param>
    public void choseGun(int gunType, int gunId)
    {
        // Jumps straight to a given category and gun, using the doLeftDirect variants instead of
        // doLeft. Unlike init it keeps gunId rather than restarting at 0, and it leaves
        // m_updateSelectId and m_isInUpdate untouched. gunId must be a valid index into the chosen
        // list, or the array access throws.
        GameObject[] t_gunList = null;
        switch (gunType)
        {
            case 0:
                t_gunList = m_gunSnip;
                break;
            case 1:
                t_gunList = m_gunChonfeng;
                break;
            case 2:
                t_gunList = m_gunZhongji;
                break;
        }
        if (t_gunList != null)
        {
            if (m_movCenter != null)
            {
                // 将原来中心的枪运动到左边
                m_movCenter.doLeftDirect(1, m_left.transform, false);
            }
            
            // m_tuijian is optional; when it is set, it is told which gun object is now centered.
            if (m_tuijian != null)
                m_tuijian.m_centerGun = t_gunList[gunId];
            
            MoveGun mg = t_gunList[gunId].GetComponent<MoveGun>();
            m_midNum = gunId;
            m_movCenter = mg;
            // 将选中的枪移动到中心位置
            m_gunType = gunType;
            mg.doLeftDirect(0, m_center.transform, true);
            m_changInfo.setTex(gunType);
			m_changInfo.changInfo(m_gunType, m_midNum);
			m_changInfo.buyOrUpdate(gunType, gunId);
            updateGunSet();
        }
    }

    /// <summary>
    /// 更新枪的属性规则
    /// </summary>
    /// 
    private void updateGunSet()
    {
        // Redraws the requirement badge for the center gun. It picks the atlas by category, hides
        // the max-clip object, and then shows one layout: a level-range label for heavy guns, a
        // unit texture from m_GunUnit for sniper and submachine guns, or a m_GunMax badge for
        // heavy gun 4 and sniper gun 6.
        m_GunAtlasSet.atlas = m_GunAtlas[m_gunType];
        m_GunMaxClipSet.SetActive(false);

        if (m_gunType == 2)
        {
            string t_level = string.Empty;
            // Heavy guns 0 to 4 map to fixed range strings, such as "7-13" for index 1; any other
            // index leaves the label empty. Indices 3 and 4 also show the max-clip object.
            switch (m_midNum)
            {
                case 0:
                    t_level = "1-6";
                    break;
                case 1:
                    t_level = "7-13";
                    break;
                case 2:
                    t_level = "14-18";
                    break;
                case 3:
                    t_level = "19-24";
				    // 暴风雨重机枪提升5弹夹子
                    m_GunMaxClipSet.SetActive(true);
                    break;
				case 4:
                    t_level = "1-24";
                    m_GunMaxClipSet.SetActive(true);
					break;
            }

            m_GunLabelSet.text = t_level;
            // Heavy gun 4 hides the range and unit objects and shows m_GunMax[1]. The others show
            // the range label, with the unit texture hidden.
            if (m_midNum == 4)
            {
                m_GunLabelSet.gameObject.SetActive(false);
                m_GunUnitSet.gameObject.SetActive(false);
                m_GunUnitSet2.SetActive(false);
                m_GunSetObj.SetActive(true);
                m_GunMaxSet.gameObject.SetActive(true);
                m_GunMaxSet.mainTexture = m_GunMax[1];
            }
            else
            {
                m_GunMaxSet.gameObject.SetActive(false);
                m_GunUnitSet.gameObject.SetActive(false);
                m_GunSetObj.SetActive(true);
                m_GunLabelSet.gameObject.SetActive(true);
                m_GunUnitSet2.SetActive(true);
            }
        }
        else
        {
            // t_index counts from 1, so it is read as t_index - 1: sniper gun 3 maps to 2 and
            // shows m_GunUnit[1].
            int t_index = 0;
            if (m_gunType == 0)
            {
                switch (m_midNum)
                {
                    case 0:
                        t_index = 1;
                        break;
                    case 1:
                        t_index = 1;
                        break;
                    case 2:
                        t_index = 2;
                        break;
                    case 3:
                        t_index = 2;
                        break;
                    case 4:
                        t_index = 3;
                        break;
                    case 5:
                        t_index = 4;
                        break;
                    case 6:
                        t_index = 5;
                        break;
                }

                // Sniper guns 0 and 2 only switch off m_GunSetObj and leave the other badge
                // objects as the previous gun set them.
                if (m_midNum == 0 || m_midNum == 2)
                {
                    m_GunSetObj.SetActive(false);
                }
                else if (m_midNum == 6)
                {
                    m_GunLabelSet.gameObject.SetActive(false);
                    m_GunUnitSet.gameObject.SetActive(false);
                    m_GunUnitSet2.SetActive(false);
                    m_GunSetObj.SetActive(true);
                    m_GunMaxSet.gameObject.SetActive(true);
                    m_GunMaxSet.mainTexture = m_GunMax[0];
                }
                else
                {
                    m_GunMaxSet.gameObject.SetActive(false);
                    m_GunLabelSet.gameObject.SetActive(false);
                    m_GunSetObj.SetActive(true);
                    m_GunUnitSet2.SetActive(true);
                    m_GunUnitSet.gameObject.SetActive(true);
                    m_GunUnitSet.mainTexture = m_GunUnit[t_index - 1];
                }
            }
            else if (m_gunType == 1)
            {
                // Submachine gun 0 hides m_GunSetObj; the rest show a unit texture. For example,
                // index 4 gives t_index 3 and shows m_GunUnit[2].
                switch (m_midNum)
                {
                    case 0:
                        t_index = 1;
                        break;
                    case 1:
                        t_index = 1;
                        break;
                    case 2:
                        t_index = 2;
                        break;
                    case 3:
                        t_index = 3;
                        break;
                    case 4:
                        t_index = 3;
                        break;
                    case 5:
                        t_index = 4;
                        break;
                }
                if (m_midNum == 0)
                {
                    m_GunSetObj.SetActive(false);
                }
                else
                {
                    m_GunMaxSet.gameObject.SetActive(false);
                    m_GunLabelSet.gameObject.SetActive(false);
                    m_GunSetObj.SetActive(true);
                    m_GunUnitSet2.SetActive(true);
                    m_GunUnitSet.gameObject.SetActive(true);
                    m_GunUnitSet.mainTexture = m_GunUnit[t_index - 1];
                }
            }
        }
    }
}
