/*
 * Runs the notice panel. Init asks player data for notice "1" and shows loading when GetNoticeInfo
 * returns true. getNoticeInfoFinished reveals the panel and builds one left button per stored
 * notice. Clicking a left button requests that notice. addNoticeRightItem rebuilds the right
 * column from the notice's heading and body texts, and adds a claim button when the notice carries
 * goods. getGoodsItem requests rewards for the selected notice, and getGoodsFinished grants them
 * and redraws. Grid layout waits until the second Update after the content changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoticeManage : MonoBehaviour {

	public UIGrid NoticeLeftBtnGrid;
	public UIGrid NoticeRightBtnGrid;
	public GameObject NoticeLeftBtnObj;
	public Transform NoticeRightWriteGrid;
	public GameObject NoticeRightTittleObj;
	public GameObject NoticeRightWriteObj;
	public GameObject NoticeRightBtnObj;
	public UILabel NoticeMainTittle;

	/// <summary>
	/// Skips Init on the first OnEnable, because Start calls it for that first showing.
	/// </summary>
	private bool bFirstEnable = true;
	/// <summary>
	/// Running counter that names the right-column rows "1", "2", "3" and so on, in creation order.
	/// </summary>
	private int m_NoticeRightID = 0;
	/// <summary>
	/// False means a layout is pending. RePosition waits one extra frame, counted by nLoad, before
	/// laying out.
	/// </summary>
	private bool bLoaded = true;
	private int nLoad;
	/// <summary>
	/// Left buttons are built only once. Later list results add no more buttons.
	/// </summary>
	private bool bAddLeft = true;
	private Vector3 oneVec = Vector3.one;
	private Dictionary<string, NoticeLeftBtn> NoticeLeftItems = new Dictionary<string, NoticeLeftBtn>();
	/// <summary>
	/// Rows created for the notice currently shown. They are destroyed before the next notice is
	/// drawn.
	/// </summary>
	private List<GameObject> RightItems = new List<GameObject>();
	public GameObject initSet_1, initSet_2, initSet_3;

	private static NoticeManage _instance;

	/// <summary>
	/// Finds the scene's NoticeManage on first use and caches it. If none is active, it logs an
	/// error and returns null.
	/// </summary>
	public static NoticeManage getInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof (NoticeManage)) as NoticeManage;

				if (_instance == null)
				{
					Debug.LogError("There needs to be one active NoticeManage script on a GameObject in your scene.");
				}
			}
			return _instance;
		}
	}

	// Use this for initialization
	void Start () {

		// Templates stay hidden. Only their clones are activated.
		NoticeRightTittleObj.SetActive (false);
		NoticeRightWriteObj.SetActive (false);
		NoticeRightBtnObj.SetActive (false);

		Init ();
	}

	void OnEnable()
	{
		if(bFirstEnable)
		{
			bFirstEnable = false;
		}else
		{
			Init ();
		}
	}

	void Init()
	{
		// The panel sections stay hidden until a result arrives.
		initSet_1.SetActive (false);
		initSet_2.SetActive (false);
		initSet_3.SetActive (false);
		if(JFPlayerData.Instance.GetNoticeInfo("1"))
		{
			UISwitchInputControl.getInstance.showLoading();
		}
	}

	void RePosition()
	{
		// For example, after content changes, the first Update raises nLoad to 1 and returns, and
		// the second resets it and lays out. Cell height is the item's height plus 2 units of
		// spacing.
		if (!bLoaded) {
			if (nLoad < 1) {
				nLoad++;
				return;
			} else {
				nLoad = 0;
				bLoaded = true;
				NoticeLeftBtnGrid.cellHeight = NoticeLeftBtnObj.GetComponent<UIWidget> ().localSize.y + 2;
				NoticeRightBtnGrid.cellHeight = NoticeMainTittle.localSize.y + 2;
				NoticeLeftBtnGrid.Reposition ();
				NoticeRightBtnGrid.Reposition ();
			}
		}
	}

	
	// Update is called once per frame
	void Update () {
		RePosition();
	}

	/*
	 * 增加左侧按钮
	 */
	public void addNoticeLeftItem()
	{
		if(bAddLeft)
		{
			bAddLeft = false;
			foreach(KeyValuePair<string, NoticeItemInfo> k in JFPlayerData.Instance.NoticeItems)
			{
				// The notice keyed "1" reuses the template button itself, and all other notices
				// get clones.
				if(JFPlayerData.Instance.NoticeItems[k.Key].key.Equals("1"))
				{
					NoticeLeftItems.Add(k.Key, NoticeLeftBtnObj.GetComponent<NoticeLeftBtn>());
					NoticeLeftItems[k.Key].BtnInfoInit(JFPlayerData.Instance.NoticeItems[k.Key]);
					// The object name becomes the notice key, which New_Item and reSetNew use for
					// lookups.
					NoticeLeftBtnObj.name = JFPlayerData.Instance.NoticeItems[k.Key].key;
				}else
				{
					GameObject b;
					b = Instantiate(NoticeLeftBtnObj, NoticeLeftBtnObj.transform.position, NoticeLeftBtnObj.transform.rotation) as GameObject;
					b.transform.SetParent(NoticeLeftBtnGrid.transform);
					b.transform.localScale = this.oneVec;
					b.name = JFPlayerData.Instance.NoticeItems[k.Key].key;
					NoticeLeftItems.Add(k.Key, b.GetComponent<NoticeLeftBtn>());
					NoticeLeftItems[k.Key].BtnInfoInit(JFPlayerData.Instance.NoticeItems[k.Key]);
				}
			}
		}
	}

	/*
	 * 左侧按钮被点击
	 */
	public void NoticeLeft_Item(string key)
	{
		if(JFPlayerData.Instance.GetNoticeInfo(key))
		{
			UISwitchInputControl.getInstance.showLoading();
		}
	}

	/*
	 * 加载右侧信息
	 */
	public void addNoticeRightItem(NoticeItemInfo info)
	{
		if(!initSet_1.activeSelf)
			initSet_1.SetActive (true);
		if(!initSet_2.activeSelf)
			initSet_2.SetActive (true);
		if(!initSet_3.activeSelf)
			initSet_3.SetActive (true);
		// Clears the previous notice's rows before the new ones are built.
		for(int i=0; i<RightItems.Count; i++)
		{
			Destroy(RightItems[i]);
		}
		RightItems.Clear();
		m_NoticeRightID = 0;
		NoticeMainTittle.text = info.mainTittleStr;
		// Handles body texts 1 and 2 in order. A first segment of "0" means no heading, and each
		// later segment becomes one text row. For example, "0#a#b" produces two text rows.
		for(int y=1; y<3; y++)
		{
			string[] s = info.parseWrite(y);
			if(s!=null)
			{
				if(!s[0].Equals("0"))
				{
					GameObject a;
					m_NoticeRightID++;
					a = Instantiate(NoticeRightTittleObj, NoticeRightTittleObj.transform.position, NoticeRightTittleObj.transform.rotation) as GameObject;
					a.transform.SetParent(NoticeRightWriteGrid);
					a.transform.localScale = this.oneVec;
					a.name = m_NoticeRightID.ToString();
					a.SetActive(true);
					a.GetComponentInChildren<UILabel>().text = s[0];
					RightItems.Add(a);
				}
				for(int i=1; i<s.Length; i++)
				{
					GameObject a;
					m_NoticeRightID++;
					a = Instantiate(NoticeRightWriteObj, NoticeRightTittleObj.transform.position, NoticeRightTittleObj.transform.rotation) as GameObject;
					a.transform.SetParent(NoticeRightWriteGrid);
					a.transform.localScale = this.oneVec;
					a.name = m_NoticeRightID.ToString();
					a.SetActive(true);
					a.GetComponentInChildren<UILabel>().text = s[i];
					RightItems.Add(a);
				}
			}
		}
		if(info.bGetGoods && info.noticeGet!= null)
		{
			GameObject a;
			m_NoticeRightID++;
			a = Instantiate(NoticeRightBtnObj, NoticeRightTittleObj.transform.position, NoticeRightTittleObj.transform.rotation) as GameObject;
			a.transform.SetParent(NoticeRightWriteGrid);
			a.transform.localScale = this.oneVec;
			// Keeps the position given by the parent, but aligns x with the claim button template.
			Vector3 b = a.transform.localPosition;
			b.x = NoticeRightBtnObj.transform.localPosition.x;
			a.transform.localPosition = b;
			a.name = m_NoticeRightID.ToString();
			a.SetActive(true);
			// The claim button is enabled only while the notice's bStatus is true.
			a.GetComponent<NoticeRightBtn>().BtnEnable = info.bStatus;
			RightItems.Add(a);
		}
		// Remembered so getGoodsItem and the claim callback know which notice to use.
		selectKey = info.key;
		if(NoticeLeftItems.ContainsKey(selectKey))
		{
			NoticeLeftItems[selectKey].reSetNew();
		}
		
		// Starts the deferred layout in Update.
		bLoaded = false;
	}

	/*
	 * 获取列表回调
	 */
	public void getNoticeInfoFinished(bool bFinished)
	{
		// On failure, shows a network error, and closes the panel when no notice content is shown
		// yet.
		if(!bFinished)
		{
			UISwitchInputControl.getInstance.ShowMessage(1, "网络错误，请检查网络连接！", 0);
			if(RightItems.Count == 0)
			{
				CloseSelf();
			}
		}
		else
		{
			if(!initSet_1.activeSelf)
				initSet_1.SetActive (true);
			if(!initSet_2.activeSelf)
				initSet_2.SetActive (true);
			if(!initSet_3.activeSelf)
				initSet_3.SetActive (true);
			addNoticeLeftItem();
		}
		// Loading is closed on both the success and the failure path.
		UISwitchInputControl.getInstance.closeLoading();
	}

	string selectKey;
	public void getGoodsItem()
	{
		// Requests rewards only when the selected notice exists, is marked as having goods and has
		// reward data.
		if(JFPlayerData.Instance.NoticeItems.ContainsKey(selectKey)
		   && JFPlayerData.Instance.NoticeItems[selectKey].bGetGoods 
		   && JFPlayerData.Instance.NoticeItems[selectKey].noticeGet!= null)
		{
			JFPlayerData.Instance.GetNoticeGoods(selectKey);
		}
	}

	/*
	 * 领取物品回调
	 */
	public void getGoodsFinished(bool bFinished, string type = null, string[] award = null)
	{
		// Success requires type "1" with award data. The rewards are granted and the notice is
		// redrawn from the stored entry. Any other type, or missing data, shows a claim error.
		if(bFinished)
		{
			if(string.IsNullOrEmpty(type) || award == null)
			{
				UISwitchInputControl.getInstance.ShowMessage(1, "领取错误，请稍后再次尝试！", 0);
			}else if(type.Equals("1"))
			{
				JFPlayerData.Instance.GiveReward(award);
				addNoticeRightItem(JFPlayerData.Instance.NoticeItems[selectKey]);
				if(NoticeLeftItems.ContainsKey(selectKey))
				{
					NoticeLeftItems[selectKey].reSetNew();
				}
			}else
			{
				UISwitchInputControl.getInstance.ShowMessage(1, "领取错误，请稍后再次尝试！", 0);
			}
		}else
		{
			Debug.Log("----------------wjtest--------getGoodsFinished");
			// Failure codes: -1 is a data error, -2 means already claimed and -3 means the notice
			// holds no goods. No type means a network error.
			if(string.IsNullOrEmpty(type))
			{
				UISwitchInputControl.getInstance.ShowMessage(1, "网络链接错误,请稍后再次尝试！", 0);
			}else if(type.Equals("-1"))
			{
				UISwitchInputControl.getInstance.ShowMessage(1, "数据错误,请稍后再次尝试！", 0);
			}else if(type.Equals("-2"))
			{
				UISwitchInputControl.getInstance.ShowMessage(1, "领取错误，已领取！", 0);
			}else if(type.Equals("-3"))
			{
				UISwitchInputControl.getInstance.ShowMessage(1, "领取错误，邮件未包含物品！", 0);
			}else
			{
				UISwitchInputControl.getInstance.ShowMessage(1, "领取错误，请稍后再次尝试！", 0);
			}
		}
		UISwitchInputControl.getInstance.closeLoading();
	}

	public void CloseSelf()
	{
		// Clears the shown flag on UISwitchInputControl before hiding the panel.
		UISwitchInputControl.getInstance.m_isNoticeShow = false;
		this.gameObject.SetActive (false);
	}
}
