/*
 * Runs the main menu scene outside battle. It chooses which screen is visible: the map and start
 * panel, gun view, gun upgrade, shop, achievements, kill-task, award and ranking screens. It keeps
 * the top bar's level, currency and energy slots in step with JFPlayerData, and it opens popups
 * for level-ups, gift packs, purchases and messages. Most popups share one pattern: a prefab field
 * is instantiated once into its matching m_UI_ field, parented under m_UIRoot, and from then on
 * only toggled with GameFunc.ObjSetActive. _PanelNow records the current screen so UIS_BackItem
 * knows where to return. m_isShow gates popups: showAllAlert opens none while it is set, and a
 * popup's m_endCallBack (UICallBack) clears it. Start reads the last mode from PlayerPrefs, and
 * UIS_StartGameItem writes mode, level, unit and map time back before LoadingScene is loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;
// control主场景点击操作控制
public class UISwitchInputControl : MonoBehaviour {
    // ShowMessage button layout (1 OK, 2 buy) and the shop its buy button opens (1 gold, 2 silver).
    public enum UIMessageType { Alert = 1, TakeItem }
    public enum TakeItem { Coin = 1, Money }
    /// <summary>
    /// Assigned at the top of Start. Most show and hide calls in this class go through it, so it
    /// must be set before any panel method runs.
    /// </summary>
    private GameFunc _GameFuc;
	/// <summary>
	/// Parent for every popup instantiated at runtime; UIParentReset attaches each one here with
	/// unit scale and zero local position.
	/// </summary>
	public Transform m_UIRoot;

    [Header("VALSALOR UI")]
    public GameObject uiFreeGift;
    public GameObject Buyinfo;
    public GameObject ShareGift;
    public GameObject ShareWX;//分享二维码 
    public GameObject CertificationUI;
    public GameObject ChoujiangUI;
    public GameObject ChoujiangBtn;
    public UILabel nameLabel;
    public UILabel idLabel;
    public UITexture ShareTexture;
    
    [Header("——————————————————————————————————————————")]
    public GameObject GunShowObj;
	public GameObject m_StartPanelObj;
	public GameObject m_SwitchPanelObj;
    public GameObject m_KillTaskObj;
    public GameObject m_AchievementPanelObj;
    private GameObject m_UI_AchievementPanelObj;
    public GameObject m_ShopPanelObj;
    private GameObject m_UI_ShopPanelObj;
	public GameObject m_GunBasicObj;
	public GameObject m_GunUpdatePanelObj;
    public GameObject m_GunChangePanelObj;
    public GameObject m_GunChangeBtnsObj;
    public GameObject m_KillTaskPanelObj;
    public GameObject m_TopPanelObj;
    public GameObject m_BossShowObj;
    private GameObject m_UI_BossShowObj;
    public GameObject m_KillTaskAwardObj;
    private GameObject m_UI_KillTaskAwardObj;
    public GameObject m_EnergyTishiObj;
    private GameObject m_UI_EnergyTishiObj;
    public GameObject m_HaiqingTishiObj;
    private GameObject m_UI_HaiqingTishiObj;
    public GameObject m_shengjisucObj;
    public GameObject m_attrNotEnough;
    private GameObject m_UI_attrNotEnough;
    /// <summary>
    /// Given once to the AttrNotEnoughManage popup as its m_enter list, when UIS_ShowAttrMessage
    /// first wires that popup.
    /// </summary>
    public EnterAttrItemManage[] m_attrNotEnoughManage;
    public GameObject m_gunName;

    //试枪
    public GameObject m_dailyMapGunObj;

    //升级
    public GameObject m_LevelUpObj;
    private GameObject m_UI_LevelUpObj;

    //新任务
    public GameObject m_newTaskObj;
    private GameObject m_UI_newTaskObj;

    //解锁新任务
    public GameObject m_taskUnlockObj;
    private GameObject m_UI_taskUnlockObj;

    public GameObject m_achievementShanObj;

    public GameObject m_TuiJianObj;

    public GameObject m_GetGoodsObj;
    private GameObject m_UI_GetGoodsObj;

    //获取武器/金币/银币表现
    public GameObject m_GetGoodsGunObj;
    //已有某种枪的表现
    public GameObject m_HasGunObj;

    //Loading表现
    private GameObject m_UI_LoadingObj;
    public GameObject m_LoadingObj;

    //排行榜表现
    private GameObject m_UI_RankingObj;
    public GameObject m_RankingObj;

    //每日签到
    private GameObject m_UI_EveryDayObj;
    public GameObject m_EveryDayObj;

    //假装点击后屏蔽操作
    private GameObject m_UI_StopTouchObj;
    public GameObject m_StopTouchObj;

    //邀请好友
    public GameObject m_InvitelObj;
    private GameObject m_UI_InvitelObj;

    //公告
    public GameObject m_NoticeObj;
    private GameObject m_UI_NoticeObj;

    //关卡自定义显示
    public GameObject m_LevelInfoObj;
    private GameObject m_UI_LevelInfoObj;

    //Dialog
    public GameObject m_DialogObj;
    private GameObject m_UI_DialogObj;

    //PayPanel
    public GameObject m_PayObj;
    private GameObject m_UI_PayObj;

    //not Ready
    public GameObject m_GameListObj;
    private GameObject m_UI_GameListObj;

    public KillShowAward m_killShowAward;

    public AchievementNum m_achievementNum;

    public EnterAttrUpdateManage m_GunUpdateAttr;
    //任务开始点击按钮
    public GameObject m_mainJobStartObj;    //主线任务
    public GameObject m_killJobStartObj;    //狂暴任务
    public GameObject m_snipJobStartObj;
    public GameObject m_dailyJobStartObj;
    public GameObject m_moneyJobStartObj;
    public GameObject m_finishJobStartObj;
    public GameObject m_lockJobStartObj;

    /// <summary>
    /// Inspector value for the start button. Start rebinds it to m_StartBtnObj_1 or
    /// m_StartBtnObj_2, and every later show, hide or enable acts on the chosen one.
    /// </summary>
    public GameObject m_StartBtnObj;
    public GameObject m_StartBtnObj_1;
    public GameObject m_StartBtnObj_2;
    public GameObject m_StartBtnDaily;
    /// <summary>
    /// Two atlases for the second start button. Start uses index 0 when getLockInfo(8) is 0 and
    /// index 1 for any other value.
    /// </summary>
    public UIAtlas[] m_StartLibaoBtn;

    public GameObject m_ShowMessage;
    private GameObject m_UI_ShowMessage;

    public UITexture m_TopLevelTexture;
    public UILabel m_TopLevelLabel;
    public UILabel m_TopGoldLabel;
	public UILabel m_TopMoneyLabel;
	public GameObject m_BloodAnima;
	public UILabel m_BloodAnimaL;
	public UILabel m_BloodAnimaR;
	public Transform m_LevelTop;
	
	public GoodsList m_goodsList;
	public KillTaskManage m_killTaskManage;

    private string _startGameScene;
    /// <summary>
    /// One slot per energy point, filled in order: white up to EnergyNum, tinted up to
    /// EnergyMaxNum, and the second energy texture on every slot past that.
    /// </summary>
    public List<GameObject> m_TopBloods = new List<GameObject>();
    /// <summary>
    /// Region number treated as the last one. When MapRegion equals it, the task methods show that
    /// region as locked instead of offering a task there.
    /// </summary>
    private int _Max_Unit = 5;
    /// <summary>
    /// Lets TopPanelDataInit lay out the energy slots on its first call only; later energy changes
    /// are redrawn and animated by UserDataUpdate.
    /// </summary>
    private bool _TopPanelUpdateOnce = true;
    /// <summary>
    /// Energy count last drawn. UserDataUpdate compares it with EnergyNum every frame to find how
    /// many slots changed.
    /// </summary>
    private int m_oldEnergy;
    /// <summary>
    /// Time.time after which Update next refreshes the top panel. It starts at zero, so the first
    /// frame refreshes at once.
    /// </summary>
    private float _TopPanelUpdateTime;
   
	/// <summary>
	/// Resting positions of the two energy-change labels. The first animation captures them while
	/// the vector is still zero, and each later animation puts the labels back there.
	/// </summary>
	private Vector3 m_BLVec = Vector3.zero;		
	private Vector3 m_BRVec = Vector3.zero;	
	
    /// <summary>
    /// Popup gate. It is set while a blocking popup or the exit dialog is open and cleared by
    /// UICallBack. showAllAlert and the Escape handler open nothing while it is set.
    /// </summary>
    public bool m_isShow = false;
    /// <summary>
    /// Set when the notice popup opens; nothing in this class clears it.
    /// </summary>
    public bool m_isNoticeShow = false;
    private ExitGame _ExitGame;
    public ShowGunControl m_showGun;
	public UISceneMapSwitch m_MapSwitch;
    /// <summary>
    /// Map unit last seen from m_MapSwitch. A change to any value other than -1 makes
    /// UserDataUpdate redraw the task panel for the current mode.
    /// </summary>
    private int old_nunit = 0;
    /// <summary>
    /// Signed energy change from the latest redraw. DelAnima shows it with a plus sign when
    /// positive; for negative values the number's own minus sign appears.
    /// </summary>
    private int _SubAnimaNum = 0;
    /// <summary>
    /// Current screen code: 1 map/start, 2 achievements, 3 shop, 4 gun view, 5 gun upgrade, 6 kill
    /// task, 7 and 8 kill-task awards, 9 ranking. UIS_BackItem switches on it, and 0 means no
    /// screen has been chosen yet.
    /// </summary>
    private int _PanelNow = 0;
    /// <summary>
    /// Tells startGame that energy was already paid, either for a daily run or on the snip path
    /// after castSnipEnergy. UIS_StartGameItem passes it on and then resets it.
    /// </summary>
    private bool t_hasCastEnergy = false;
    public UILabel m_EggLabel;
	
    /// <summary>
    /// showAlert turns on 0.5 s after the scene starts, via ShowObject. alertIsShow keeps that
    /// coroutine from being started twice, and from then on showAllAlert is polled every frame.
    /// </summary>
    private bool showAlert = false;
    private bool alertIsShow = false;
	
    public GameObject m_exitObj;
    private GameObject m_UI_exitObj;

    /// <summary>
    /// Cached bgMusic preference: 1 mutes m_source_horns and any other value unmutes it.
    /// </summary>
    private int m_bgMusic = 0;
    public AudioSource m_source_horns;

    public GuideManage m_guideManage;

    public BackButton m_backButton;

    public GameObject m_SevenDay;
    private GameObject m_UI_SevenDay;
    private SevenDayUI _SevenDayUI;

    public GameObject m_setting;
    public GameObject m_settingdx;
    private GameObject m_UI_setting;
    private SettingManage _SettingManage;

    private KillTaskAwardGrid _KillTaskAwardGrid;
    private UISprite _startBtnSprite;
    private UIButton _startBtn;

    private ShowMessage _showMessage;

    /// <summary>
    /// Mode whose task panel is shown. UIS_StartGameItem uses it to pick the preference codes,
    /// scene and analytics, and saves it as _typeIn for the next Start.
    /// </summary>
    public MapType _type;
	
	public EnterAttrUpdateManage m_UpdateManage;
    public GameObject m_xinshou;
    public GameObject m_chuji;

    public GameObject m_LiBaoPanelObj;
    private GameObject m_UI_LiBaoPanelObj;
    private LibaoManage _LibaoManage;
    public GameObject m_GetArardObj;
    public LibaoListOpenIco m_LibaoList;

    private GameObject m_UI_BuyPanelObj;
    public GameObject m_BuyPanelObj;
    private BuyItemManage m_BuyPanelManage;

    //弹窗金币购买
    public GameObject m_JFPopBuyPanelObj;
    private GameObject m_UI_JFPopBuyObj;
    private JFPopPay m_JFPopPay;

    public GameObject m_JumpBtnObj;

    //VIP
    public VIPShow m_VIPShow;

    /// <summary>
    /// Indexed by Global.WeiXinid in JF_Share, so that index has to stay inside this array.
    /// </summary>
    public string[] WXid = {"gh_placeholder_01","gh_placeholder_02","gh_placeholder_03","gh_placeholder_04","gh_placeholder_05","gh_placeholder_06","gh_placeholder_07","gh_placeholder_08","gh_placeholder_09","gh_placeholder_10","gh_placeholder_11" };

    void Awake()
    {
    }

    private static UISwitchInputControl _instance;

    /// <summary>
    /// Static, so it survives scene loads. ShowAlertLiBao_TELVATO resets it when it uses it, so the
    /// free-gift popup is offered once per return.
    /// </summary>
    public static bool bFromBattle = false;

    /// <summary>
    /// Finds the scene's instance on first use and caches it in the static field. It returns null
    /// when none exists, which LiBaoBuy_MainUI_Item checks before using it.
    /// </summary>
    public static UISwitchInputControl getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (UISwitchInputControl)FindObjectOfType(typeof(UISwitchInputControl));
            }
            return _instance;
        }
    }

	void Start(){
        // Ad flags are cleared on entry. The ChoujiangBtn line at the end of Start shows the
        // button only if Global.ShowAds is set again by then.
        Global.ShowAds = false;
        Global.ShowBannerAds = false;
        Global.videoadPoint = false;
        _GameFuc = GameFunc.getInstance;

        //强制不显示
        m_JumpBtnObj.SetActive(false);
        BgAudioInit();
        TopPanelDataInit();
        // Lets the first UIS_StartItem scroll the map switcher to the player's region once.
        _isSwitchMove = true;
		//UI init
		int nType = PlayerPrefs.GetInt("_typeIn");
		
		// _typeIn holds (int)_type as saved by UIS_StartGameItem. The cases 0 to 4 map to Main,
		// Money, Kill, Snip and Daily, so this switch must match MapType's integer values. A
		// missing key reads 0 and gives MainMap; any other value logs and falls back to MainMap.
		switch(nType)
		{
		case 0:
			_type = MapType.MainMap;
			break;
		case 1:
			_type = MapType.MoneyMap;
			break;
		case 2:
			_type = MapType.KillMap;
			break;
		case 3:
			_type = MapType.SnipMap;
			break;
		case 4:
			_type = MapType.DailyMap;
			break;
		default:
			Debug.Log("_type Start() error");
			_type = MapType.MainMap;
			break;			
		}

		// Level bar width is Experience / 100, so 45 gives a scale of 0.45. Zero or a negative
		// result becomes 0.01, keeping a sliver of the bar visible.
		float nPowerPer = JFPlayerData.Instance.Experience / 100f;
		nPowerPer = (nPowerPer <= 0f) ? 0.01f : nPowerPer;
		m_LevelTop.localScale = new Vector3(nPowerPer,1,1);

        // Under Global.TELVATOControl the second start button is used and m_StartBtnObj is rebound
        // to it. Every later use of m_StartBtnObj, _startBtnSprite and _startBtn follows whichever
        // button is chosen here.
        if (Global.TELVATOControl)
        {
            m_StartBtnObj_1.SetActive(false);
            m_StartBtnObj_2.SetActive(true);

            m_StartBtnObj = m_StartBtnObj_2;

            // A lock-info value of 0 selects the first atlas; any other value selects the second.
            if (JFPlayerData.Instance.getLockInfo(8) == 0)
            {
                m_StartBtnObj.GetComponent <UISprite>().atlas = m_StartLibaoBtn[0];
            }
            else
            {
                m_StartBtnObj.GetComponent<UISprite>().atlas = m_StartLibaoBtn[1];
            }
        }
        else 
        {
            m_StartBtnObj_1.SetActive(true);
            m_StartBtnObj_2.SetActive(false);

            m_StartBtnObj = m_StartBtnObj_1;
        }

        _startBtnSprite = m_StartBtnObj.GetComponent<UISprite>();
        _startBtn = m_StartBtnObj.GetComponent<UIButton>();

        // Defers the first screen choice to the first Update, which reads _switchIn from
        // PlayerPrefs.
        m_SwtichInReSet = true;

        
        // A nonzero forbid flag opens a type-5 message as soon as the scene starts.
        int nForbidFlag = JFPlayerData.Instance.getForbid();
        if (!nForbidFlag.Equals(0))
        {
            ShowMessage(5, "数据错误！请安装正版游戏。如有问题请加QQ群：100000000 联系客服。");
        }


        // The free-gift popup starts hidden. ShowAlertLiBao_TELVATO may then show it, or one of
        // the purchase popups, depending on map progress and the Global alert flags.
        uiFreeGift.SetActive(false);
        ShowAlertLiBao_TELVATO();

        JFPlayerData.Instance.CheckMissingOrder();
        ChoujiangBtn.SetActive(Global.ShowAds);
    }
   /// <summary>
   /// Calls CheckLostOrder, then waits 30 seconds, for as long as the coroutine runs.
   /// </summary>
   IEnumerator CoCheckOrder() 
    {
        while(true)
        {  
            JFPlayerData.Instance.CheckLostOrder(); 
            yield return new WaitForSeconds(30.0f); 
        } 

    }
    /// <summary>
    /// Maintains a 30-day card stored as a start date under CardDateTime, and does nothing when the
    /// key is absent. Days elapsed 0..29 keep VIPCard at "2" with 29 minus the days left; any other
    /// value deletes both keys.
    /// </summary>
    public void CheckYueka()
    {
        if (!PlayerPrefs.HasKey("CardDateTime"))
        {
            return;
        }
        DateTime nowdt = System.DateTime.Now;
        string sl1slimax = PlayerPrefs.GetString("CardDateTime");
        // DateTime.Parse throws on text it cannot read, so CardDateTime has to hold a date string
        // it can parse.
        DateTime dtsl1s = DateTime.Parse(sl1slimax);
        int dayslsl2 = (nowdt - dtsl1s).Days;
        int temp = 29 - dayslsl2;

        // Example: a card stored 10 days ago gives dayslsl2 = 10 and VIPDay "19". A stored date in
        // the future gives a negative day count and takes the delete branch.
        if (dayslsl2 >= 0 && dayslsl2 <= 29)
        {
            JFPlayerData.Instance.VIPCard = "2";
            JFPlayerData.Instance.VIPDay = temp.ToString();

            // RewardDay defaults to 0, so day 0 grants nothing here. Each later day grants once:
            // on day 3, with 1 stored, setCardInfo runs and 3 is stored.
            if (dayslsl2 > PlayerPrefs.GetInt("RewardDay"))
            {
                PlayerPrefs.SetInt("RewardDay", dayslsl2);
                JFPlayerData.Instance.setCardInfo("2", temp.ToString(), "1");
            }
        }
        else
        {
            PlayerPrefs.DeleteKey("CardDateTime");
            PlayerPrefs.DeleteKey("RewardDay");
        }
    }
    //————————————————————————自己添加——————————————————————————//
    public void ShowFreeGiftUI()
    {
        // Shows the free-gift popup at most three times in total. The counter defaults to 1, and
        // the popup is shown for counts 1, 2 and 3, after which 4 is stored and the test fails. An
        // already visible popup does not use up a count.
        if (!uiFreeGift.activeSelf)
        {
            int n = PlayerPrefs.GetInt("uiFreeGiftCount", 1);
            if (n < 4)
            {
                uiFreeGift.SetActive(true);
                n++;
                PlayerPrefs.SetInt("uiFreeGiftCount", n);
            }
        }
    }

    public void showCertificationUI()
    {
        if (CertificationUI != null)
        {
            CertificationUI.SetActive(true);
        }
    }
    public void colseCertificationUI()
    {
        if (CertificationUI != null)
        {
            CertificationUI.SetActive(false);
        }
    }
    /// <summary>
    /// Validates the name and ID labels through checkID. On success it stores checkid = 1 and
    /// closes the form; either way a type-1 message reports the result.
    /// </summary>
    public void checkCertification()
    {
        bool res = checkID();
        if (res)
        {
            Debug.Log("实名认证成功");
            ShowMessage(1, "实名认证成功，请继续购买商品");
            PlayerPrefs.SetInt("checkid",1);
            colseCertificationUI();
        }
        else {
            Debug.Log("实名认证失败");
            ShowMessage(1, "实名认证失败，请检查姓名和身份证号码");
        }
    }
    /// <summary>
    /// Returns true only when the name and the ID number pass every test below. Any early test that
    /// fails returns false straight away.
    /// </summary>
    public bool checkID()
    {
        string Name = nameLabel.text;
        string ID = idLabel.text;
        Debug.Log("name length==" + Name.Length + "   id length==" + ID.Length);
        //长度检测
        if (Name.Length > 4 || Name.Length <= 1)
        {
            return false;
        }
        //必须全部为汉字
        for (int i = 0; i < Name.Length; i++)
        {
            // Every name character must be outside ASCII (code above 127); a single ASCII
            // character rejects the name.
            if ((int)Name[i] > 127)
            {
                //name都是汉字
                Debug.Log("是汉字"); 
            }
            else
            { 
                //有不是汉字的字符 
                Debug.Log("不是汉字");
                return false;
            }
        }


        string card = ID;
        bool pass = true;
        try {
            // The ID must be exactly 18 characters.
            if (card.Length != 18)
            {
                return false;
            }

            long n = 0;
            // Three checks: the first 17 characters must parse as a long of at least 10^16, which
            // rules out a leading zero; and the whole string must parse once x or X is replaced by
            // 0, which limits the last character to a digit or X.
            if (long.TryParse(card.Remove(17), out n) == false || n < Math.Pow(10, 16) || long.TryParse(card.Replace('x', '0').Replace('X', '0'), out n) == false)
            {
                return false;
            }

            string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
            // The first two digits must appear in the address list. Each entry is a digit pair
            // separated by x, so a digit pair can match only a whole entry.
            if (address.IndexOf(card.Remove(2)) == -1)
            {
                return false;
            }
            // Characters 7 to 14 are read as a yyyyMMdd birth date. For "19900101", inserting at 6
            // gives "199001-01" and then at 4 gives "1990-01-01", which TryParse must accept.
            string birth = card.Substring(6, 8).Insert(6, "-").Insert(4, "-");
            DateTime time = new DateTime();
            if (DateTime.TryParse(birth, out time) == false)
            {
                return false;
            }
            // Standard check-digit rule for an 18-digit resident ID: each of the first 17 digits
            // is multiplied by its weight in Wi, and the sum modulo 11 indexes arrVarifyCode. For
            // a sum of 189, 189 mod 11 = 2, so the last character must be x.
            string[] arrVarifyCode = ("1,0,x,9,8,7,6,5,4,3,2").Split(',');
            string[] Wi = ("7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2").Split(',');
            char[] Ai = card.Remove(17).ToCharArray();
            int sum = 0;
            for (int i = 0; i < 17; i++)
            {
                sum += int.Parse(Wi[i]) * int.Parse(Ai[i].ToString());
            }
            int y = -1;
            Math.DivRem(sum, 11, out y);
            // The last character is lower-cased before the comparison, so an upper-case X passes
            // as well.
            if (arrVarifyCode[y] != card.Substring(17, 1).ToLower())
            {
                return false;
            }
            return true;
        }
        catch (Exception ex)
        {
            Debug.Log("CheckChinaIDCardNumber 身份证校验失败     异常信息：" + ex);
            pass = false;
        }
        return pass;
    }
    public void ShowChoujiangUI()
    {
        if (ChoujiangUI != null)
        {
            ChoujiangUI.SetActive(true);
        }
    }
    /// <summary>
    /// Besides showing the share popup, calls the Android activity's Shareclick method through
    /// UnityPlayer.currentActivity. This call needs the Android player.
    /// </summary>
    public void ShowShareGiftUI()
    {
        if (ShareGift != null)
        {
            ShareGift.SetActive(true);
            Debug.Log("Shareclick---------");
            AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");

            currentActivity.Call("Shareclick");

        }
    }
    public void CloseShareGiftUI()
    {
        if (ShareGift != null)
        {
            ShareGift.SetActive(false);
        } 
    }
     
    public void ShowShareWX()
    {
        if (ShareWX != null)
        {
            ShareWX.SetActive(true);
        }
    }
    public void CloseShareWX()
    {
        if (ShareWX != null)
        {
            ShareWX.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the purchase notice and starts infoOpenorClose, which hides it again 1.5 s later. Each
    /// call starts its own timer.
    /// </summary>
    public void ShowBuyinfo()
    {
        Buyinfo.SetActive(true);
        StartCoroutine(infoOpenorClose()); //调用协程
    }
    //1.5秒后关闭购买弹框
    IEnumerator infoOpenorClose()
    {
        yield return new WaitForSeconds(1.5f);
        Buyinfo.SetActive(false); 
    }



    //————————————————————————自己添加完——————————————————————————//

	bool m_SwtichInReSet = false;
    /// <summary>
    /// Hides the gun change panel on the first frame only.
    /// </summary>
    bool m_disableGunPanel = false;
    /// <summary>
    /// Every frame it refreshes the top bar and popups through UserDataUpdate; every 5 seconds it
    /// also redraws the level and achievement state, the reward indicator, the restore-data check
    /// and the gift-pack list.
    /// </summary>
    void Update()
    {
        if(m_SwtichInReSet)
        {
            m_SwtichInReSet = false;
            // _switchIn 1 opens the shop and 2 opens the kill-task screen, and each resets the key
            // to 0 so the choice applies only once. Any other value sets _PanelNow to 4 so that
            // UIS_BackItem lands on UIS_StartItem.
            int nSwitch = PlayerPrefs.GetInt("_switchIn");

            if (nSwitch == 1)
            {
                PlayerPrefs.SetInt("_switchIn", 0);
                UIS_ShopItem();//打开商店
            }
            else if (nSwitch == 2)
            {
                PlayerPrefs.SetInt("_switchIn", 0);
                UIS_KillTaskItem();
            }
            else
            {
                _PanelNow = 4;
                UIS_BackItem();
            }
        }

        if (!m_disableGunPanel)
        {
            m_GunChangePanelObj.SetActive(false);
            m_disableGunPanel = true;
        }

        UserDataUpdate();

        // The deadline is moved 5 seconds ahead before the refresh work runs.
        if (_TopPanelUpdateTime < Time.time)
        {
            _TopPanelUpdateTime = Time.time + 5f;

            TopPanelDataInit();
            UserGetUpdate();
            UserBackDataUpdate();
            m_LibaoList.UpdateLiBaoStatus();
        }
    }
	
	/// <summary>
	/// Reads bgMusic from PlayerPrefs and mutes the horn source when it is 1.
	/// </summary>
	public void BgAudioInit()
    {
		m_bgMusic = PlayerPrefs.GetInt ("bgMusic");
		if (m_bgMusic == 1) {
			m_source_horns.mute = true;
		} else {
			m_source_horns.mute = false;
		}
    }
    /// <summary>
    /// Redraws the level label and icon and the achievement indicator. The first call also lays out
    /// the energy slots and records the energy count.
    /// </summary>
    private void TopPanelDataInit()
	{
		//等级
		int nLeve = JFPlayerData.Instance.Level;
		m_TopLevelLabel.text = "等级：" + nLeve.ToString();
		// Icon index is (level - 1) * 0.5 truncated and capped at 14. Level 1 gives 0, level 7
		// gives 3, level 30 gives 14, and level 31 would give 15 but is capped at 14. The cap
		// implies m_LevelImage holds at least 15 entries.
		nLeve = ((int)((nLeve-1) * 0.5f) > 14)?14:((int)((nLeve-1) * 0.5f));
		
		m_TopLevelTexture.mainTexture = m_goodsList.m_LevelImage[nLeve];
		
		//体力
		if(_TopPanelUpdateOnce)
		{
			_TopPanelUpdateOnce = false;
            // Slot i is full while i < EnergyNum, tinted while i < EnergyMaxNum, and otherwise
            // uses m_energy[1]; all slots stay active. m_oldEnergy is then set so UserDataUpdate
            // sees no change to animate.
            if (m_TopBloods.Count > 0)
            {
                int slotIndex = 0;
                foreach (GameObject zGo in m_TopBloods)
                {
                    if (slotIndex < JFPlayerData.Instance.EnergyNum)
                    {
                        zGo.GetComponent<UITexture>().mainTexture = m_goodsList.m_energy[0];
                        zGo.GetComponent<UITexture>().color = new Color(1f, 1f, 1f);
                        zGo.SetActive(true);
                    }
                    else if (slotIndex < JFPlayerData.Instance.EnergyMaxNum)
                    {
                        zGo.GetComponent<UITexture>().mainTexture = m_goodsList.m_energy[0];
                        zGo.GetComponent<UITexture>().color = new Color(0.27f, 0.486f, 0.31f);
                        zGo.SetActive(true);
                    }
                    else
                    {
                        zGo.GetComponent<UITexture>().mainTexture = m_goodsList.m_energy[1];
                        zGo.GetComponent<UITexture>().color = new Color(1f, 1f, 1f);
                        zGo.SetActive(true);
                    }
                    slotIndex++;
                }
            }
            m_oldEnergy = JFPlayerData.Instance.EnergyNum;
        }

		//成就
        m_achievementShanObj.SetActive(false);
        // Indices 0 to 49 are scanned for an achievement of type 1. The indicator was hidden just
        // above, is shown again on the first match, and the loop stops there.
        for (int nNum = 0; nNum < 50; ++nNum)
        {
            if (JFPlayerData.Instance.getAchievementType(nNum) == 1)
            {
                if (!m_achievementShanObj.activeSelf)
                {
                    m_achievementShanObj.SetActive(true);
                }
                break;
            }
        }
    }
    /// <summary>
    /// Asks the achievement counter to recount and hides the indicator when the count is zero or
    /// below.
    /// </summary>
    public void AchievementUpdate()
    {
        int nNum = m_achievementNum.AchievementNumUpdate();

        if (nNum <= 0)
        {
            m_achievementShanObj.SetActive(false);
        }
    }
    /// <summary>
    /// Runs every frame from Update. It writes the coin and money labels, redraws and animates
    /// energy slots when the count changed, redraws the task panel when the map unit changed,
    /// handles Escape, and drives the popup queue.
    /// </summary>
    void UserDataUpdate()
    {
        m_TopGoldLabel.text = JFPlayerData.Instance.Coin.ToString();//银币
        m_TopMoneyLabel.text = JFPlayerData.Instance.Money.ToString();//金币
		
		// Trace for a gain from 3 to 5: newSub = 2, and filled slots 3 and 4 satisfy nNum + newSub
		// >= 5, so both get a green animation. For a loss from 5 to 3, newSub = -2, and slots 3
		// and 4, now tinted, each take one step of newSub toward zero and get a red animation.
		if(m_oldEnergy != JFPlayerData.Instance.EnergyNum)
		{
			int nNum = 0;
			int newSub = JFPlayerData.Instance.EnergyNum - m_oldEnergy;
			_SubAnimaNum = newSub;
			foreach(GameObject zGo in m_TopBloods)
			{
				if(nNum < JFPlayerData.Instance.EnergyNum)
				{
					zGo.GetComponent<UITexture>().mainTexture = m_goodsList.m_energy[0];
					zGo.GetComponent<UITexture>().color = new Color(1f,1f,1f);
					zGo.SetActive(true);
					// Only the newest filled slots count down newSub here. The gain animation is
					// skipped once a game start has begun (_bStartLoad).
					if(nNum + newSub >= JFPlayerData.Instance.EnergyNum)
					{
						--newSub;
						if(!_bStartLoad)
						{
							BloodAnimaCallBack(zGo,false);
						}
					}
				}
				else if(nNum < JFPlayerData.Instance.EnergyMaxNum)
				{
					zGo.GetComponent<UITexture>().mainTexture = m_goodsList.m_energy[0];
					zGo.GetComponent<UITexture>().color = new Color(0.27f,0.486f,0.31f);
					zGo.SetActive(true);
					if(newSub < 0)
					{
						++newSub;
						BloodAnimaCallBack(zGo,true);
					}
				}   
				else
				{
					zGo.GetComponent<UITexture>().mainTexture = m_goodsList.m_energy[1];
					zGo.GetComponent<UITexture>().color = new Color(1f,1f,1f);
					zGo.SetActive(true);
				}
				
				++nNum;
			}
			m_oldEnergy = JFPlayerData.Instance.EnergyNum;
		}
		
		
		//切换地图
		int nChoseUnit = m_MapSwitch.unit;
		// A unit of -1 is ignored. Otherwise the panel of the current mode is redrawn for the new
		// unit.
		if(old_nunit != nChoseUnit && nChoseUnit != -1)
		{
			old_nunit = nChoseUnit;
			switch(_type)
			{
			case MapType.DailyMap: UIS_DailyTaskItem(); break;
			case MapType.KillMap: UIS_KillTaskItem(); break;
			case MapType.MainMap: UIS_MainTaskItem(); break;
			case MapType.MoneyMap: UIS_MoneyTaskItem(); break;
			case MapType.SnipMap: UIS_SnipTaskItem(); break;
			default: UIS_MainTaskItem(); break;
			}
		}
		
		// Shows the energy-medicine count as "x" followed by the number.
		m_EggLabel.text = "x"+JFPlayerData.Instance.getEnergyMedic().ToString();
		
		if(!m_isShow)
		{
			//返回键
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// Escape opens the exit dialog only when no popup is showing. The dialog is
				// created on first use, and UICallBack is its end callback, so closing it clears
				// m_isShow.
				m_isShow = true;
				if(m_UI_exitObj == null)
				{
					m_UI_exitObj=Instantiate(m_exitObj, Vector3.zero, Quaternion.identity) as GameObject;
					m_UI_exitObj.transform.parent = m_UIRoot;
					m_UI_exitObj.transform.localScale=Vector3.one;
					m_UI_exitObj.transform.localPosition=Vector3.zero;
				}
				
				if(_ExitGame == null)
				{
					_ExitGame = m_UI_exitObj.GetComponent<ExitGame>();
				}
				_ExitGame.m_endCallBack = UICallBack;
				_ExitGame.show();
			}
		}

        // On the first frame this schedules ShowObject for 0.5 s later. Once showAlert is set,
        // every frame calls showAllAlert; in between, neither branch runs.
        if (!showAlert && !alertIsShow)
        {
            alertIsShow = true;
            StartCoroutine(ShowObject(0.5f));    //调用协程
        }
        else if (showAlert)
        {
            showAllAlert();
        }
    }
	
	private bool _isSwitchMove = true;
	
	/// <summary>
	/// Spawns the energy-change effect on one slot: red when add is true (slot emptied), green
	/// otherwise. It recolours the two shared labels and starts DelAnima, which shows them, moves
	/// them and then destroys the effect.
	/// </summary>
	private void BloodAnimaCallBack(GameObject obj,bool add)
	{
		// The first call records the labels' resting positions. Later calls restore those
		// positions in case an earlier animation left the labels moved.
		if(m_BLVec.x == 0 && m_BLVec.y == 0)
		{
			m_BLVec = m_BloodAnimaL.transform.localPosition;
			m_BRVec = m_BloodAnimaR.transform.localPosition;
		}
		else
		{
			m_BloodAnimaL.transform.localPosition = m_BLVec;
			m_BloodAnimaR.transform.localPosition = m_BRVec;
		}
		
		
		// The effect starts at zero scale and zero alpha. DelAnima gives it full scale 0.1 s
		// later, while this alpha tween ping-pongs it between 0 and 1.
		GameObject thisObj = (GameObject)GameObject.Instantiate(m_BloodAnima);
		thisObj.transform.parent = obj.transform;
		thisObj.transform.localScale = Vector3.zero;
		
		UITexture tempT = thisObj.GetComponent<UITexture>();
		if(tempT != null)
		{
			if(add)
			{
				Color redColor = Color.red;
				tempT.color =  redColor;
				m_BloodAnimaL.color = redColor;
				m_BloodAnimaR.color = redColor;
				redColor.r = 0.588235295f;
				m_BloodAnimaL.effectColor = redColor;
				m_BloodAnimaR.effectColor = redColor;
			}
			else
			{
				Color greenColor = Color.green;
				tempT.color =  greenColor;
				m_BloodAnimaL.color = greenColor;
				m_BloodAnimaR.color = greenColor;
				greenColor.g = 0.39215687f;
				m_BloodAnimaL.effectColor = greenColor;
				m_BloodAnimaR.effectColor = greenColor;
			}
			tempT.alpha = 0f;
			m_BloodAnimaL.alpha = 0f;
			m_BloodAnimaR.alpha = 0f;
		}
		
		
		TweenAlpha.Begin(thisObj,1.1f,1f).style = UITweener.Style.PingPong;
		StartCoroutine(DelAnima(thisObj));
	}
	
	/// <summary>
	/// Timeline: show the effect after 0.1 s; after 0.6 s more, set the label text, then fade both
	/// labels in and slide them together; 0.25 s later hide the right label; 0.4 s later lift and
	/// fade the left label; 0.2 s later snap it back and destroy the effect.
	/// </summary>
	private IEnumerator DelAnima(GameObject obj)
	{
		yield return new WaitForSeconds(0.1f);
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		
		yield return new WaitForSeconds(0.6f);

		string strSub;

		if (_SubAnimaNum > 0)
		{
			strSub = "体力+" + _SubAnimaNum.ToString();
		}
		else
		{
			strSub = "体力"+_SubAnimaNum.ToString();
		}
        
        m_BloodAnimaR.text = strSub;
        m_BloodAnimaL.text = strSub;
		
		// Example: left label at x = -40 and right at x = 40 gives disVec = 80 and subVec = 40, so
		// both tween to x = 0. Afterwards the right label moves back to 0 + 40, the left one lifts
		// by 0.3 * 80 = 24, and it is finally set to 40 - 80 = -40, its starting x.
		float disVec = m_BloodAnimaR.transform.localPosition.x - m_BloodAnimaL.transform.localPosition.x;
		Vector3 subVec = new Vector3(disVec * 0.5f,0,0);
		
		TweenAlpha.Begin(m_BloodAnimaL.gameObject,0.2f,1f);
		TweenAlpha.Begin(m_BloodAnimaR.gameObject,0.2f,1f);
		TweenPosition.Begin(m_BloodAnimaL.gameObject,0.25f,m_BloodAnimaL.transform.localPosition + subVec);
		TweenPosition.Begin(m_BloodAnimaR.gameObject,0.25f,m_BloodAnimaR.transform.localPosition - subVec);
		
		yield return new WaitForSeconds(0.25f);
		
		m_BloodAnimaR.alpha = 0f;
		m_BloodAnimaR.transform.localPosition = m_BloodAnimaR.transform.localPosition + subVec;
		
		yield return new WaitForSeconds(0.4f);
		
		TweenPosition.Begin(m_BloodAnimaL.gameObject,0.25f,m_BloodAnimaL.transform.localPosition + new Vector3(0,disVec*0.3f,0));
		TweenAlpha.Begin(m_BloodAnimaL.gameObject,0.15f,0f);
		yield return new WaitForSeconds(0.2f);

		TweenPosition.Begin(m_BloodAnimaL.gameObject,0f,m_BloodAnimaR.transform.localPosition - subVec*2);
		
		Destroy(obj);
	}

    #region 弹出窗口处理
    /// <summary>
    /// Waits the given delay, then turns on the per-frame popup polling in Update and runs the
    /// first pass at once.
    /// </summary>
    IEnumerator ShowObject(float timeInSeconds)    //定义了一个协程
    {
        yield return new WaitForSeconds(timeInSeconds);
        showAlert = true;
        showAllAlert();
    }
    /// <summary>
    /// Checks pending popups in a fixed order: level-up, daily buy recommendation, new task, gift
    /// pack, new map, gun upgrade. Each one opens only while m_isShow is clear and then sets it, so
    /// one call opens one popup and the rest wait for UICallBack.
    /// </summary>
    public void showAllAlert()
    {
        if (JFPlayerData.Instance.m_isLevelUp && !m_isShow)
        {   // 升级提示
            m_isShow = true;
            if (m_UI_LevelUpObj == null)
            {
                m_UI_LevelUpObj = Instantiate(m_LevelUpObj, Vector3.zero, Quaternion.identity) as GameObject;
                m_UI_LevelUpObj.transform.parent = m_UIRoot;
                m_UI_LevelUpObj.transform.localScale = Vector3.one;
                m_UI_LevelUpObj.transform.localPosition = Vector3.zero;
            }

            _GameFuc.ObjSetActive(m_UI_LevelUpObj, false);
            LevelUpManage _LevelUpManage = m_UI_LevelUpObj.GetComponent<LevelUpManage>();
            _LevelUpManage.showInfo();
            _LevelUpManage.m_endCallBack = UICallBack;
        }

        if (JFPlayerData.Instance.m_showDailyBuy && !m_isShow)
        {
            // At MapRegion 1 with MapPrimary 6 the daily buy recommendation is dropped: the flag
            // is cleared and the method returns without checking the remaining popups this frame.
            if (JFPlayerData.Instance.MapPrimary == 6 && JFPlayerData.Instance.MapRegion == 1)
            {
                JFPlayerData.Instance.m_showDailyBuy = false;
                return;
            }

            m_isShow = true;
            m_TuiJianObj.SetActive(true);
            m_TuiJianObj.GetComponent<TuiJianGuan>().setInfo();
            m_TuiJianObj.GetComponent<TuiJianGuan>().m_endCallBack = UICallBack;
        }

        if (JFPlayerData.Instance.m_showNewTask && !m_isShow)
        {   // 新任务
            m_isShow = true;
            if (m_UI_newTaskObj == null)
            {
                m_UI_newTaskObj = Instantiate(m_newTaskObj, Vector3.zero, Quaternion.identity) as GameObject;
                m_UI_newTaskObj.transform.parent = m_UIRoot;
                m_UI_newTaskObj.transform.localScale = Vector3.one;
                m_UI_newTaskObj.transform.localPosition = Vector3.zero;
            }

            _GameFuc.ObjSetActive(m_UI_newTaskObj, true);
            newTaskManage _newTaskManage = m_UI_newTaskObj.GetComponent<newTaskManage>();
            _newTaskManage.showInfo(1, "悬赏行动已开启。UMP-40已自动装备到副手。");
            _newTaskManage.m_endCallBack = UICallBack;
        }

        // Opens the gift-pack panel on the pack chosen by m_liBaoId. VIPBuy_MainUI_Item and the
        // LiBaoBuy_MainUI_Item methods queue a pack by setting m_liBaoId and m_showLibao.
        if (JFPlayerData.Instance.m_showLibao && !m_isShow)
        {   // 礼包
            m_isShow = true;
            if (m_UI_LiBaoPanelObj == null)
            {
                m_UI_LiBaoPanelObj = Instantiate(m_LiBaoPanelObj, Vector3.zero, Quaternion.identity) as GameObject;
                m_UI_LiBaoPanelObj.transform.parent = m_UIRoot;
                m_UI_LiBaoPanelObj.transform.localScale = Vector3.one;
                m_UI_LiBaoPanelObj.transform.localPosition = Vector3.zero;
            }

            _GameFuc.ObjSetActive(m_UI_LiBaoPanelObj, true);
            if (_LibaoManage == null)
            {
                _LibaoManage = m_UI_LiBaoPanelObj.GetComponent<LibaoManage>();
            }
            _LibaoManage.AlertLiBao(JFPlayerData.Instance.m_liBaoId);
        }

        // Calls ShowHaiqing_1 first so the popup exists before its HaiqingTishi component is read.
        if (JFPlayerData.Instance.m_showNewMap && !m_isShow)
        {   // 新地图
            m_isShow = true;
            ShowHaiqing_1();
            m_UI_HaiqingTishiObj.GetComponentInChildren<HaiqingTishi>().setMap();
            m_UI_HaiqingTishiObj.GetComponentInChildren<HaiqingTishi>().m_endCallBack = UICallBack;
        }

        // On the gun view (4) or upgrade screen (5), an upgrade of the gun already shown is simply
        // cleared. Otherwise screen 4 switches the display to that gun, and screen 5 first returns
        // to the gun view. Both clear the flag and the gate; any other screen shows the success
        // popup.
        if (JFPlayerData.Instance.m_updateGun && !m_isShow)
        {   // 武器升级后的弹出框
            m_isShow = true;

            int gunType = JFPlayerData.Instance.m_updateGunType;
            int gunMidNum = JFPlayerData.Instance.m_updateGunId;
            if (_PanelNow == 4 || _PanelNow == 5)
            {
                if (gunType == m_showGun.m_gunType && gunMidNum == m_showGun.m_midNum)
                {
                    JFPlayerData.Instance.m_updateGun = false;
                    m_isShow = false;
                    return;
                }
            }
            if (_PanelNow == 4)
            {
                m_showGun.choseGun(gunType, gunMidNum);
                JFPlayerData.Instance.m_updateGun = false;
                m_isShow = false;
            }
            else if (_PanelNow == 5)
            {
                UIS_Init();
                m_showGun.choseGun(gunType, gunMidNum);
                JFPlayerData.Instance.m_updateGun = false;
                m_isShow = false;
            }
            else
            {
                m_shengjisucObj.SetActive(true);
                m_shengjisucObj.GetComponentInChildren<UpdateSuccess>().setInfo("升级成功");
                m_shengjisucObj.GetComponentInChildren<UpdateSuccess>().m_endCallBack = UICallBack;
            }
        }
    }
    #endregion
    /// <summary>
    /// End callback handed to popups; clearing m_isShow lets showAllAlert and the Escape handler
    /// open the next one.
    /// </summary>
    public void UICallBack()
    {
        m_isShow = false;
    }
    /// <summary>
    /// Lets other components set the popup gate, as showBuyUnlock does.
    /// </summary>
    public void isShow()
    {
        m_isShow = true;
    }

    /// <summary>
    /// Set when a game start succeeds; from then on UserDataUpdate skips the gain animation on
    /// filled slots.
    /// </summary>
    private bool _bStartLoad = false;

    /// <summary>
    /// Both are zero-based. UIS_StartGameItem stores them plus one as the _level preference.
    /// </summary>
    private int _MoneyLevel;
    private int _KillLevel;
         
    //返回按钮
    public void UIS_BackItem()
    {
        // Maps the current screen to the one Back leads to. The gun view and the upgrade screen go
        // back to the gun view, awards reached from kill mode (7) go back to the kill task, and 0
        // only logs. Most other screens and unknown values go to the map/start panel.
        switch (_PanelNow)
        {
            case 0://未开
                Debug.Log("_PanelNow erroe");
                break;
            case 1://当前界面是START
                UIS_Init();
                break;
            case 2://当前界面是Achievement
                UIS_StartItem();
                break;
            case 3://当前界面是商店
                UIS_StartItem();
                break;
            case 4:
                UIS_StartItem();
                break;
            case 5://当前界面是升级枪
                m_UpdateManage.m_jud = false;
                UIS_Init();
                break;
            case 6://当前界面是狂暴模式
                UIS_StartItem();
                break;
            case 7://当前界面是狂暴奖励
                UIS_KillTaskItem();
                break;
            case 8://当前界面是狂暴奖励
                UIS_StartItem();
                break;
            case 9://排行榜
                UIS_StartItem();
                break;
            default:
                UIS_StartItem();
                Debug.Log("_PanelNow erroe");
                break;
        }
    }
	
	//成就
	public void UIS_AchievementItem()
	{
		// Hides the start, shop, gun and award screens, creates the achievement panel on first use
		// and shows it, then marks the player's scene.
		m_backButton.setBack();
        GunShowObj.SetActive(false);
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("AchievementItem", "点开成就界面");
        TalkingDataGA.OnEvent("InSwitchSence", dict);
		m_StartPanelObj.SetActive(false);
        _GameFuc.ObjSetActive(m_UI_ShopPanelObj, false);
		m_GunBasicObj.SetActive(false);
		m_GunUpdatePanelObj.SetActive(false);
		m_GunChangePanelObj.SetActive(false);
        _GameFuc.ObjSetActive(m_UI_KillTaskAwardObj, false);
        _GameFuc.ObjSetActive(m_UI_RankingObj, false);
        m_gunName.SetActive(false);
        if (m_UI_AchievementPanelObj == null)
        {
            m_UI_AchievementPanelObj = Instantiate(m_AchievementPanelObj, Vector3.zero, Quaternion.identity) as GameObject;
            m_UI_AchievementPanelObj.transform.parent = m_UIRoot;
            m_UI_AchievementPanelObj.transform.localScale = Vector3.one;
            m_UI_AchievementPanelObj.transform.localPosition = Vector3.zero;
        }
        _GameFuc.ObjSetActive(m_UI_AchievementPanelObj, true);
        JFPlayerData.Instance.m_playerInScene = GameScene.AchievementScene;

        // Kill mode keeps _PanelNow at 6, so Back from this screen goes to the map/start panel.
        if (_PanelNow != 6)//狂暴模式标志
		{
			_PanelNow = 2;		
		}
        UmengManager.Event("erzhan_12");
    }


	public void UIS_ShopItem()
	{
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("ShopItem", "点开商店界面");
        TalkingDataGA.OnEvent("InSwitchSence", dict);
			
		m_backButton.setBack();
        GunShowObj.SetActive(false);

        
        // DialogInit hides any leftover popups before the shop opens over them.
        DialogInit();

        m_StartPanelObj.SetActive(false);
        _GameFuc.ObjSetActive(m_UI_AchievementPanelObj, false);
		m_GunBasicObj.SetActive(false);
		m_GunUpdatePanelObj.SetActive(false);
		m_GunChangePanelObj.SetActive(false);
        m_gunName.SetActive(false);
        
        _GameFuc.ObjSetActive(m_UI_KillTaskAwardObj, false);
        _GameFuc.ObjSetActive(m_UI_RankingObj, false);

		if (m_UI_ShopPanelObj == null)
		{
			m_UI_ShopPanelObj=Instantiate(m_ShopPanelObj, Vector3.zero, Quaternion.identity) as GameObject;
			m_UI_ShopPanelObj.transform.parent = m_UIRoot;
			m_UI_ShopPanelObj.transform.localScale=Vector3.one;
			m_UI_ShopPanelObj.transform.localPosition=Vector3.zero;
		}	
		_GameFuc.ObjSetActive(m_UI_ShopPanelObj, true);
        JFPlayerData.Instance.m_playerInScene = GameScene.ShopScene;

        // As with achievements, entering the shop from kill mode keeps code 6.
        if (_PanelNow != 6)//狂暴模式标志
        {
            _PanelNow = 3;
        }
    }
    /// <summary>
    /// Shows the map switcher and start panel and hides every other screen. It scrolls the map to
    /// the player's region once, redraws the task panel for the current mode, and sets the screen
    /// code to 1.
    /// </summary>
    public void UIS_StartItem()
    {
        m_backButton.setToGun();
        GunShowObj.SetActive(false);
		_GameFuc.ObjSetActive(m_UI_AchievementPanelObj, false);
        _GameFuc.ObjSetActive(m_UI_ShopPanelObj, false);
		m_GunBasicObj.SetActive(false);
		m_GunUpdatePanelObj.SetActive(false);
		m_GunChangePanelObj.SetActive(false);
		m_KillTaskPanelObj.SetActive(false);
        _GameFuc.ObjSetActive(m_UI_KillTaskAwardObj, false);
        _GameFuc.ObjSetActive(m_UI_RankingObj, false);
        _GameFuc.ObjSetActive(m_UI_EnergyTishiObj, false);
		m_StartPanelObj.SetActive(true);
        m_KillTaskObj.SetActive(false);

        m_gunName.SetActive(false);

		m_SwitchPanelObj.SetActive(true);
		m_MapSwitch.gameObject.SetActive(true);

        JFPlayerData.Instance.m_playerInScene = GameScene.ChoseMapScene;

        if (_isSwitchMove)
        {
            _isSwitchMove = false;
            int _nMaxRegion = JFPlayerData.Instance.MapRegion;
            // Map scroll target is MapRegion capped at 4: region 5 scrolls to 4 and region 2
            // scrolls to 2.
            _nMaxRegion = (_nMaxRegion > 4) ? 4 : _nMaxRegion;

            m_MapSwitch.SwtichMove(_nMaxRegion);
        }
        //初始化为最后一次的地图开始点
        switch (_type)
        {
            case MapType.DailyMap: UIS_DailyTaskItem(); break;
            // Kill mode has its own screen, so on the map panel it falls back to the main task.
            case MapType.KillMap: UIS_MainTaskItem(); break;
            case MapType.MainMap: UIS_MainTaskItem(); break;
            case MapType.MoneyMap: UIS_MoneyTaskItem(); break;
            case MapType.SnipMap: UIS_SnipTaskItem(); break;
            default: UIS_MainTaskItem(); break;
        }

        _PanelNow = 1;
    }
    /// <summary>
    /// Switches to the gun view: gun display, name and change buttons on, start, shop, achievement
    /// and upgrade screens off, popups cleared by DialogInit. Screen code becomes 4.
    /// </summary>
    public void UIS_Init()
    {
        m_backButton.setBack();
        GunShowObj.SetActive(true);
        _GameFuc.ObjSetActive(m_UI_AchievementPanelObj, false);
        _GameFuc.ObjSetActive(m_UI_ShopPanelObj, false);
        m_GunUpdatePanelObj.SetActive(false);
        m_GunUpdateAttr.gameObject.SetActive(false);
		m_StartPanelObj.SetActive(false);
        m_gunName.SetActive(true);
		m_GunBasicObj.SetActive(true);
		m_GunChangePanelObj.SetActive(true);
        m_GunChangeBtnsObj.SetActive(true);

        JFPlayerData.Instance.m_playerInScene = GameScene.BuyGunScene;

        DialogInit();

        _PanelNow = 4;
        UmengManager.Event("erzhan_10");
    }

    /// <summary>
    /// Hides every transient popup. Popups not created yet are null, so hiding them relies on how
    /// GameFunc.ObjSetActive handles null.
    /// </summary>
    void DialogInit()
    {
        _GameFuc.ObjSetActive(m_UI_BossShowObj, false);
        _GameFuc.ObjSetActive(m_UI_KillTaskAwardObj, false);
        _GameFuc.ObjSetActive(m_UI_EnergyTishiObj, false);
        _GameFuc.ObjSetActive(m_UI_HaiqingTishiObj, false);
        m_shengjisucObj.SetActive(false);
        _GameFuc.ObjSetActive(m_UI_attrNotEnough, false);

        m_dailyMapGunObj.SetActive(false);
        _GameFuc.ObjSetActive(m_UI_LevelUpObj, false);
        _GameFuc.ObjSetActive(m_UI_newTaskObj, false);
        _GameFuc.ObjSetActive(m_UI_taskUnlockObj, false);
        m_TuiJianObj.SetActive(false);
    }

    /// <summary>
    /// Enters the upgrade screen (code 5): hides the gun change buttons, clears the upgrade
    /// animation, logs an analytics event.
    /// </summary>
    public void UIS_GunUpdateItem()
    {
        m_backButton.setBack();
        m_GunChangeBtnsObj.SetActive(false);
        JFPlayerData.Instance.m_playerInScene = GameScene.UpdateGunScene;
       
        m_GunUpdatePanelObj.GetComponent<UpdateControl>().clearAnima();
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("GunUpdateItem", "点开升级枪界面");
        TalkingDataGA.OnEvent("InSwitchSence", dict);
        _PanelNow = 5;
    }
    /// <summary>
    /// Starts a run for the selected unit and mode and does nothing while the unit is -1. It writes
    /// the mode and level to PlayerPrefs and asks startGame whether the run may begin. On success
    /// it blocks input, saves map time and unit, picks the scene, logs analytics and loads it; on
    /// failure it opens the energy prompt.
    /// </summary>
    public void UIS_StartGameItem()
    {
        int nUnit = m_MapSwitch.unit;
        if (nUnit == -1)
        {
            return;
        }

        int nMapTime = -1;

        TSingleton<CollectData>.Instance.playGame();



        // Preference codes written to _type are 1 main, 2 money, 3 daily, 4 kill and 5 snip; they
        // are not the MapType values saved under _typeIn.
        switch (_type)
        {
            case MapType.MainMap:
                {
                    PlayerPrefs.SetInt("_type", 1);
                    int nLevel = JFPlayerData.Instance.MapPrimary;
                    PlayerPrefs.SetString("_level", nLevel.ToString());

                    // Map and job arrays are zero-based while unit and level are one-based, hence
                    // the minus ones; unit 2 at level 3 reads m_map[1].m_mainJob[2].
                    nMapTime = TSingleton<MapManage>.Instance.m_map[nUnit - 1].m_mainJob[nLevel - 1].getMapTime();

                    // On the first main level of region 1, while guide step 4 is still 0, the
                    // small guide is set to "0" before the run.
                    if (JFPlayerData.Instance.MapRegion == 1 && nLevel == 1 && JFPlayerData.Instance.getGuideByIndex(4) == 0)
                    {
                        JFPlayerData.Instance.setSmallGuide("0");
                    }
                }
                break;
            case MapType.MoneyMap:
                {
                    PlayerPrefs.SetInt("_type", 2);
                    PlayerPrefs.SetString("_level", (_MoneyLevel + 1).ToString());

                    nMapTime = TSingleton<MapManage>.Instance.m_map[nUnit - 1].m_moneyJob[_MoneyLevel].getMapTime();
                }
                break;
            case MapType.KillMap:
                {
                    PlayerPrefs.SetInt("_type", 4);
                    PlayerPrefs.SetString("_level", (_KillLevel + 1).ToString());

                    nMapTime = TSingleton<MapManage>.Instance.m_killJob[_KillLevel].getMapTime();	
                }
                break;
            case MapType.SnipMap:
                {
                    PlayerPrefs.SetInt("_type", 5);
                    PlayerPrefs.SetString("_level", JFPlayerData.Instance.MapBlackOps.ToString());
                    nMapTime = TSingleton<MapManage>.Instance.m_map[nUnit - 1].m_snipJob[JFPlayerData.Instance.MapBlackOps - 1].getMapTime();
                }
                break;
            case MapType.DailyMap:
                {
                    PlayerPrefs.SetInt("_type", 3);
                    PlayerPrefs.SetString("_level", JFPlayerData.Instance.MapDailyChallenge.ToString());

                    nMapTime = TSingleton<MapManage>.Instance.m_map[nUnit - 1].m_dailyJob[JFPlayerData.Instance.MapDailyChallenge - 1].getMapTime();
                    t_hasCastEnergy = true;
                }
                break;
        }


        // The level is read back from the preference just written, so every mode goes through one
        // startGame call.
        int nLev = int.Parse(PlayerPrefs.GetString("_level"));
        bool bGame = JFPlayerData.Instance.startGame(_type, nUnit, nLev, t_hasCastEnergy);
        // Cleared right after use so a later start does not reuse an energy payment.
        t_hasCastEnergy = false;
        
        if (bGame)
        {
            _bStartLoad = true;
            showStopTouch();
            setStartEnable(false);
            float nBossTime = 2.5f;

            // A map time of -1 becomes 1 before it is saved.
            if (nMapTime == -1)
            {
                nMapTime = 1;
            }
            PlayerPrefs.SetInt("_MapTime", nMapTime);
            PlayerPrefs.SetInt("_unit", nUnit);

            // Scene choice: main unit 1 before level 6 uses Scene_KillMap, daily uses Scene_Daily
            // only for the rafal gun, and kill levels 0-10, 14-16 and 28 use Scene_KillMap_2.
            // Every other case uses "Scene_" plus the unit, so a money run on unit 3 loads
            // Scene_3.
            if (_type == MapType.MainMap && nUnit == 1 && nLev < 6)
            {
                g_LoadName._LoadName = "Scene_KillMap";
            }
            else if (_type == MapType.DailyMap)
            {
                if (JFPlayerData.Instance.getDailyGun().m_gunType == (int)gunType.rafal)
                {
                    g_LoadName._LoadName = "Scene_Daily";
                }
                else
                {
                    g_LoadName._LoadName = "Scene_KillMap";
                }
            }
            else if (_type == MapType.KillMap)
            {
                if (_KillLevel < 11 || (_KillLevel > 13 && _KillLevel < 17) || _KillLevel == 28)
                {
                    g_LoadName._LoadName = "Scene_KillMap_2";
                }
                else
                {
                    g_LoadName._LoadName = "Scene_KillMap";
                }
            }
            else
            {
                g_LoadName._LoadName = "Scene_" + nUnit.ToString();
            }
            PlayerPrefs.SetInt("_typeIn", (int)_type);//供下次进入直接进入加载场景用

            // Builds the mission id and label for the analytics calls below, mostly as
            // region-type-level. Daily and snip runs also drop the 2.5 s delay before loading to
            // zero.
            string str = string.Empty;
            string str2 = string.Empty;
            switch (_type)
            {
                case MapType.MainMap:
                    {
                        str = JFPlayerData.Instance.getStartGameReg() + "-" + (int)JFPlayerData.Instance.getStartGameType() + "-" + JFPlayerData.Instance.getStartGameLevel();
                        str2 = "0主线任务 " + JFPlayerData.Instance.getStartGameReg() + "-" + JFPlayerData.Instance.getStartGameLevel();

                    }
                    break;
                case MapType.DailyMap:
                    {
                        str = JFPlayerData.Instance.getStartGameReg() + "-" + 4;
                        str2 = "1每日试枪 " + JFPlayerData.Instance.getStartGameReg();
                        nBossTime = 0f;
                    }
                    break;
                case MapType.MoneyMap:
                    {
                        str = JFPlayerData.Instance.getStartGameReg() + "-" + (int)JFPlayerData.Instance.getStartGameType() + "-" + JFPlayerData.Instance.getStartGameLevel();
                        str2 = "2悬赏任务 " + JFPlayerData.Instance.getStartGameReg() + "-" + JFPlayerData.Instance.getStartGameLevel();
                    }
                    break;
                case MapType.KillMap:
                    {
                        str = 1 + "-" + (int)JFPlayerData.Instance.getStartGameType() + "-" + JFPlayerData.Instance.getStartGameLevel();
                        str2 = "3狂暴任务 " + JFPlayerData.Instance.getStartGameLevel();

                    }
                    break;
                case MapType.SnipMap:
                    {
                        str = JFPlayerData.Instance.getStartGameReg() + "-" + (int)JFPlayerData.Instance.getStartGameType() + "-" + JFPlayerData.Instance.getStartGameLevel();
                        str2 = "4暗杀任务 " + JFPlayerData.Instance.getStartGameReg() + "-" + JFPlayerData.Instance.getStartGameLevel();
                        nBossTime = 0f;
                    }
                    break;
            }

            TDGAMission.OnBegin(str);
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add(str, str2);
            TalkingDataGA.OnEvent("GameLevel", dict);


            switch (_type)
            {
                case MapType.MainMap:
                    {
                        string eventID = "erzhan_checkpoint";
                        string properties = string.Format("{0}_{1}", JFPlayerData.Instance.getStartGameReg(), JFPlayerData.Instance.getStartGameLevel());
                        UmengManager.Event(eventID, properties);
                    }
                    break;
                case MapType.DailyMap:
                    {
                        UmengManager.Event("erzhan_2");
                    }
                    break;
                case MapType.MoneyMap:
                    {
                        UmengManager.Event("erzhan_5");
                    }
                    break;
                case MapType.KillMap:
                    {
                        UmengManager.Event("erzhan_3");
                    }
                    break;
                case MapType.SnipMap:
                    {
                        UmengManager.Event("erzhan_4");
                    }
                    break;
            }
            // Loading waits nBossTime seconds: 2.5 s for main, money and kill runs, none for daily
            // and snip.
            StartCoroutine(StartLoad(nBossTime));
        }
        else
        {
            // A start refused by startGame opens the energy prompt.
            UIS_EnergyTishi();
        }
    }

    /// <summary>
    /// After the delay it hides the start and top panels and loads LoadingScene, which reads the
    /// preferences saved above.
    /// </summary>
    IEnumerator StartLoad(float time)
    {
        yield return new WaitForSeconds(time);
        m_StartPanelObj.SetActive(false);
        m_TopPanelObj.SetActive(false);
        Application.LoadLevel("LoadingScene");
    }

    //切换地图
    public void UIS_MainTaskItem()   //主线任务
    {
        // Sets the mode before the unit check, so an unset unit still changes _type. Below, the
        // main-task panel, finished notice and lock notice are shown according to the unit against
        // MapRegion, and every other mode's panel is hidden.
        _type = MapType.MainMap;
        int nUnit = m_MapSwitch.unit;
		if(nUnit == -1)
		{
			return;
		}

        // Main task panel: the viewed unit is the player's region, MapPrimary is within that
        // region's job count, and the region is not the last one.
        if (m_mainJobStartObj != null && nUnit == JFPlayerData.Instance.MapRegion && JFPlayerData.Instance.MapPrimary <= TSingleton<MapManage>.Instance.m_map[nUnit - 1].m_mainJob.Length 
            && JFPlayerData.Instance.MapRegion != _Max_Unit)
        {
            m_mainJobStartObj.SetActive(true);
            m_mainJobStartObj.GetComponent<MainJobItem>().setInfo(JFPlayerData.Instance.MapRegion - 1);
        }
        else
        {
            m_mainJobStartObj.SetActive(false);
        }

        // Finished notice: an earlier region, or the current one with every main job done. It also
        // hides the start button. For MapRegion 2, unit 1 shows this notice while unit 3 shows the
        // lock below.
        if (m_finishJobStartObj != null && (nUnit < JFPlayerData.Instance.MapRegion || (nUnit == JFPlayerData.Instance.MapRegion 
            && JFPlayerData.Instance.MapPrimary > TSingleton<MapManage>.Instance.m_map[nUnit - 1].m_mainJob.Length)))
        {
            m_finishJobStartObj.SetActive(true);
            m_StartBtnObj.SetActive(false);
            m_finishJobStartObj.GetComponent<FinishJobItem>().showInfo(0, "    [85E6FF]主线任务已完成[-]");
        }
        else
        {
            m_StartBtnObj.SetActive(true);
            m_finishJobStartObj.SetActive(false);
        }

        // Locked: a unit beyond the player's region, or the last region once the player has
        // reached it.
        if (m_lockJobStartObj != null && (nUnit > JFPlayerData.Instance.MapRegion 
            || (nUnit == _Max_Unit && JFPlayerData.Instance.MapRegion == _Max_Unit)))
        {
            m_lockJobStartObj.SetActive(true);
            m_lockJobStartObj.GetComponent<LockJobItem>().setInfo(nUnit);
        }
        else {
            m_lockJobStartObj.SetActive(false);
        }

        if (m_killJobStartObj != null)
        {
            m_killJobStartObj.SetActive(false);
        }

        if (m_snipJobStartObj != null)
        {
            m_snipJobStartObj.SetActive(false);
        }

        if (m_dailyJobStartObj != null)
        {
            m_dailyJobStartObj.SetActive(false);
        }

        if (m_moneyJobStartObj != null)
        {
            m_moneyJobStartObj.SetActive(false);
        }

        //btn Sprite
        setStartEnable(true);
    }

    /// <summary>
    /// Money tasks open after main level 11 of region 1; before that a type-1 message explains the
    /// condition and nothing changes.
    /// </summary>
    public void UIS_MoneyTaskItem()   //金币任务
    {
        if (JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary < 11)
        {
            ShowMessage(1, "开启条件：完成主线任务1-11关，破坏敌人火车运输的全部物资。");
            return;
        }
        _type = MapType.MoneyMap;
		int nUnit = m_MapSwitch.unit;
		if(nUnit == -1)
		{
			return;
		}
		// getMoneyMap returns a one-based level for the unit, stored zero-based.
		_MoneyLevel = JFPlayerData.Instance.getMoneyMap(nUnit) - 1;

        if (m_lockJobStartObj != null && (nUnit > JFPlayerData.Instance.MapRegion 
            || (nUnit == _Max_Unit && JFPlayerData.Instance.MapRegion == _Max_Unit)))
        {
            m_lockJobStartObj.SetActive(true);
            m_lockJobStartObj.GetComponent<LockJobItem>().setInfo(nUnit);
        }
        else {
            m_lockJobStartObj.SetActive(false);
        }

        if (m_mainJobStartObj != null)
        {
            m_mainJobStartObj.SetActive(false);
        }

        if (m_killJobStartObj != null)
        {
            m_killJobStartObj.SetActive(false);
        }

        if (m_snipJobStartObj != null)
        {
            m_snipJobStartObj.SetActive(false);
        }

        if (m_dailyJobStartObj != null)
        {
            m_dailyJobStartObj.SetActive(false);
        }

        // The money panel shows for any unlocked unit except the last region once the player is
        // there.
        if (m_moneyJobStartObj != null && nUnit <= JFPlayerData.Instance.MapRegion)
        {
            if (JFPlayerData.Instance.MapRegion != _Max_Unit || (JFPlayerData.Instance.MapRegion == _Max_Unit && nUnit != _Max_Unit))
            {
                m_moneyJobStartObj.SetActive(true);
                m_moneyJobStartObj.GetComponent<MoneyJobItem>().setInfo(nUnit - 1, _MoneyLevel);
            }
            else
            {
                m_moneyJobStartObj.SetActive(false);
            }
        }
        else
        {
            m_moneyJobStartObj.SetActive(false);
        }

        if (m_finishJobStartObj != null)
        {
            if (m_finishJobStartObj.activeSelf)
            {
                m_finishJobStartObj.SetActive(false);
            }
        }

        //btn Sprite
        setStartEnable(true);
    }

    /// <summary>
    /// Opens the task-unlock popup and sets the popup gate itself; the popup clears it through
    /// UICallBack.
    /// </summary>
    public void showBuyUnlock()
    {
        isShow();
        if (m_UI_taskUnlockObj == null)
        {
            m_UI_taskUnlockObj = Instantiate(m_taskUnlockObj, Vector3.zero, Quaternion.identity) as GameObject;
            m_UI_taskUnlockObj.transform.parent = m_UIRoot;
            m_UI_taskUnlockObj.transform.localScale = Vector3.one;
            m_UI_taskUnlockObj.transform.localPosition = Vector3.zero;
        }
        _GameFuc.ObjSetActive(m_UI_taskUnlockObj, true);
        m_UI_taskUnlockObj.GetComponent<UnlockTask>().m_endCallBack = UICallBack;
    }

    /// <summary>
    /// Kill mode needs region 1 past main level 14. It opens on the current challenge
    /// (MapZhongjiChallenge minus one), swaps the map panel for the kill-task panel, and sets
    /// screen code 6.
    /// </summary>
    public void UIS_KillTaskItem()      // 狂暴任务
    {
        if (JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary <= 14)
        {
            ShowMessage(1, "开启条件：完成主线任务1-14，击毙敌军狙击手。");
            return;
        }

        _type = MapType.KillMap;

        UIS_KillTaskSet(JFPlayerData.Instance.MapZhongjiChallenge - 1);
        m_killTaskManage.moveToChallange();

        JFPlayerData.Instance.m_playerInScene = GameScene.KillTaskScene;
        m_SwitchPanelObj.SetActive(false);
        m_KillTaskPanelObj.SetActive(true);
        _GameFuc.ObjSetActive(m_UI_KillTaskAwardObj, false);
        _GameFuc.ObjSetActive(m_UI_EnergyTishiObj, false);
        m_StartPanelObj.SetActive(true);
        m_MapSwitch.gameObject.SetActive(false);
        GunShowObj.SetActive(false);
        m_killShowAward.init();

        m_StartBtnObj.SetActive(true);
        _PanelNow = 6;
	}
	/// <summary>
	/// Selects a zero-based kill level and shows only the kill-task panel. The start button is
	/// enabled only for levels below MapZhongjiChallenge: at 3, levels 0 to 2 are playable and 3
	/// and up are disabled.
	/// </summary>
	public void UIS_KillTaskSet(int level)
	{
		m_backButton.setBack();
		_KillLevel = level;
		if(m_mainJobStartObj != null) 
		{
			m_mainJobStartObj.SetActive(false);
		}
		if(m_killJobStartObj != null)
		{
			m_killJobStartObj.SetActive(true);
			m_killJobStartObj.GetComponent<KillJobItem>().setInfo(level);
		}

        if (m_snipJobStartObj != null)
        {
            m_snipJobStartObj.SetActive(false);
        }

        if (m_dailyJobStartObj != null)
        {
            m_dailyJobStartObj.SetActive(false);
        }

        if (m_moneyJobStartObj != null)
        {
            m_moneyJobStartObj.SetActive(false);
        }

        if (m_finishJobStartObj != null)
        {
            if (m_finishJobStartObj.activeSelf)
            {
                m_finishJobStartObj.SetActive(false);
            }
        }

        if (_KillLevel < JFPlayerData.Instance.MapZhongjiChallenge)
        {
            //btn Sprite
            setStartEnable(true);
        }
        else
        {
            setStartEnable(false);
        }
    }
    /// <summary>
    /// Until guide step 18 is done, snip mode needs a sniper gun of damage 134 or more, either the
    /// main gun or the other gun; otherwise a type-3 message explains the condition.
    /// </summary>
    public void UIS_SnipTaskItem()      // 暗杀任务
    {
        if (JFPlayerData.Instance.getGuideByIndex(18) == 0)
        {
            
            if ((JFPlayerData.Instance.getMainGun().Damage < 134 || JFPlayerData.Instance.getMainGun().GunType != (int)gunType.GunSnip)
                &&(JFPlayerData.Instance.getOhterGun() == null || JFPlayerData.Instance.getOhterGun().Damage < 134 || JFPlayerData.Instance.getOhterGun().GunType != (int)gunType.GunSnip))
            {
                ShowMessage(3, "狙杀敌军BOSS，获得巨量银币奖励。狙击枪火力达到134即刻解锁。");
                return;
            }
        }
		GunShowObj.SetActive(false);
        _type = MapType.SnipMap;
        if (m_mainJobStartObj != null)
        {
            m_mainJobStartObj.SetActive(false);
        }
        int nUnit = m_MapSwitch.unit;
        if (nUnit == -1)
        {
            return;
        }
        // Same finished and locked tests as the main task, counted in MapBlackOps against the
        // region's snip jobs.
        if (m_finishJobStartObj != null && (nUnit < JFPlayerData.Instance.MapRegion || (nUnit == JFPlayerData.Instance.MapRegion
            && JFPlayerData.Instance.MapBlackOps > TSingleton<MapManage>.Instance.m_map[nUnit - 1].m_snipJob.Length)))
        {
            m_finishJobStartObj.SetActive(true);
            m_StartBtnObj.SetActive(false);
            m_finishJobStartObj.GetComponent<FinishJobItem>().showInfo(3, "    [85E6FF]暗杀行动已完成[-]");
        }
        else
        {
            m_StartBtnObj.SetActive(true);
            m_finishJobStartObj.SetActive(false);
        }

        if (m_lockJobStartObj != null && (nUnit > JFPlayerData.Instance.MapRegion 
            || (nUnit == _Max_Unit && JFPlayerData.Instance.MapRegion == _Max_Unit)))
        {
            m_lockJobStartObj.SetActive(true);
            m_lockJobStartObj.GetComponent<LockJobItem>().setInfo(nUnit);
        }
        else {
            m_lockJobStartObj.SetActive(false);
        }

        if (m_killJobStartObj != null)
        {
            m_killJobStartObj.SetActive(false);
        }

        if (m_snipJobStartObj != null && nUnit == JFPlayerData.Instance.MapRegion
            && JFPlayerData.Instance.MapBlackOps <= TSingleton<MapManage>.Instance.m_map[nUnit - 1].m_snipJob.Length
            && JFPlayerData.Instance.MapRegion != _Max_Unit)
        {
            m_snipJobStartObj.SetActive(true);
            m_snipJobStartObj.GetComponent<BossJobItem>().setInfo(JFPlayerData.Instance.MapRegion - 1);
        }
        else
        {
            m_snipJobStartObj.SetActive(false);
        }

        if (m_dailyJobStartObj != null)
        {
            m_dailyJobStartObj.SetActive(false);
        }

        if (m_moneyJobStartObj != null)
        {
            m_moneyJobStartObj.SetActive(false);
        }

        // The start button is disabled when the boss panel reports that requirements are not met.
        bool nIsMoneyNoEnough = m_snipJobStartObj.GetComponent<BossJobItem>().getNotEnough();
        if (nIsMoneyNoEnough)
        {
            //btn Sprite			
            setStartEnable(false);
        }
        else
        {
            //btn Sprite			
            setStartEnable(true);
        }
    }
    //试枪
    public void UIS_DailyTaskItem()
    {
        // Daily trial view: hides the other modes' panels and shows the daily panel for any
        // unlocked unit except the last region once reached. The start button is always enabled.
        _type = MapType.DailyMap;
        int nUnit = m_MapSwitch.unit;
        if (nUnit == -1)
        {
            return;
        }
        if (m_mainJobStartObj != null)
        {
            m_mainJobStartObj.SetActive(false);
        }

        if (m_lockJobStartObj != null && (nUnit > JFPlayerData.Instance.MapRegion 
            || (nUnit == _Max_Unit && JFPlayerData.Instance.MapRegion == _Max_Unit)))
        {
            m_lockJobStartObj.SetActive(true);
            m_lockJobStartObj.GetComponent<LockJobItem>().setInfo(nUnit);
        }
        else {
            m_lockJobStartObj.SetActive(false);
        }

        if (m_killJobStartObj != null)
        {
            m_killJobStartObj.SetActive(false);
        }

        if (m_snipJobStartObj != null)
        {
            m_snipJobStartObj.SetActive(false);
        }

        if (m_dailyJobStartObj != null && nUnit <= JFPlayerData.Instance.MapRegion
            &&(JFPlayerData.Instance.MapRegion != _Max_Unit || (JFPlayerData.Instance.MapRegion == _Max_Unit
            && nUnit != _Max_Unit)))
        {
            m_dailyJobStartObj.SetActive(true);
            m_dailyJobStartObj.GetComponent<DailyJobItem>().setInfo();
        }
        else
        {
            m_dailyJobStartObj.SetActive(false);
        }

        if (m_moneyJobStartObj != null)
        {
            m_moneyJobStartObj.SetActive(false);
        }

        if (m_finishJobStartObj != null)
        {
            if (m_finishJobStartObj.activeSelf)
            {
                m_finishJobStartObj.SetActive(false);
            }
        }

        setStartEnable(true);
    }
    
    /// <summary>
    /// Handles the start button. In daily mode it opens the trial-gun view after a rewarded video,
    /// or directly when AdsManager.TryGun is set. In other modes it checks the panel's
    /// requirements, then starts the run or, in snip mode, pays energy and goes to the boss view.
    /// </summary>
    public void UIS_ShowAttrNotEnough()
    {
        Debug.Log("UIS_ShowAttrNotEnough");
        if (_type == MapType.DailyMap)   // 首页“试枪”
        {

            // 播放激励广告
            AdsManager.ShowVideoAds(eAdPos.trygun, 
                () => {
                    // Body of the callback given to ShowVideoAds: castEnterDailyNum spends one
                    // daily entry, and when it succeeds the trial-gun view opens and the start
                    // button is disabled; otherwise a type-4 message reports no entries left.
                    if (JFPlayerData.Instance.castEnterDailyNum())
                    {
                        m_dailyMapGunObj.SetActive(true);
                        JFPlayerData.Instance.m_playerInScene = GameScene.DailyGunShowScene;
                        m_dailyMapGunObj.GetComponent<DailyGunShow>().setInfo();
                        setStartEnable(false);
                    }
                    else
                    {
                        ShowMessage(4, StringManage.str_alert_lowDailyEnter);
                    }
                    }
                );

           // When TryGun is set, the same steps run right away, independent of the callback above.
           if (AdsManager.TryGun)
            {
                // 试枪逻辑
                if (JFPlayerData.Instance.castEnterDailyNum())
                {
                    m_dailyMapGunObj.SetActive(true);
                    JFPlayerData.Instance.m_playerInScene = GameScene.DailyGunShowScene;
                    m_dailyMapGunObj.GetComponent<DailyGunShow>().setInfo();
                    setStartEnable(false);
                }
                else
                {
                    ShowMessage(4, StringManage.str_alert_lowDailyEnter);
                }
            }
        }
        else  // 其他入口试枪同进
        {
            bool nIsMoneyNoEnough = false;
            // Each mode asks its own panel whether requirements are short. Kill mode never reports
            // a shortfall, and any other mode falls through with false.
            switch (_type)
            {
                case MapType.MainMap: { nIsMoneyNoEnough = m_mainJobStartObj.GetComponent<MainJobItem>().getNotEnough(); } break;
                case MapType.KillMap: { nIsMoneyNoEnough = false; } break;
                case MapType.MoneyMap: { nIsMoneyNoEnough = m_moneyJobStartObj.GetComponent<MoneyJobItem>().getNotEnough(); } break;
                case MapType.SnipMap: { nIsMoneyNoEnough = m_snipJobStartObj.GetComponent<BossJobItem>().getNotEnough(); } break;
            }

            if (nIsMoneyNoEnough)
            {
                // The MapType value, cast to int, is passed as the message type.
                UIS_ShowAttrMessage((int)_type);
            }
            else
            {

                // Snip runs pay energy before the boss view. On failure the energy prompt opens;
                // on success input is blocked and ToBossItem continues 3 seconds later.
                if (_type == MapType.SnipMap)
                {
                    if (!JFPlayerData.Instance.castSnipEnergy())
                    {
                        UIS_EnergyTishi();
                        t_hasCastEnergy = false;
                    }
                    else
                    {
                        showStopTouch();
                        setStartEnable(false);
                        StartCoroutine(ToBossItem());
                    }
                }
                else
                {
                    UIS_StartGameItem();
                }
            }
        }
      
    }
	
	/// <summary>
	/// Shows the requirement popup. Any message containing the network word is replaced by a fixed
	/// placeholder text. The popup and its manager are created and wired once, and later calls
	/// reuse them.
	/// </summary>
	public void UIS_ShowAttrMessage(int nType,string strMes = "")
	{
		if(strMes.Contains("网络"))
		{
			strMes = "功能暂未开启，敬请期待";
		}
		
		if(m_UI_attrNotEnough == null)
        {
            m_UI_attrNotEnough = Instantiate(m_attrNotEnough, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_attrNotEnough.transform);
		}
		
		_GameFuc.ObjSetActive(m_UI_attrNotEnough, true);
		
		if( _AttrNotEnoughManage == null)
		{
			_AttrNotEnoughManage = m_UI_attrNotEnough.GetComponent<AttrNotEnoughManage>();
			_AttrNotEnoughManage.m_enter = m_attrNotEnoughManage;
		}
        _AttrNotEnoughManage.showMessage(nType,strMes);
	}
	private AttrNotEnoughManage _AttrNotEnoughManage;

    /// <summary>
    /// Opens the seven-day popup, sets the gate, and hands UICallBack as its end callback.
    /// </summary>
    public void UIS_SevenDay()
    {
        if (m_UI_SevenDay == null)
        {
            m_UI_SevenDay = Instantiate(m_SevenDay, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_SevenDay.transform);
        }

        _GameFuc.ObjSetActive(m_UI_SevenDay, true);

        if (_SevenDayUI == null)
        {
            _SevenDayUI = m_UI_SevenDay.GetComponent<SevenDayUI>();
        }

        m_isShow = true;
        _SevenDayUI.showDay();
        _SevenDayUI.m_endCallBack = UICallBack;
    }

    /// <summary>
    /// The settings prefab is chosen only when the popup is first created, so the choice is fixed
    /// for the scene.
    /// </summary>
    public void UIS_Setting()
    {
        m_isShow = true;
        if (m_UI_setting == null)
        {
            // m_settingdx is used only when the channel string equals the constant and the
            // constant equals the literal; any other case uses m_setting.
            if (Global.strChannelVersion.Equals(Global.CHANNEL_ACTIVED_CHINATELECOM)&&"SANWANG".Equals(Global.CHANNEL_ACTIVED_CHINATELECOM))
            {
                m_UI_setting = Instantiate(m_settingdx, Vector3.zero, Quaternion.identity) as GameObject;
            }
            else
            {
                m_UI_setting = Instantiate(m_setting, Vector3.zero, Quaternion.identity) as GameObject;
            }
            UIParentReset(m_UI_setting.transform);
        }

        _GameFuc.ObjSetActive(m_UI_setting, true);
        if (_SettingManage == null)
        {
            _SettingManage = m_UI_setting.GetComponent<SettingManage>();
        }
        _SettingManage.m_endCallBack = UICallBack;
    }

    /// <summary>
    /// After 3 seconds it opens the boss view and lifts the touch blocker set in
    /// UIS_ShowAttrNotEnough.
    /// </summary>
    IEnumerator ToBossItem()
    {
        yield return new WaitForSeconds(3f);
        UIS_ToBossItem();
        closeStopTouch();
    }
    //进入狙杀
    private void UIS_ToBossItem()
    {
        // Energy was already paid by castSnipEnergy, so the flag makes the next UIS_StartGameItem
        // pass true to startGame. The view hides the main panels and the top bar, then opens the
        // boss popup.
        t_hasCastEnergy = true;
        JFPlayerData.Instance.m_playerInScene = GameScene.SnipTaskScene;
        GunShowObj.SetActive(false);
		m_StartPanelObj.SetActive(false);
        _GameFuc.ObjSetActive(m_UI_AchievementPanelObj, false);
		m_GunBasicObj.SetActive(false);
		m_GunUpdatePanelObj.SetActive(false);
		m_GunChangePanelObj.SetActive(false);
        _GameFuc.ObjSetActive(m_UI_ShopPanelObj, false);
        m_TopPanelObj.SetActive(false);

		if(m_UI_BossShowObj == null)
		{
			m_UI_BossShowObj = Instantiate(m_BossShowObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_BossShowObj.transform);
		}
		
        _GameFuc.ObjSetActive(m_UI_BossShowObj, true);
        UmengManager.Event("erzhan_4");
    }


    //进入狂暴奖励界面
    public void UIS_KillTaskAwardItem()
    {
        // Opens the kill-task award list over a hidden start panel, refreshes the grid and sets
        // code 7, so Back returns to the kill task.
        m_gunName.SetActive(false);
        m_StartPanelObj.SetActive(false);
        _GameFuc.ObjSetActive(m_UI_ShopPanelObj, false);
        _GameFuc.ObjSetActive(m_UI_RankingObj, false);

        if (m_UI_KillTaskAwardObj == null)
        {
            m_UI_KillTaskAwardObj = Instantiate(m_KillTaskAwardObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_KillTaskAwardObj.transform);
        }

        _GameFuc.ObjSetActive(m_UI_KillTaskAwardObj, true);

        if (_KillTaskAwardGrid == null)
        {
            _KillTaskAwardGrid = m_UI_KillTaskAwardObj.GetComponentInChildren<KillTaskAwardGrid>();
        }
        _KillTaskAwardGrid.showInfo();

        JFPlayerData.Instance.m_playerInScene = GameScene.KillTaskAwardScene;

        _PanelNow = 7;
        UmengManager.Event("erzhan_13");
    }

    /// <summary>
    /// Same award screen reached from elsewhere. Code 8 replaces the 7 set inside, so Back goes to
    /// the map/start panel.
    /// </summary>
    public void UIS_KillTaskAwardIten2()
    {
        m_backButton.setBack();
        UIS_KillTaskAwardItem();
        _GameFuc.ObjSetActive(m_UI_AchievementPanelObj, false);
        _PanelNow = 8;
    }


	/// <summary>
	/// Opens the energy prompt, sets the gate and hides the ranking screen underneath.
	/// </summary>
	public void UIS_EnergyTishi()
	{
		m_isShow = true;
		if(m_UI_EnergyTishiObj == null)
		{
			m_UI_EnergyTishiObj=Instantiate(m_EnergyTishiObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_EnergyTishiObj.transform);
		}
        _GameFuc.ObjSetActive(m_UI_RankingObj, false);

        _GameFuc.ObjSetActive(m_UI_EnergyTishiObj, true);
        m_UI_EnergyTishiObj.GetComponentInChildren<EnergyTishiManage>().m_endCallBack = UICallBack;
	}

	
	/// <summary>
	/// Destroys any TweenColor on the button first, so a running colour tween cannot overwrite the
	/// colour. It then shows the button black and unclickable, or white and clickable.
	/// </summary>
	private void setStartEnable(bool isEnable)
	{
		TweenColor tempT = m_StartBtnObj.GetComponent<TweenColor>(); 
		if(tempT != null){Destroy(tempT);}
		if(!isEnable)
		{
			_startBtnSprite.color = new Color(0,0,0,1);
			_startBtn.enabled = false;
		}
		else
		{
			_startBtnSprite.color = new Color(1,1,1,1);
			_startBtn.enabled = true;
		}
	}
	
	/// <summary>
	/// Shows the daily start button in daily mode and the regular one otherwise.
	/// </summary>
	private void ChangeStartBtnState()
	{
		if(_type == MapType.DailyMap)
		{
			m_StartBtnDaily.SetActive(true);
			m_StartBtnObj.SetActive(false);
		}
		else
		{
			m_StartBtnDaily.SetActive(false);
			m_StartBtnObj.SetActive(true);
		}	
	}
    /// <summary>
    /// Shows the shared message popup. nSwitch picks the button layout and nMoneyType is passed
    /// with the text. Text containing the network-error phrase is replaced by a placeholder.
    /// </summary>
    public void ShowMessage(int nSwitch, string str, int nMoneyType = 0)
    {
        if (str.Contains("网络错误"))
        {
            str = "功能暂未开启，敬请期待";
        }

		if(m_UI_ShowMessage == null)
		{
			m_UI_ShowMessage=Instantiate(m_ShowMessage, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_ShowMessage.transform);
		}
		
        _GameFuc.ObjSetActive(m_UI_ShowMessage, true);
		
		if(_showMessage == null)
		{
            _showMessage=m_UI_ShowMessage.GetComponent<ShowMessage>();
		}
		_showMessage.switchButton(nSwitch);
		_showMessage.setString(str, nMoneyType);
    }
	
	/// <summary>
	/// Creates the new-map popup on first use and shows it; showAllAlert sets its content
	/// afterwards.
	/// </summary>
	private void ShowHaiqing_1()
	{
        if (m_UI_HaiqingTishiObj == null)
        {
            m_UI_HaiqingTishiObj = Instantiate(m_HaiqingTishiObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_HaiqingTishiObj.transform);
        }
        _GameFuc.ObjSetActive(m_UI_HaiqingTishiObj, true);
    }

    private HasGunGetGoodsManage _GunGetGoods;

    /// <summary>
    /// Only ids 1 to 5 are shown; any other id returns without effect. The end callback is set
    /// once, when the manager is first fetched.
    /// </summary>
    public void hasGunShowGetGoods(int id)
    {
        if (id < 1 || id > 5)
        {
            return;
        }
        _GameFuc.ObjSetActive(m_HasGunObj, true);

        if (_GunGetGoods == null)
        {
            _GunGetGoods = m_HasGunObj.GetComponent<HasGunGetGoodsManage>();
            _GunGetGoods.m_endCallBack = UICallBack;
        }

        _GunGetGoods.showGetGoods(id);
    }
    
    /// <summary>
    /// Credits each listed item to the player; getGoods is passed goodsType + 1, so type 0 is
    /// credited as 1.
    /// </summary>
    public void GiveGoods(System.Collections.Generic.List<GoodsInfo> list)
    {

        int[] goods = new int[list.Count];
        int[] nums = new int[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            goods[i] = (int)list[i].goodsType;
            nums[i] = list[i].goodsNum;
            JFPlayerData.Instance.getGoods(goods[i] + 1, nums[i], string.Empty);
        }
    }

    /// <summary>
    /// Sets the gate, then shows either a gun reward or an item list. With ntype 2, nums[0] is the
    /// gun type and nums[1] the gun id, and goods is not read.
    /// </summary>
    public void showGetGoods(int[] goods,int[] nums,int ntype = 0)
    {
        m_isShow = true;
        if (ntype == 2)
        {
            showGetGoodsGun(nums[0], nums[1]);
        }
        else
        {
		    showGetGoods(goods,nums,ntype,null);
        }
	}

    public void showGameList()
    {
    }

    private GameListManage _GameListManage;

    /// <summary>
    /// Attaches the game list under the jump button found by path, scaled to the button width: a
    /// 140-pixel button gives scale 2. It sits 120 units above the button.
    /// </summary>
    private void gameListInstant()
    {
        if (m_UI_GameListObj == null)
        {
            m_UI_GameListObj = Instantiate(m_GameListObj, Vector3.zero, Quaternion.identity) as GameObject;
            UISprite tempSprite = m_UIRoot.FindChild("StartPanels/Switch_Panel/LiBaoPanel/jumpBtn").GetComponent<UISprite>();
            m_UI_GameListObj.transform.parent = tempSprite.transform;
            m_UI_GameListObj.transform.localScale = Vector3.one * (tempSprite.width / 70.0f);
            m_UI_GameListObj.transform.localPosition = new Vector3(0, 120, 0);	

        }
        GameFunc.getInstance.ObjSetActive(m_UI_GameListObj, true);
        if (_GameListManage == null)
        {
            _GameListManage = m_UI_GameListObj.GetComponentInChildren<GameListManage>();
        }

    }

    private GetGoodsManage _GetGoodsManage;

	public void showGetGoods(int[] goods,int[] nums, int ntype, Texture tex)
	{
        if (m_UI_GetGoodsObj == null)
        {
            m_UI_GetGoodsObj = Instantiate(m_GetGoodsObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_GetGoodsObj.transform);
        }
        GameFunc.getInstance.ObjSetActive(m_UI_GetGoodsObj, true);
		if(_GetGoodsManage == null)
		{
            _GetGoodsManage = m_UI_GetGoodsObj.GetComponentInChildren<GetGoodsManage>();
		}
        _GetGoodsManage.setGoods(goods, nums, ntype, tex);		
	}

    private GetGoodsGun _GetGoodsGunManage;

	/// <summary>
	/// Shows the gun reward popup and updates the gun view. Type and id arrive one-based and
	/// buyOrUpdate receives them zero-based.
	/// </summary>
	public void showGetGoodsGun(int nGunType,int nGunId)
	{
        _GameFuc.ObjSetActive(m_GetGoodsGunObj, true);
        if (_GetGoodsGunManage == null)
		{
            _GetGoodsGunManage = m_GetGoodsGunObj.GetComponent<GetGoodsGun>();
		}
        _GetGoodsGunManage.showInfo(nGunType, nGunId);

        m_showGun.m_changInfo.buyOrUpdate(nGunType - 1, nGunId - 1);
	}

    /// <summary>
    /// Opens the gift-pack panel after openLiBao. Inside the shop, the panel's buttons are hidden.
    /// </summary>
    public void UIS_LiBaoItem()
    {
        AdsManager.ShowBannerAds();
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("LiBaoItem", "点开礼包界面");
        TalkingDataGA.OnEvent("InSwitchSence", dict);

        JFPlayerData.Instance.openLiBao();
        if (m_UI_LiBaoPanelObj == null)
        {
            m_UI_LiBaoPanelObj = Instantiate(m_LiBaoPanelObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_LiBaoPanelObj.transform);
        }

        _GameFuc.ObjSetActive(m_UI_LiBaoPanelObj, true);

        if (_LibaoManage == null)
        {
            _LibaoManage = m_UI_LiBaoPanelObj.GetComponent<LibaoManage>();
        }

        if (JFPlayerData.Instance.m_playerInScene == GameScene.ShopScene)
        {
            _LibaoManage.hideButton();
        }
        _LibaoManage.clickInit();
    }

    //弹出窗购买礼包

    public void JF_UIS_PopBuy_YueKa()
    {
        // Monthly-card purchase popup, type 0; the gold and silver variants below use types 1 and
        // 2.
        UmengManager.Event("erzhan_8");
        AdsManager.ShowBannerAds();
        JF_PopBuy(0);
    }

    public void JF_UIS_PopBuy_Jin()
    {
        AdsManager.ShowBannerAds();
        JF_PopBuy(1);
    }

    public void JF_UIS_PopBuy_Yin()
    {
        AdsManager.ShowBannerAds();
        JF_PopBuy(2);
    }

    /// <summary>
    /// Creates the purchase popup on first use and shows the variant for type.
    /// </summary>
    public void JF_PopBuy(int type)
    {
        if (m_UI_JFPopBuyObj == null)
        {
            m_UI_JFPopBuyObj = Instantiate(m_JFPopBuyPanelObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_JFPopBuyObj.transform);
        }

        GameFunc.getInstance.ObjSetActive(m_UI_JFPopBuyObj, true);

        if (m_JFPopPay == null)
        {
            m_JFPopPay = m_UI_JFPopBuyObj.GetComponent<JFPopPay>();
        }
        m_JFPopPay.ShowByType(type);
    }
    
    
    //弹出窗购买燃油商品
    public void JF_UIS_LiBaoRongYuItem()
    {
        AdsManager.ShowBannerAds();
		UmengManager.Event("erzhan_7");
        JF_BuyProps(5, true);
    }

    /// <summary>
    /// Shows the buy panel: id 5 sets the standard alert and id 6 the limited-time alert. Any other
    /// id only shows the panel.
    /// </summary>
    void JF_BuyProps(int nId, bool bstart = false)
    {
        if (m_UI_BuyPanelObj == null)
        {
            m_UI_BuyPanelObj = Instantiate(m_BuyPanelObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_BuyPanelObj.transform);
        }

        GameFunc.getInstance.ObjSetActive(m_UI_BuyPanelObj, true);

        if (m_BuyPanelManage == null)
        {
            m_BuyPanelManage = m_UI_BuyPanelObj.GetComponent<BuyItemManage>();
        }
        if (nId == 5)
        {
            m_BuyPanelManage.setAlert();
        }
        if (nId == 6)
        {
            m_BuyPanelManage.setAlertXianshi();
        }
    }
    //弹出窗购买限时礼包
    public void JF_UIS_LibaoXianshi()
    {
		UmengManager.Event("erzhan_9");
        AdsManager.ShowBannerAds();
        JF_BuyProps(6, true);
    }
    /// <summary>
    /// Opens the gift-pack panel and resets it for a click, without the openLiBao and shop checks
    /// of UIS_LiBaoItem.
    /// </summary>
    public void UIS_LiBaoXinShouItem()
    {
        if (m_UI_LiBaoPanelObj == null)
        {
            m_UI_LiBaoPanelObj = Instantiate(m_LiBaoPanelObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_LiBaoPanelObj.transform);
        }

        _GameFuc.ObjSetActive(m_UI_LiBaoPanelObj, true);

        if (_LibaoManage == null)
        {
            _LibaoManage = m_UI_LiBaoPanelObj.GetComponent<LibaoManage>();
        }
        _LibaoManage.clickInit();
    }

    /// <summary>
    /// Creates the gift-pack panel hidden if needed, so a pack's bought state can be set before the
    /// panel is ever shown.
    /// </summary>
    public void SetLiBaoXinShouItem(int nNum, bool bStatus)
    {
        if (m_UI_LiBaoPanelObj == null)
        {
            m_UI_LiBaoPanelObj = Instantiate(m_LiBaoPanelObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_LiBaoPanelObj.transform);
            _GameFuc.ObjSetActive(m_UI_LiBaoPanelObj, false);
        }

        if (_LibaoManage == null)
        {
            _LibaoManage = m_UI_LiBaoPanelObj.GetComponent<LibaoManage>();
        }

        _LibaoManage.setLibaoBuyStatus(nNum, bStatus);
    }

    /// <summary>
    /// Id 1 hides the xinshou button and id 2 the chuji button; other ids change nothing.
    /// </summary>
    public void setLiBaoStatus(int nId)
    {
        if (nId == 1)
        {
            m_xinshou.SetActive(false);
        }
        else if (nId == 2)
        {
            m_chuji.SetActive(false);
        }
    }

	//排行榜的Loading
	public void showLoading()
	{
		// Shared loading overlay, created on first use; UserBackDataUpdate uses it too.
		if(m_UI_LoadingObj == null)
		{
			m_UI_LoadingObj=Instantiate(m_LoadingObj, Vector3.zero, Quaternion.identity) as GameObject;

            UIParentReset(m_UI_LoadingObj.transform);
		}

        _GameFuc.ObjSetActive(m_UI_LoadingObj, true);
	}

	public void closeLoading()
	{
        _GameFuc.ObjSetActive(m_UI_LoadingObj, false);
	}

    /// <summary>
    /// Ranking needs the FouceLogin flag; without it a network-error message is shown, which
    /// ShowMessage turns into its placeholder text.
    /// </summary>
    public void UIS_RankingItem()
    {
        if (!JFPlayerData.Instance.FouceLogin)
        {
            ShowMessage(1, "网络错误，请检查网络连接！");
            return;
        }
        m_backButton.setBack();
        if (m_UI_RankingObj == null)
        {
            m_UI_RankingObj = Instantiate(m_RankingObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_RankingObj.transform);
        }

        _GameFuc.ObjSetActive(m_UI_RankingObj, true);
        _PanelNow = 9;
    }

    /// <summary>
    /// Keeps the reward indicator in step with getUserGetStatus, changing it only when the two
    /// differ.
    /// </summary>
    public void UserGetUpdate()
    {
        if (JFPlayerData.Instance.getUserGetStatus() && !m_GetArardObj.activeSelf)
        {
            m_GetArardObj.SetActive(true);
        }
        else if (!JFPlayerData.Instance.getUserGetStatus() && m_GetArardObj.activeSelf)
        {
            m_GetArardObj.SetActive(false);
        }
    }

    /// <summary>
    /// Guards the data restore so it starts once; UserBackDataFinished clears it.
    /// </summary>
    bool bUserBackDataUpdate = false;

    /// <summary>
    /// Called every 5 seconds. When a restore is pending and none is running, it shows the loading
    /// overlay and requests the data.
    /// </summary>
    public void UserBackDataUpdate()
    {
        if (!bUserBackDataUpdate)
        {
            if (JFPlayerData.Instance.getUserBackDataStatus())
            {
                bUserBackDataUpdate = true;
                showLoading();
                JFPlayerData.Instance.getBackUserData();
            }
        }
    }

    /// <summary>
    /// Ends a restore. On success a type-5 message asks the player to log in again. In every case
    /// the guard is cleared and the overlay hidden.
    /// </summary>
    public void UserBackDataFinished(bool bFinshed)
    {
        if (bFinshed)
        {
			ShowMessage(5, "数据回档成功，请重新登录游戏!");
        }
        bUserBackDataUpdate = false;
        closeLoading();
    }
    public void UIS_UserAwardItem()
    {
        AwardManage.Instance.getAward();
    }

    /// <summary>
    /// Puts a freshly instantiated popup under m_UIRoot at unit scale and zero local position.
    /// </summary>
    void UIParentReset(Transform targetTransform)
    {
        targetTransform.parent = m_UIRoot;
        targetTransform.localScale = Vector3.one;
        targetTransform.localPosition = Vector3.zero;
    }

    public void UIS_EveryDayItem()
    {
        if (m_UI_EveryDayObj == null)
        {
            m_UI_EveryDayObj = Instantiate(m_EveryDayObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_EveryDayObj.transform);
        }

        _GameFuc.ObjSetActive(m_UI_EveryDayObj, true);

        UmengManager.Event("erzhan_23");
    }

    /// <summary>
    /// Full-screen touch blocker shown while a run or the boss view is starting; ToBossItem lifts
    /// it.
    /// </summary>
    void showStopTouch()
    {
        if (m_UI_StopTouchObj == null)
        {
            m_UI_StopTouchObj = Instantiate(m_StopTouchObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_StopTouchObj.transform);
        }
        _GameFuc.ObjSetActive(m_UI_StopTouchObj, true);
    }
    void closeStopTouch()
    {
        _GameFuc.ObjSetActive(m_UI_StopTouchObj, false);
    }

    public void UIS_InvitelItem()
    {
        if (m_UI_InvitelObj == null)
        {
            m_UI_InvitelObj = Instantiate(m_InvitelObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_InvitelObj.transform);
        }

        _GameFuc.ObjSetActive(m_UI_InvitelObj, true);
    }
    public void UIS_NoticeItem()
    {
        m_isNoticeShow = true;
        if (m_UI_NoticeObj == null)
        {
            m_UI_NoticeObj = Instantiate(m_NoticeObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_NoticeObj.transform);
        }

        _GameFuc.ObjSetActive(m_UI_NoticeObj, true);
    }
    public void UIS_LevelInfoItem()
    {
        if (m_UI_LevelInfoObj == null)
        {
            m_UI_LevelInfoObj = Instantiate(m_LevelInfoObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_LevelInfoObj.transform);
        }

        _GameFuc.ObjSetActive(m_UI_LevelInfoObj, true);
    }
    /// <summary>
    /// The DialogManage reference is read only when the dialog is created, and the null check skips
    /// the text when it is missing.
    /// </summary>
    public void ShowDialog(string str)
    {
        if (m_UI_DialogObj == null)
        {
            m_UI_DialogObj = Instantiate(m_DialogObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_DialogObj.transform);
            _DialogManage = m_UI_DialogObj.GetComponent<DialogManage>();
        }

        _GameFuc.ObjSetActive(m_UI_DialogObj, true);
        if (_DialogManage != null)
        {
            _DialogManage.ShowDialog(str);
        }
    }
    DialogManage _DialogManage;
    /// <summary>
    /// The PayPanel reference is read once when the panel is created and reused on later calls.
    /// </summary>
    public void UIS_PayItem(int nID, float nNum)
    {
        if (m_UI_PayObj == null)
        {
            m_UI_PayObj = Instantiate(m_PayObj, Vector3.zero, Quaternion.identity) as GameObject;
            UIParentReset(m_UI_PayObj.transform);
            _PayPanelManage = m_UI_PayObj.GetComponent<PayPanel>();
        }

        _GameFuc.ObjSetActive(m_UI_PayObj, true);
        _PayPanelManage.setPayPanelInfo(nID, nNum);
    }

    PayPanel _PayPanelManage;

	//VIP显示
	public void VIPShow(string strVIPCard,string strVIPDay)
	{
		m_VIPShow.ShowInfo(strVIPCard,strVIPDay);
	}

	/// <summary>
	/// Without bCloseBtnCntrol it queues gift pack 11 for showAllAlert. Otherwise it requests the
	/// card purchase at price 29 under product id 25.
	/// </summary>
	public void VIPBuy_MainUI_Item()
	{
        if (!Global.bCloseBtnCntrol)
        {
            JFPlayerData.Instance.m_liBaoId = 11;
            JFPlayerData.Instance.m_showLibao = true;
        }
        else {
            int nJBPrice = 0;
            string CodeID = null;
            string ProductName = null;
            int num1 = 0;
            nJBPrice = 29;  //金币
            ProductName = "月卡";
            CodeID = "月卡" + (25 + num1).ToString();

            // The price is 29 here, so this test fails and the purchase goes through RMBBuyGoods.
            if (Global.strChannelVersion.Equals("ZIYING")
                && (nJBPrice == 10 || nJBPrice == 20 || nJBPrice == 30 || nJBPrice == 50 || nJBPrice == 100))
            {
                getInstance.UIS_PayItem(25 + num1, nJBPrice);
            }
            else
            {
                JFPlayerData.Instance.RMBBuyGoods(25 + num1, "0", null, null, nJBPrice, ProductName);
            }

            Debug.Log("===" + nJBPrice);

            // Stores the new order id and logs a charge request in CNY for the same product and
            // price.
            JFPlayerData.Instance.m_orderId = JFPlayerData.Instance.getOrderId();

            TDGAVirtualCurrency.OnChargeRequest (JFPlayerData.Instance.m_orderId, CodeID, nJBPrice, "CNY", 25 + num1, "sdk");
        }
	}

	/// <summary>
	/// Only when Global.ShowAds is set: after the interval ad, adds 600 money and 15 coin and shows
	/// them as goods 5 with 15 and goods 6 with 600.
	/// </summary>
	public void LiBaoBuy_MainUI_Item()
    {
        if (Global.ShowAds)      // 急速套餐
        {
            AdsManager.ShowIntervalAds(eAdPos.timegift, () => 
            {
                JFPlayerData.Instance.addMoney(600);
                JFPlayerData.Instance.addCoin(15);

                if (UISwitchInputControl.getInstance != null)
                {
                    UISwitchInputControl.getInstance.showGetGoods(new int[] { 5, 6 }, new int[] { 15, 600 });
                }
            });
        }       
    }

	/// <summary>
	/// Queues pack 9 for showAllAlert when its lock info is 0; otherwise nothing happens.
	/// </summary>
	public void LiBaoBuy_MainUI_Item2()  // 增值包
    {
        if(JFPlayerData.Instance.getLockInfo(9) == 0)
        {
            JFPlayerData.Instance.m_liBaoId = 9;
            JFPlayerData.Instance.m_showLibao = true;
        }
	}
	
	/// <summary>
	/// Queues pack 10 when its lock info is 0.
	/// </summary>
	public void LiBaoBuy_MainUI_Item3()   // 每日特惠
    {
		if(JFPlayerData.Instance.getLockInfo(10) == 0)
        {
			JFPlayerData.Instance.m_liBaoId = 10;
			JFPlayerData.Instance.m_showLibao = true;
		}
	}

	/// <summary>
	/// Opens the gift panel first, then queues pack 5 when lock info 4 is 0.
	/// </summary>
	public void LiBaoBuy_MainUI_Item4()  // 礼包
    {
        UIS_LiBaoItem();
        if (JFPlayerData.Instance.getLockInfo(4) == 0)
        {
            JFPlayerData.Instance.m_liBaoId = 5;
            JFPlayerData.Instance.m_showLibao = true;
        }
    }

    //点击调到公众号
    public void JF_Share()
    {
        // Calls the Android activity through UnityPlayer. ToWeiXin receives the id chosen by
        // Global.WeiXinid; with no ShareDate key it grants the share pack and calls FirstToWeiXin,
        // otherwise ToWeiXincount. The share popup is closed afterwards.
        Debug.Log("SharePIC---------");
        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");

        currentActivity.Call("ToWeiXin", new string[] { WXid[Global.WeiXinid] });
        //判断是否分享过，如果没有调到授权页面可以获得金捆子，如果分享过打开二维码关注界面
        if (!PlayerPrefs.HasKey("ShareDate"))
        {
            JFPlayerData.Instance.getShareLibao();
            currentActivity.Call("FirstToWeiXin");
        }
        else {
            //分享过打开二维码界面
            currentActivity.Call("ToWeiXincount");
        }
        CloseShareGiftUI();
    }

    /// <summary>
    /// Fallback offer chain: the gift panel when lock info 5 or 2 is 0, else the limited-time pack
    /// when lock info 8 is 0, else the fuel purchase.
    /// </summary>
    void ShownoBuyLibao()
    {
        if (JFPlayerData.Instance.getLockInfo(5) == 0 || JFPlayerData.Instance.getLockInfo(2) == 0)
        {
            UIS_LiBaoItem();
        }
        else if (JFPlayerData.Instance.getLockInfo(8) == 0)
        {
            JF_UIS_LibaoXianshi();
        }
        else
        {
            JF_UIS_LiBaoRongYuItem();
        }

    }
    /// <summary>
    /// Early in region 1 (before main level 6) only the free gift is offered, and only after a
    /// battle. Later, the first alert is used once and chosen by LibaoFirstShow; any unknown value
    /// uses the fallback chain. Once that alert has been used, returning from battle offers the
    /// free gift.
    /// </summary>
    void ShowAlertLiBao_TELVATO()
    {
        if (JFPlayerData.Instance.MapRegion == 1 && JFPlayerData.Instance.MapPrimary < 6)
        {
            if (bFromBattle)
            {
                bFromBattle = false;
                ShowFreeGiftUI();
            }

            return;
        }
        else
        {
            if (Global.bAlertNum)
            {
                Global.bAlertNum = false;

                switch (Global.LibaoFirstShow)
                {
                    case "1":
                        if (!PlayerPrefs.HasKey("CardDateTime"))
                        {
                            JF_UIS_PopBuy_YueKa();
                        }
                        else
                        {
                            ShownoBuyLibao();
                        }
                        break;
                    case "2":
                        if (JFPlayerData.Instance.getLockInfo(5) == 0 || JFPlayerData.Instance.getLockInfo(2) == 0)
                        {
                            UIS_LiBaoItem();
                        }
                        else
                        {
                            ShownoBuyLibao();
                        }
                        break;
                    case "3":
                        JF_UIS_LiBaoRongYuItem();   //购买体力的弹框，可以用来测试
                        break;
                    case "4":
                        if (JFPlayerData.Instance.getLockInfo(8) == 0)
                        {
                            JF_UIS_LibaoXianshi();
                        }
                        else
                        {
                            ShownoBuyLibao();
                        }
                        break;
                    default:
                        ShownoBuyLibao();
                        break;
                }
            }
            else
            {
                if (bFromBattle)
                {
                    bFromBattle = false;
                    ShowFreeGiftUI();
                }
            }
        }
    }

    /// <summary>
    /// Second alert: runs only after the first has been used, itself once. LibaoSecondShow picks
    /// the same offers as the first alert, "0" shows nothing, and unknown values use the fallback
    /// chain.
    /// </summary>
    public void ShowLibaoSecond()
    {
        if (!Global.bAlertNum)
        {
            if (Global.bAlertNum2)
            {
                Global.bAlertNum2 = false;

                switch (Global.LibaoSecondShow)
                {
                    case "0":
                        Debug.Log("二层广告不显示");
                        break;
                    case "1":
                        if (!PlayerPrefs.HasKey("CardDateTime"))
                        {
                            JF_UIS_PopBuy_YueKa();
                        }
                        else
                        {
                            ShownoBuyLibao();
                        }
                        break;
                    case "2":
                        if (JFPlayerData.Instance.getLockInfo(5) == 0 || JFPlayerData.Instance.getLockInfo(2) == 0)
                        {
                            UIS_LiBaoItem();
                        }
                        else
                        {
                            ShownoBuyLibao();
                        }
                        break;
                    case "3":
                        JF_UIS_LiBaoRongYuItem();   //购买体力的弹框，可以用来测试
                        break;
                    case "4":
                        if (JFPlayerData.Instance.getLockInfo(8) == 0)
                        {
                            JF_UIS_LibaoXianshi();
                        }
                        else
                        {
                            ShownoBuyLibao();
                        }
                        break;
                    default:
                        ShownoBuyLibao();
                        break;
                }
            }
        }
    }
}
