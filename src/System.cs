/*
 * Loads game configuration tables from XML files into singleton managers and provides the scene
 * object that starts loading, runs a timed update and receives purchase, ad and share callbacks.
 * GameDataManage.Load calls a series of table loaders, each in its own try/catch so that one
 * failing table does not stop the others, and then loads player data, initialises ads and starts
 * its timers. The tables cover daily tasks, goods, guns with per-level upgrade attributes and
 * in-app purchase packs. Each of their numeric or text fields is passed through
 * DESC_.EncryptStaticData when set and read back through a Tools decrypt helper or
 * DESC_.DecryptStaticData. Global holds static flags and multipliers that other code reads; for
 * example, IapManage uses the OpenDouble_* values to scale purchase amounts.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class EveryDayManage : TSingleton<EveryDayManage>
{
	/// <summary>
	/// Rows are indexed by task type (0-based) and columns by tier. The array stays null until
	/// loadData finds a "tasks" element.
	/// </summary>
	private EveryDayTask[,] m_EveryDayTask;
	/// <summary>
	/// Taken from the "num" attribute of the first "tasks" element. It stays 0 if that element is
	/// absent, and getEveryDayTask then returns null for every type.
	/// </summary>
	public int m_TaskTypeMax = 0;
	/// <summary>
	/// Number of tiers per task type. Tier j is read from the attributes Num(j+1) and Award(j+1),
	/// so with 3 the loader reads Num1..Num3 and Award1..Award3.
	/// </summary>
	public int m_TaskMax = 3;
	public EveryDayManage()
	{

	}

	/// <summary>
	/// Each "award" element fills one row, in document order. Elements beyond num are ignored, and
	/// if there are fewer elements the remaining rows stay null. If num is not a valid integer,
	/// int.Parse throws, and the exception reaches the caller (GameDataManage.Load catches it).
	/// </summary>
	public void loadData(string fileName)
	{
		XmlDocument xmlDocument = FileManage.GetSystemFile(fileName);
		XmlElement xmlElement = xmlDocument.DocumentElement;
		XmlNodeList xmlTaskNodelist = xmlElement.GetElementsByTagName("tasks");
		if (xmlTaskNodelist != null && xmlTaskNodelist.Count > 0)
		{
			m_TaskTypeMax = int.Parse(((XmlElement)xmlTaskNodelist[0]).GetAttribute("num"));
			m_EveryDayTask = new EveryDayTask[m_TaskTypeMax, m_TaskMax];
		}
		else
		{
			return;
		}
		xmlTaskNodelist = xmlElement.GetElementsByTagName("award");

		for (int i = 0; i < xmlTaskNodelist.Count; i++)
		{
			if (i >= m_TaskTypeMax)
			{
				break;
			}
			XmlElement xmlElementNode = xmlTaskNodelist[i] as XmlElement;
			for (int j = 0; j < m_TaskMax; j++)
			{
				// GetAttribute returns an empty string for a missing attribute. That empty string
				// is stored as-is, so the getter's helper decides what value it reads back as.
				string taskNum = xmlElementNode.GetAttribute("Num" + (j + 1));
				string taskAward = xmlElementNode.GetAttribute("Award" + (j + 1));
				EveryDayTask every = new EveryDayTask();
				every.setTaskNum(taskNum);
				every.setTaskAward(taskAward);
				m_EveryDayTask[i, j] = every;
			}
		}
	}

	/// <summary>
	/// nType is 1-based and nNum is 0-based. The method returns null when nType is outside
	/// 1..m_TaskTypeMax or nNum is negative, and also when the requested row was never filled.
	/// </summary>
	public EveryDayTask getEveryDayTask(int nType, int nNum)
	{
		if (nType <= 0 || nType > m_TaskTypeMax)
		{
			return null;
		}
		if (nNum < 0)
			return null;
		// A tier above the last one is clamped to the last column. For example, with m_TaskMax 3
		// and nNum 5 the index becomes 2, and nType 1 maps to row 0.
		nNum = nNum >= m_TaskMax ? m_TaskMax - 1 : nNum;
		return m_EveryDayTask[nType - 1, nNum];
	}
}

public class EveryDayTask
{
	/// <summary>
	/// Public flag that is not set anywhere in this class.
	/// </summary>
	public bool m_bGot;
	private string m_TaskNum;
	private string m_TaskAward;
	public EveryDayTask()
	{
	}

	/// <summary>
	/// The raw attribute text is stored only in its DESC_ form. getTaskNum converts it back to an
	/// int through Tools.getDecryptNumIntDefaultMax.
	/// </summary>
	public void setTaskNum(string num)
	{
		m_TaskNum = DESC_.EncryptStaticData(num);
	}

	public int getTaskNum()
	{
		return Tools.getDecryptNumIntDefaultMax(m_TaskNum);
	}

	public void setTaskAward(string num)
	{
		m_TaskAward = DESC_.EncryptStaticData(num);
	}

	public int getTaskAward()
	{
		return Tools.getDecryptNumIntDefaultMax(m_TaskAward);
	}
}

/// <summary>
/// 核心管理,测试用
/// </summary>

public class GameDataManage : MonoBehaviour
{
	/// <summary>
	/// Millisecond timestamps from Tools.currentTimeMillis, set at the end of Load. Until then they
	/// are 0, so the first interval check in doWhileUpdate passes immediately.
	/// </summary>
	private long m_saveLastTime;
	private long m_updateLastTime;

	private System.Threading.Thread m_thread;
	/// <summary>
	/// Makes Load run its body only once. It is set before any table loads, so a later call skips
	/// everything and just returns m_obj.
	/// </summary>
	private bool m_hasLoaded;
	private GameObject m_obj;
	private static GameDataManage mInstance;
	/// <summary>
	/// Set when the Android Home key is pressed in Update, and cleared when focus returns in
	/// OnApplicationFocus.
	/// </summary>
	bool isHome;


	/// <summary>
	/// Intervals in milliseconds: 30000 is 30 s for the save timer, and 2000 is 2 s for the update
	/// timer below.
	/// </summary>
	private long m_saveTime = 30000;
	private long m_updateTime = 2000;
	
	/// <summary>
	/// Textures added by saveGameList. getGameList returns this same list object, not a copy, so
	/// callers see and can change its contents.
	/// </summary>
	List<Texture2D> m_Txture = new List<Texture2D>();

	/// <summary>
	/// Looks up an existing GameDataManage component in the scene first. Only if none is found does
	/// it create a GameObject named "_MyClass" with the component and mark it DontDestroyOnLoad. A
	/// component found in the scene is not marked that way.
	/// </summary>
	public static GameDataManage Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(GameDataManage)) as GameDataManage;

				if (mInstance == null)
				{
					mInstance = new GameObject("_MyClass").AddComponent<GameDataManage>();
					DontDestroyOnLoad(mInstance.gameObject);
				}
			}

			return mInstance;
		}
	}

	/// <summary>
	/// Failures in the gun, IAP, map, kill-task award, goods and buy-code tables, and in player
	/// data, set JFPlayerData.m_loadDataSuc to false. Failures in the achievement, seven-day, gift,
	/// map-talk, every-day, invite and bad-words tables are only logged.
	/// </summary>
	public GameObject Load()
	{
		if (!m_hasLoaded)
		{
			m_hasLoaded = true;
			try
			{
				TSingleton<GunDataManage>.Instance.LoadData(StringManage.str_file_gunInfo);
			}
			catch (Exception e)
			{
				JFPlayerData.Instance.m_loadDataSuc = false;
				Debug.Log("GunDataManage " + e.ToString());
			}

			try
			{
				TSingleton<IapManage>.Instance.loadData(StringManage.str_file_IapInfo);
			}
			catch (Exception e)
			{
				JFPlayerData.Instance.m_loadDataSuc = false;
				Debug.Log("IapManage " + e.ToString());
			}

			try
			{
				TSingleton<MapManage>.Instance.loadData(StringManage.str_file_MapInfo);
			}
			catch (Exception e)
			{
				JFPlayerData.Instance.m_loadDataSuc = false;
				Debug.Log("MapManage " + e.ToString());
			}

			try
			{
				TSingleton<KillTaskAwardManage>.Instance.loadData(StringManage.str_file_KillTaskAward);
			}
			catch (Exception e)
			{
				JFPlayerData.Instance.m_loadDataSuc = false;
				Debug.Log("KillTaskAwardManage " + e.ToString());
			}

			try
			{
				TSingleton<GoodsManage>.Instance.loadData(StringManage.str_file_BuyGoods);
			}
			catch (Exception e)
			{
				JFPlayerData.Instance.m_loadDataSuc = false;
				Debug.Log("GoodsManage " + e.ToString());
			}

			try
			{
				TSingleton<AchievementManage>.Instance.loadData(StringManage.str_file_AchievementInfo);
			}
			catch (Exception e)
			{
				Debug.Log("AchievementManage " + e.ToString());
			}

			try
			{
				TSingleton<BuyCodeManage>.Instance.loadData(StringManage.str_file_IapValue);
			}
			catch (Exception e)
			{
				JFPlayerData.Instance.m_loadDataSuc = false;
				Debug.Log("BuyCodeManage " + e.ToString());
			}

			try
			{
				TSingleton<SevenDayManage>.Instance.loadData(StringManage.str_file_SevenDay);
			}
			catch (Exception e)
			{
				Debug.Log("SevenDayManage " + e.ToString());
			}

			try
			{
				TSingleton<LiBaoDataManage>.Instance.loadData(StringManage.str_file_LiBao);
			}
			catch (Exception e)
			{
				Debug.Log("LiBaoDataManage " + e.ToString());
			}

			try
			{
				TSingleton<MapTalkDataManage>.Instance.loadData(StringManage.str_file_MapTalk);
			}
			catch (Exception e)
			{
				Debug.Log("MapTalkDataManage " + e.ToString());
			}
			try
			{
				TSingleton<EveryDayManage>.Instance.loadData(StringManage.str_file_EveryDayTask);
			}
			catch (Exception e)
			{
				Debug.Log("EveryDayManage " + e.ToString());
			}
			try
			{
				TSingleton<InvitelDataManage>.Instance.loadData(StringManage.str_file_InvitelTask);
			}
			catch (Exception e)
			{
				Debug.Log("InvitelManage " + e.ToString());
			}
			try
			{
				TSingleton<BadWordsManage>.Instance.loadData(StringManage.str_file_BadWords);
			}
			catch (Exception e)
			{
				Debug.Log("BadWordsManage " + e.ToString());
			}
			
			try
			{
				// Player data is loaded after all the tables above.
				JFPlayerData.Instance.loadData();
			}
			catch (Exception e)
			{
				JFPlayerData.Instance.m_loadDataSuc = false;
				Debug.Log("JFPlayerData " + e.ToString());
			}


			// This call and the timer setup are outside any try. If InitAdsParam throws, the
			// timestamps stay unset, while m_hasLoaded is already true.
			AdsManager.InitAdsParam();

			m_saveLastTime = Tools.currentTimeMillis();
			m_updateLastTime = Tools.currentTimeMillis();

		}

		return m_obj;
	}

	public GameObject saveInfo()
	{
		JFPlayerData.Instance.savePlayerData();

		return m_obj;
	}

	//需要再网格update中运行的方法添加到此处
	public void shouldInUpdate()
	{
		JFPlayerData.Instance.shouldInUpdate();
	}

	//循环运行方法
	public void doWhileUpdate()
	{
		// Update calls this every frame. shouldInUpdate runs once at least 2000 ms have passed
		// since the last run: with last 10000 and cur 12050, the gap is 2050, so it runs and last
		// becomes 12050. Real spacing is therefore 2 s rounded up to the next frame.
		long cur = Tools.currentTimeMillis();
		if (cur - m_saveLastTime >= m_saveTime)
		{
			m_saveLastTime = cur;
		}

		if (cur - m_updateLastTime >= m_updateTime)
		{
			m_updateLastTime = cur;
			shouldInUpdate();
		}
	}

	void Update()
	{
		doWhileUpdate();
		// Home-key detection applies only on Android.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Home))
		{
			isHome = true;
		}
	}

	private void OnApplicationFocus(bool focus)
	{
		if (focus && isHome)
		{
			isHome = false;
		}
	}
	/// <summary>
	/// 广告回调
	/// </summary>
	public void onAdsCallback(string type)
	{
		// The ad type arrives as a string. int.Parse throws FormatException if the string is not
		// numeric, and nothing here catches it.
		Debug.Log("WJ--------onAdsCallback：" + type);
		int adType = int.Parse(type);
		AdsManager.OnAdsCallback(adType);
	}

	/// <summary>
	/// Closes the loading overlay of the UI controller that matches the scene: UISwitchInputControl
	/// in "SwitchUIScene", UIInputControl elsewhere. A non-empty payload goes to
	/// JFPlayerData.AndroidCallBack. A null or empty payload sets the lost order's state to 13 and
	/// rechecks lost orders.
	/// </summary>
	public void androidBuySuccess(string strCallBack)
	{
		//加载屏幕锁
		string nameSence = Application.loadedLevelName;
		Debug.Log("Scene name ===" + nameSence);
		if (nameSence == "SwitchUIScene")
		{
			UISwitchInputControl.getInstance.closeLoading();
		}
		else
		{
			UIInputControl.getInstance.closeLoading();
		}
		if ((strCallBack != null) && (strCallBack != ""))
		{
			Debug.Log("androidBuySuccess--------------");
			JFPlayerData.Instance.AndroidCallBack(strCallBack);
		}
		else
		{
			Debug.Log("buy error!");
			NetWorkManage.Instance.JF_SetOrderState(JFPlayerData.Instance.GetLostOrderId(), 13);
			JFPlayerData.Instance.CheckLostOrder();
		}
	}

	/// <summary>
	/// Goodsinfo must contain at least four '%'-separated fields: order id, price, version and
	/// description. Fewer fields throw IndexOutOfRangeException, and extra fields are ignored. For
	/// example, "A1%6%1.0%pack" gives id "A1", price "6", version "1.0" and description "pack".
	/// </summary>
	public void SendOrderId(string Goodsinfo)
	{
		string[] strSplitArr = Goodsinfo.Split('%');
		Debug.Log("SendOrderBegin");
		string SendOrderId = strSplitArr[0];
		Debug.Log("SendOrderId:" + SendOrderId);
		string GoodPrice = strSplitArr[1];
		Debug.Log("GoodPrice:" + GoodPrice);
		string GameVersion = strSplitArr[2];
		Debug.Log("GameVersion:" + GameVersion);
		string buyDesc = strSplitArr[3];
		// Stores "orderId,buyingID" under "LastOrder" before the order is sent. For example, with
		// buyingID 3 the stored value is "A1,3".
		PlayerPrefs.SetString("LastOrder", SendOrderId + "," + JFPlayerData.Instance.buyingID);
		NetWorkManage.Instance.JF_SaveOrder(SendOrderId, GoodPrice, GameVersion, buyDesc);
	}

	public void ShareSuccess(string type)
	{
		// Only "1" sets the flag. Any other value leaves Global.ShareSuccess unchanged rather than
		// resetting it.
		if (type.Equals("1"))
		{
			Global.ShareSuccess = true;
		}
	}
	//收到金币消费
	public void setMoney(string money)
	{
		// Keeps a running total under "SpengMoney", and the first call stores the amount directly.
		// For example, with 50 stored and money "20", the new total is 70. A non-numeric string
		// throws before PlayerPrefs is touched.
		int mon = int.Parse(money);
		int newMon = 0;
		if (PlayerPrefs.HasKey("SpengMoney"))
		{
			int hasMon = PlayerPrefs.GetInt("SpengMoney");
			newMon = hasMon + mon;
			PlayerPrefs.SetInt("SpengMoney", newMon);
		}
		else
		{
			PlayerPrefs.SetInt("SpengMoney", mon);
		}
	}

	public void saveGameList(Texture2D tx)
	{
		m_Txture.Add(tx);
	}

	public List<Texture2D> getGameList()
	{
		return m_Txture;
	}

	/// <summary>
	/// 1 shows the overlay, 0 closes it, and any other value does nothing. Unlike
	/// androidBuySuccess, it always uses UISwitchInputControl whatever the scene.
	/// </summary>
	public void LoadingShow(int type)
	{
		if (type.Equals(1))
		{
			UISwitchInputControl.getInstance.showLoading();
		}
		else if (type.Equals(0))
		{
			UISwitchInputControl.getInstance.closeLoading();
		}
	}
}

/// <summary>
/// Static settings shared across the game. Several string fields are seeded from the Channel
/// constant, and because they are static but not const, other code can reassign them at runtime.
/// </summary>
public class Global
{
	public const string Channel = "SANWANG";//渠道提交的
	public const string ChannelPlace = "SANWANG";//账号的前缀  和号码前缀不区分大小写
	public static string money = Channel;//支付渠道
	public static string GameType = channelName.SANWANG;//统计渠道
	public static string CHANNEL = Channel;
	public static string strChannelVersion = Channel;
	public const string CHANNEL_ACTIVED_CHINATELECOM = "DIANXIN";//电信设置界面
	public static string app_platform = Channel;
	public static string SubAppChannel = Channel;
	public static bool ShowBannerAds = false;//判断是否可以显示banner
	public static bool isShowVideoAdsTips = false;//是否判断视频
	public static bool ShowAds = true;//判断展示广告
	public static bool TELVATOControl = false;//肢残
	public static bool AlertControl = false;//第一次进入游戏插屏控制
	public static bool bAlertControl = false;//游戏结束弹框控制
	public static bool bVIPShowControl = true;//首次进入视频赠送金币
	public static bool bSevenDayControl = false;
	public static bool bGetWriteControl = false;
	public static bool bBuyOrUpdateControl = false;//是否判断背包购买或者升级

	public static bool bDayTaskBuyControl = false;//是否判断背包购买或者升级
	public static bool bJIDIpayControl = false;  //静滴购买
	public static bool bStartLiBaoControl = false;//礼包开始界面
	public static bool bGameOverGiftControl = false;//礼包结算界面
	public static bool bCloseBtnCntrol = false;//重置我们的小X

	public static bool bNetControl = false;//进入线下玩法

	public static bool bSmallGiftControl = false;//小攻击礼包
	public static bool bBigGiftControl = false;//大攻击礼包

	/// <summary>
	/// Purchase multipliers read by IapManage.get_multi_coin. The J values apply to type 2
	/// (m_iapCoin) and the Y values to type 1 (m_iapMoney), for slot ids 2, 1 and 0. At the default
	/// of 1, a purchase gives its base value plus its bonus.
	/// </summary>
	public static int OpenDouble_J1 = 1;//静滴战神
	public static int OpenDouble_J2 = 1;//静滴勇士
	public static int OpenDouble_J3 = 1;//静滴新兵
	public static int OpenDouble_Y1 = 1;//银滴战神
	public static int OpenDouble_Y2 = 1;//银滴勇士
	public static int OpenDouble_Y3 = 1;//银滴新兵

	public static bool bAlertNum = true;
	public static bool bAlertNum2 = true;
	public static int EndofCheckpointVidie;//章节结束视频上限  5  8
	public static int LvUpCountOfVidie;		//升级之前看的视频数量  升级之后清零
	public static int lvCount; //解锁关卡之前的战斗
	public static int lvUPCount;	//开启升级之前的战斗次数
	public static string IOSVersion = "1.1.0";

	public static bool isVideoUp = false;//视频升级
	public static bool bMMControl = false;//米米控态度
	public static bool FreeBuy = false;//是否为随机免费获取物品

	public static string LibaoFirstShow = "3";//签到活动的券首次充值的礼包
	public static string LibaoSecondShow = "4";//签到活动的券每日活动礼包

	public static bool bAlert = false;

	public static bool showCertificationUI = true;

	public static bool RongyuShow = false;
	public static bool ShareControl = false;
	/// <summary>
	/// Set to true by GameDataManage.ShareSuccess when it receives "1".
	/// </summary>
	public static bool ShareSuccess = false;
	public static int WeiXinid = 0;


	public static bool videoadPoint = false;
}

public class GoodsManage : TSingleton<GoodsManage>
{
	/// <summary>
	/// Four slots, with index equal to the XML id minus 1.
	/// </summary>
	public GoodsStruct[] m_goods;

	//商品
	public GoodsManage()
	{
		m_goods = new GoodsStruct[4];
	}

	/// <summary>
	/// Each "goods" element is parsed inside its own try, so a bad element is logged and skipped.
	/// Ids outside 1..4 are skipped, and a later element with the same id overwrites the earlier
	/// one.
	/// </summary>
	public void loadData(string fileName)
	{
		XmlDocument xmlDocument = FileManage.GetSystemFile(fileName);
		XmlElement xmlElement = xmlDocument.DocumentElement;
		XmlNodeList xmlNodelist = xmlElement.GetElementsByTagName("goods");
		foreach (XmlNode node in xmlNodelist)
		{
			try
			{
				XmlElement xmlElementNode = (XmlElement)node;
				int id = int.Parse(xmlElementNode.GetAttribute("id"));
				if (id < 1 || id > 4)
				{
					continue;
				}
				GoodsStruct goods = new GoodsStruct();
				goods.m_id = id;
				goods.m_name = xmlElementNode.GetAttribute("name");
				goods.m_des = xmlElementNode.GetAttribute("des");
				goods.setItem1Num(xmlElementNode.GetAttribute("buy1Num"));
				goods.setItem1Money(xmlElementNode.GetAttribute("pay1Num"));
				goods.setItem2Money(xmlElementNode.GetAttribute("pay2Num"));
				// Attribute suffixes 1..4 fill m_goodsList slots 0..3, one goodsId/goodsNum pair
				// per slot.
				for (int i = 1; i < 5; ++i)
				{
					KeyValueStruct vo = new KeyValueStruct();
					vo.setMapType(xmlElementNode.GetAttribute("goodsId" + i));
					vo.setMapValue(xmlElementNode.GetAttribute("goodsNum" + i));
					goods.m_goodsList[i - 1] = vo;
				}
				m_goods[id - 1] = goods;
			}
			catch (System.Exception ex)
			{
				Debug.Log(ex.ToString());
			}
		}
	}
}

/// <summary>
/// One shop entry. getItem1Num reads back through the DefaultMin int helper, while both money
/// getters use the DefaultMax helper.
/// </summary>
public class GoodsStruct
{
	public int m_id;
	public string m_name;
	public string m_des;
	private string m_item1Num;
	private string m_item1Money;
	private string m_item2Money;
	public KeyValueStruct[] m_goodsList;

	public GoodsStruct()
	{
		m_goodsList = new KeyValueStruct[4];
	}

	public void setItem1Num(string num)
	{
		m_item1Num = DESC_.EncryptStaticData(num);
	}

	public int getItem1Num()
	{
		return Tools.getDecryptNumIntDefaultMin(m_item1Num);
	}

	public void setItem1Money(string num)
	{
		m_item1Money = DESC_.EncryptStaticData(num);
	}

	public int getItem1Money()
	{
		return Tools.getDecryptNumIntDefaultMax(m_item1Money);
	}

	public void setItem2Money(string num)
	{
		m_item2Money = DESC_.EncryptStaticData(num);
	}

	public int getItem2Money()
	{
		return Tools.getDecryptNumIntDefaultMax(m_item2Money);
	}
}

/// <summary>
/// One upgrade entry of a gun for one attribute type and level. The five stats read back as floats
/// through the DefaultMin helper, and the cost and cooldown values read back as ints through the
/// DefaultMax helper. UpdateType is kept as a plain int.
/// </summary>
public class GunAttributeManage
{
	private string m_damage;
	private string m_accuracy;
	private string m_zoom;
	private string m_clip;
	private string m_thermal;
	private string m_needMoney;
	private string m_needCoin;
	private string m_cdTime;
	private string m_cdCoin;
	private int m_updateType;

	public float getDamage()
	{
		return Tools.getDecryptNumfloatDefaultMin(m_damage);
	}
	public void setDamage(string damage)
	{
		m_damage = DESC_.EncryptStaticData(damage);
	}

	public float getAccuracy()
	{
		return Tools.getDecryptNumfloatDefaultMin(m_accuracy);
	}
	public void setAccuracy(string accuracy)
	{
		m_accuracy = DESC_.EncryptStaticData(accuracy);
	}

	public float getZoom()
	{
		return Tools.getDecryptNumfloatDefaultMin(m_zoom);
	}
	public void setZoom(string zoom)
	{
		m_zoom = DESC_.EncryptStaticData(zoom);
	}

	public float getClip()
	{
		return Tools.getDecryptNumfloatDefaultMin(m_clip);
	}
	public void setClip(string clip)
	{
		m_clip = DESC_.EncryptStaticData(clip);
	}

	public float getThermal()
	{
		return Tools.getDecryptNumfloatDefaultMin(m_thermal);
	}
	public void setThermal(string thermal)
	{
		m_thermal = DESC_.EncryptStaticData(thermal);
	}

	public void setNeedMoney(string money)
	{
		m_needMoney = DESC_.EncryptStaticData(money);
	}
	public int getNeedMoney()
	{
		return Tools.getDecryptNumIntDefaultMax(m_needMoney);
	}
	public void setNeedCoin(string coin)
	{
		m_needCoin = DESC_.EncryptStaticData(coin);
	}
	public int getNeedCoin()
	{
		return Tools.getDecryptNumIntDefaultMax(m_needCoin);
	}
	public void setCdTime(string cdTime)
	{
		m_cdTime = DESC_.EncryptStaticData(cdTime);
	}
	public int getCdTime()
	{
		return Tools.getDecryptNumIntDefaultMax(m_cdTime);
	}
	public void setCdCoin(string coin)
	{
		m_cdCoin = DESC_.EncryptStaticData(coin);
	}
	public int getCdCoin()
	{
		return Tools.getDecryptNumIntDefaultMax(m_cdCoin);
	}

	public int UpdateType
	{
		get
		{
			return m_updateType;
		}
		set
		{
			m_updateType = value;
		}
	}
}

public class GunDataManage : TSingleton<GunDataManage>
{
	/// <summary>
	/// One dictionary per gun type, at index guntype − 1. Each is keyed by gunid − 1.
	/// </summary>
	public Dictionary<int, GunStruct>[] m_guns = new Dictionary<int, GunStruct>[3];
	public static int GunMaxLevel = 5;
	/// <summary>
	/// Recreates all three dictionaries first, so calling it again replaces any earlier data. Each
	/// "gun" element is parsed in a try whose catch discards the exception without logging, so any
	/// parse or index error drops that gun silently.
	/// </summary>
	public void LoadData(string fileName)
	{
		for (int i = 0; i < 3; i++)
		{
			m_guns[i] = new Dictionary<int, GunStruct>();
		}

		XmlDocument xmlDocument = FileManage.GetSystemFile(fileName);
		XmlElement xmlElement = xmlDocument.DocumentElement;
		XmlNodeList xmlNodelist = xmlElement.GetElementsByTagName("gun");
		foreach (XmlNode node in xmlNodelist)
		{
			try
			{
				GunStruct gun = new GunStruct();
				XmlElement xmlElementNode = (XmlElement)node;
				string name = xmlElementNode.GetAttribute("name");
				if (string.IsNullOrEmpty(name))
				{
					name = "名字字段错误";
				}
				// Types at or above Gun_Max are skipped. A type of 0, or above 3, makes
				// m_guns[gunType - 1] throw later, and that gun is dropped in the catch.
				int gunType = int.Parse(xmlElementNode.GetAttribute("guntype"));
				if (gunType >= (int)enGunInfoType.Gun_Max)
					continue;
				int gunId = int.Parse(xmlElementNode.GetAttribute("gunid"));

				string needMoney = xmlElementNode.GetAttribute("needMoney");
				string needCoin = xmlElementNode.GetAttribute("needCoin");
				string damage = xmlElementNode.GetAttribute("damage");
				string accuracy = xmlElementNode.GetAttribute("accuracy");
				string zoom = xmlElementNode.GetAttribute("zoom");
				string clip = xmlElementNode.GetAttribute("clip");
				string thermal = xmlElementNode.GetAttribute("thermal");
				string maxDamage = xmlElementNode.GetAttribute("maxaDamage");
				string reload = xmlElementNode.GetAttribute("reload");
				string fireRate = xmlElementNode.GetAttribute("fireRate");
				string mapUse = xmlElementNode.GetAttribute("mapUse");
				string oldCoin = xmlElementNode.GetAttribute("oldCoin");
				string coinSale = xmlElementNode.GetAttribute("coinSale");
				string fireRadius = xmlElementNode.GetAttribute("fireRadius");
				string allUpdateCoin = xmlElementNode.GetAttribute("allUpdateCoin");

				gun.m_gunName = name;
				gun.m_gunId = gunId;
				gun.m_gunType = gunType;
				gun.setNeedMoney(needMoney);
				gun.setNeedCoin(needCoin);
				gun.setDamage(damage);
				gun.setAccuracy(accuracy);
				gun.setZoom(zoom);
				gun.setClip(clip);
				gun.setThermal(thermal);
				gun.setMaxDamage(maxDamage);
				gun.setReload(reload);
				gun.setFireRate(fireRate);
				gun.setMapUse(mapUse);
				gun.setCoinSale(coinSale);
				gun.setOldCoin(oldCoin);
				gun.setFireRadius(fireRadius);
				gun.setAllUpdateCoin(allUpdateCoin);

				// Returns every descendant "attribute" element of this gun, not just its direct
				// children.
				XmlNodeList xmlNodeAttributeList = xmlElementNode.GetElementsByTagName("attribute");

				foreach (XmlNode nodeAttribute in xmlNodeAttributeList)//属性值更进一步的基础表，枪的属性列表 属性类型 等级
				{
					XmlElement xmlElementAttributeNode = (XmlElement)nodeAttribute;
					int attrType = int.Parse(xmlElementAttributeNode.GetAttribute("attrtype")); //属性类型
					int level = int.Parse(xmlElementAttributeNode.GetAttribute("level")); //等级


					// Only values above the limits are filtered out. An attrtype or level of 0 or
					// less gives a negative index, which throws and drops the whole gun. For
					// example, attrtype 2 with level 3 is stored at [1,2], and level 5 maps to
					// index 4.
					if (attrType > (int)EnumUpdateAttribute.Attribute_Max || level > GunMaxLevel)
						continue;

					string aDamage = xmlElementAttributeNode.GetAttribute("adamage");
					string aAccuracy = xmlElementAttributeNode.GetAttribute("aaccuracy");
					string aZoom = xmlElementAttributeNode.GetAttribute("azoom");
					string aClip = xmlElementAttributeNode.GetAttribute("aclip");
					string aThermal = xmlElementAttributeNode.GetAttribute("athermal");
					string aNeedMoney = xmlElementAttributeNode.GetAttribute("aneedMoney");
					string aNeedCoin = xmlElementAttributeNode.GetAttribute("aneedCoin");
					string aCdTime = xmlElementAttributeNode.GetAttribute("cdTime");
					string aCdCoin = xmlElementAttributeNode.GetAttribute("cdCoin");
					string upType = xmlElementAttributeNode.GetAttribute("upType");
					gun.m_gunAttribute[attrType - 1, level - 1] = new GunAttributeManage();
					gun.m_gunAttribute[attrType - 1, level - 1].setDamage(aDamage);
					gun.m_gunAttribute[attrType - 1, level - 1].setAccuracy(aAccuracy);
					gun.m_gunAttribute[attrType - 1, level - 1].setZoom(aZoom);
					gun.m_gunAttribute[attrType - 1, level - 1].setClip(aClip);
					gun.m_gunAttribute[attrType - 1, level - 1].setThermal(aThermal);
					gun.m_gunAttribute[attrType - 1, level - 1].setNeedMoney(aNeedMoney);
					gun.m_gunAttribute[attrType - 1, level - 1].setNeedCoin(aNeedCoin);
					gun.m_gunAttribute[attrType - 1, level - 1].setCdTime(aCdTime);
					gun.m_gunAttribute[attrType - 1, level - 1].setCdCoin(aCdCoin);
					// A non-numeric upType also throws into the outer catch, which discards the
					// whole gun rather than just this attribute.
					gun.m_gunAttribute[attrType - 1, level - 1].UpdateType = int.Parse(upType);
				}

				if (m_guns[gunType - 1] == null)
				{
					m_guns[gunType - 1] = new Dictionary<int, GunStruct>();
				}
				// Dictionary.Add throws on a repeated gunid within one type. The catch swallows
				// it, so the first gun loaded with that id is kept.
				m_guns[gunType - 1].Add(gunId - 1, gun);
			}
			catch (Exception)
			{
			}
		}
	}
	/// <summary>
	/// Both arguments are 0-based: type is guntype − 1 and id is gunid − 1. Returns null for a type
	/// out of range, an empty or unloaded dictionary, or a missing id. Before LoadData runs, every
	/// entry is null.
	/// </summary>
	public GunStruct getGun(int type,int id)
	{
		if (type < 0 || type >= m_guns.Length)
			return null;
		Dictionary<int, GunStruct> dic = m_guns[type];
		if (dic == null || dic.Count <= 0)
		{
			return null;
		}
		if (!dic.ContainsKey(id))
		{
			return null;
		}
		return dic[id];
	}
}

public class GunStruct
{
	public string m_gunName;
	public int m_gunType;
	public int m_gunId;
	private string m_needMoney;
	private string m_needCoin;
	private string m_damage;
	private string m_accuracy;
	private string m_zoom;
	private string m_clip;
	private string m_thermal;
	private string m_maxDamage;
	private string m_reload;
	private string m_fireRate;
	private string m_mapUse;
	private string m_oldCoin;
	private string m_coinSale;
	private string m_fireRadius;
	private string m_allUpdateCoin;

	/// <summary>
	/// Sized [Attribute_Max, GunMaxLevel] using the value of GunMaxLevel at construction time.
	/// Cells with no matching "attribute" element stay null.
	/// </summary>
	public GunAttributeManage[,] m_gunAttribute = new GunAttributeManage[(int)EnumUpdateAttribute.Attribute_Max,GunDataManage.GunMaxLevel];

	public void setNeedMoney(string money)
	{
		m_needMoney = DESC_.EncryptStaticData(money);
	}
	public int getNeedMoney()
	{
		return Tools.getDecryptNumIntDefaultMax(m_needMoney);
	}
	public void setNeedCoin(string coin)
	{
		m_needCoin = DESC_.EncryptStaticData(coin);
	}
	public int getNeedCoin()
	{
		return Tools.getDecryptNumIntDefaultMax(m_needCoin);
	}
	public float getDamage()
	{
		return Tools.getDecryptNumfloatDefaultMin(m_damage);
	}
	public void setDamage(string damage)
	{
		m_damage = DESC_.EncryptStaticData(damage);
	}
	public float getAccuracy()
	{
		return Tools.getDecryptNumfloatDefaultMin(m_accuracy);
	}
	public void setAccuracy(string accuracy)
	{
		m_accuracy = DESC_.EncryptStaticData(accuracy);
	}
	public float getZoom()
	{
		return Tools.getDecryptNumfloatDefaultMin(m_zoom);
	}
	public void setZoom(string zoom)
	{
		m_zoom = DESC_.EncryptStaticData(zoom);
	}
	public float getClip()
	{
		return Tools.getDecryptNumfloatDefaultMin(m_clip);
	}
	public void setClip(string clip)
	{
		m_clip = DESC_.EncryptStaticData(clip);
	}
	public float getThermal()
	{
		return Tools.getDecryptNumfloatDefaultMin(m_thermal);
	}
	public void setThermal(string thermal)
	{
		m_thermal = DESC_.EncryptStaticData(thermal);
	}
	public float getMaxDamage()
	{
		return Tools.getDecryptNumfloatDefaultMin(m_maxDamage);
	}
	public void setMaxDamage(string maxDamage)
	{
		m_maxDamage = DESC_.EncryptStaticData(maxDamage);
	}
	/// <summary>
	/// Unlike the other float stats, reload reads back through the DefaultMax float helper.
	/// </summary>
	public float getReload()
	{
		return Tools.getDecryptNumfloatDefaultMax(m_reload);
	}
	public void setReload(string reload)
	{
		m_reload = DESC_.EncryptStaticData(reload);
	}
	public float getFireRate()
	{
		return Tools.getDecryptNumfloatDefaultMin(m_fireRate);
	}
	public void setFireRate(string fireRate)
	{
		m_fireRate = DESC_.EncryptStaticData(fireRate);
	}
	public int getMapUse()
	{
		return Tools.getDecryptNumIntDefaultMin(m_mapUse);
	}
	public void setMapUse(string mapUse)
	{
		m_mapUse = DESC_.EncryptStaticData(mapUse);
	}

	public int getOldCoin()
	{
		return Tools.getDecryptNumIntDefaultMax(m_oldCoin);
	}
	public void setOldCoin(string oldCoin)
	{
		m_oldCoin = DESC_.EncryptStaticData(oldCoin);
	}

	public float getCoinSale()
	{
		return Tools.getDecryptNumfloatDefaultMin(m_coinSale);
	}
	public void setCoinSale(string coinSale)
	{
		m_coinSale = DESC_.EncryptStaticData(coinSale);
	}
	public float getFireRadius()
	{
		return Tools.getDecryptNumfloatDefaultMin(m_fireRadius);
	}
	public void setFireRadius(string fireRadius)
	{
		m_fireRadius = DESC_.EncryptStaticData(fireRadius);
	}
	public float getAllUpdateCoin()
	{
		return Tools.getDecryptNumfloatDefaultMin(m_allUpdateCoin);
	}
	public void setAllUpdateCoin(string allUpdateCoin)
	{
		m_allUpdateCoin = DESC_.EncryptStaticData(allUpdateCoin);
	}
}

public class IapManage : TSingleton<IapManage>
{
	/// <summary>
	/// Seven slots each, indexed by XML id minus 1.
	/// </summary>
	public Iap[] m_iapCoin;
	public Iap[] m_iapMoney;
	public IapManage()
	{
		m_iapCoin = new Iap[7];
		m_iapMoney = new Iap[7];
	}

	/// <summary>
	/// "Coin" elements fill m_iapCoin and "Money" elements fill m_iapMoney under the same rules.
	/// Only ids 1..7 are accepted, each element has its own try that logs and skips failures, and a
	/// duplicate id overwrites the earlier entry.
	/// </summary>
	public void loadData(string fileName)
	{
		XmlDocument xmlDocument = FileManage.GetSystemFile(fileName);
		XmlElement xmlElement = xmlDocument.DocumentElement;
		XmlNodeList xmlNodelist = xmlElement.GetElementsByTagName("Coin");
		foreach (XmlNode node in xmlNodelist)
		{
			try
			{
				XmlElement xmlElementNode = (XmlElement)node;
				int id = int.Parse(xmlElementNode.GetAttribute("id"));
				if (id < 1 || id > 7)
				{
					continue;
				}

				Iap iap = new Iap();
				iap.id = id;
				iap.setRMB(xmlElementNode.GetAttribute("RMB"));
				iap.setValueData(xmlElementNode.GetAttribute("value"));
				iap.setAddData(xmlElementNode.GetAttribute("addValue"));
				iap.setIapName(xmlElementNode.GetAttribute("iapName"));
				iap.setLastRMB(xmlElementNode.GetAttribute("lastRMB"));
				m_iapCoin[id - 1] = iap;
			}
			catch (Exception ex)
			{
				Debug.Log(ex.ToString());
			}
		}
		xmlNodelist = xmlElement.GetElementsByTagName("Money");
		foreach (XmlNode node in xmlNodelist)
		{
			try
			{
				XmlElement xmlElementNode = (XmlElement)node;
				int id = int.Parse(xmlElementNode.GetAttribute("id"));
				if (id < 1 || id > 7)
				{
					continue;
				}
				Iap iap = new Iap();
				iap.id = id;
				iap.setRMB(xmlElementNode.GetAttribute("RMB"));
				iap.setValueData(xmlElementNode.GetAttribute("value"));
				iap.setAddData(xmlElementNode.GetAttribute("addValue"));
				iap.setIapName(xmlElementNode.GetAttribute("iapName"));
				iap.setLastRMB(xmlElementNode.GetAttribute("lastRMB"));
				m_iapMoney[id - 1] = iap;
			}
			catch (Exception ex)
			{
				Debug.Log(ex.ToString());
			}
		}
	}

	//购买金币 成功返回true
	public bool buyCoin(string iapName, int iapId, int RMB)
	{
		Debug.Log("WJ---iapId:" + iapId);
		if (iapId < 0 || iapId >= m_iapCoin.Length)
		{
			return false;
		}

		if (m_iapCoin[iapId].getRMB() != RMB)
		{
			return false;
		}

		int getCoin = 0;
		getCoin += get_total_coin(2, iapId);
		TDGAVirtualCurrency.OnChargeSuccess(JFPlayerData.Instance.m_orderId);
		JFPlayerData.Instance.addCoin(getCoin);
		JFPlayerData.Instance.addRMB(RMB, false);
		return true;
	}
	//购买钻石
	public bool buyMoney(string iapName, int iapId, int RMB)
	{
		Debug.Log("WJ---iapId:" + iapId);
		if (iapId < 0 || iapId >= m_iapMoney.Length)
		{
			return false;
		}

		if (m_iapMoney[iapId].getRMB() != RMB)
		{
			return false;
		}

		int getMoney = 0;

		getMoney += get_total_coin(1, iapId);

		TDGAVirtualCurrency.OnChargeSuccess(JFPlayerData.Instance.m_orderId);
		JFPlayerData.Instance.addMoney(getMoney);
		JFPlayerData.Instance.addRMB(RMB, false);
		return true;
	}

	/// <summary>
	/// Type 1 reads m_iapMoney, type 2 reads m_iapCoin, and any other type returns 0. A multiplier
	/// above 1 replaces the bonus: with value 100 and addValue 20, multi 1 gives 120 but multi 2
	/// gives 200.
	/// </summary>
	public int get_total_coin(int type, int iapId)
	{
		int total = 0;
		int multi = TSingleton<IapManage>.Instance.get_multi_coin(type, iapId);
		if (type == 1)
		{
			if (multi > 1)
			{
				total = m_iapMoney[iapId].gatValueData() * multi;
			}
			else
			{
				total = m_iapMoney[iapId].gatValueData() + m_iapMoney[iapId].getAddData();
			}
		}
		else if (type == 2)
		{
			if (multi > 1)
			{
				total = m_iapCoin[iapId].gatValueData() * multi;
			}
			else
			{
				total = m_iapCoin[iapId].gatValueData() + m_iapCoin[iapId].getAddData();
			}
		}
		return total;
	}

	/// <summary>
	/// Only slots 0, 1 and 2 map to Global flags, and every other slot gets 1. Slot 2 uses the *1
	/// flag and slot 0 the *3 flag; for example, type 2 with id 0 returns OpenDouble_J3.
	/// </summary>
	public int get_multi_coin(int type, int id)
	{
		//是否开启双倍购买金币
		int multi = 1;
		if (type == 1)
		{
			if (id == 2)
			{
				multi = Global.OpenDouble_Y1;
			}
			else if (id == 1)
			{
				multi = Global.OpenDouble_Y2;
			}
			else if (id == 0)
			{
				multi = Global.OpenDouble_Y3;
			}
		}
		else if (type == 2)
		{
			if (id == 2)
			{
				multi = Global.OpenDouble_J1;
			}
			else if (id == 1)
			{
				multi = Global.OpenDouble_J2;
			}
			else if (id == 0)
			{
				multi = Global.OpenDouble_J3;
			}
		}
		return multi;
	}
}

/// <summary>
/// A purchase pack entry with every field stored in DESC_ form. Name and last RMB are returned as
/// strings via DESC_.DecryptStaticData. RMB reads back through the DefaultMax int helper, while
/// value and bonus use the DefaultMin int helper.
/// </summary>
public class Iap
{
	public int id;
	private string RMB;
	private string valudData;
	private string addData;
	private string iapName;
	private string lastRMB;

	public void setRMB(string value)
	{
		RMB = DESC_.EncryptStaticData(value);
	}

	public int getRMB()
	{
		return Tools.getDecryptNumIntDefaultMax(RMB);
	}

	public void setValueData(string value)
	{
		valudData = DESC_.EncryptStaticData(value);
	}

	public int gatValueData()
	{
		return Tools.getDecryptNumIntDefaultMin(valudData);
	}

	public void setAddData(string value)
	{
		addData = DESC_.EncryptStaticData(value);
	}

	public int getAddData()
	{
		return Tools.getDecryptNumIntDefaultMin(addData);
	}

	public void setIapName(string value)
	{
		iapName = DESC_.EncryptStaticData(value);
	}

	public string getIapName()
	{
		return DESC_.DecryptStaticData(iapName);
	}

	public void setLastRMB(string value)
	{
		lastRMB = DESC_.EncryptStaticData(value);
	}

	public string getLastRMB()
	{
		return DESC_.DecryptStaticData(lastRMB);
	}
}
