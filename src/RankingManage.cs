/*
 * Drives a scrolling leaderboard of pre-placed RankingItem rows filtered by three 1-based
 * selections (type, place, time) that index the shared RankingTotalList. Start collects rows and
 * calls LoadStart, which locks scrolling and shows a loading indicator until LoadEnd runs, either
 * as RankingList's callback or directly when LoadData returns false. Scrolling goes through
 * onDragUpdate, which estimates the centred row, fetches another page when loaded rows run short,
 * and arms Update to re-centre near the ends. Selection buttons update visuals and call
 * reSetRankingData, which clears row flags, retitles the board and reloads.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 排行榜类型
/// </summary>
public class RankingManage : MonoBehaviour {

	/// <summary>
	/// Rows in child order of the centring table; row i displays entry i of the current selection.
	/// </summary>
	List<RankingItem> RankingItemList = new List<RankingItem>();
	RankingTotalList RankingList;
	
	public Transform m_ScrollTransform;
	UIScrollView m_ScrollView;
	float m_fRankingStartY;
	public RankingCenterOnItem m_RankingCenterOn;
	/// <summary>
	/// Estimated index of the row at the view centre, recomputed from scroll offset by
	/// bUpdateNewData.
	/// </summary>
	int m_nRankingCenterNum = 5;
	float m_fRankingItemHeight;

	public BoxCollider m_ScrollBarBox;
	public BoxCollider m_ScrollTouchBox;

	//排行榜键值，选项  排行标题 排行文字
	public UISprite m_countrySprite;

	public UISprite m_localSprite;

  	public UISprite m_daySprite;

    public UISprite m_allSprite;

	public Transform m_selectTransform;
	public Transform m_snipTransform;
	public Transform m_headTransform;
	public Transform m_killTransform;
	public UISprite m_snipSprite;
	public UISprite m_headSprite;
	public UISprite m_killSprite;
	private Color colorFull = new Color (1.0f,1.0f,1.0f);
	private Color colorHaf = new Color (0.5f,0.5f,0.5f);
	private Color defaultColor = Color.white;
	private Color dayColor = new Color(0.62745098f,0.91764706f,0.78431374f);
	private Color dayRankFColor = new Color(0,0.91764706f,0.49411765f);
	private Color allColor = new Color(1.0f,0.81568627f,0.44705883f);
	private Color allRankFColor = new Color(1.0f,0.66666667f,0);
	SelectType _selectType = SelectType.Snip;
	SelectPlace _selectPlace = SelectPlace.country;
	SelectTime _selectTime = SelectTime.all;

	public UILabel m_selfName;
	//大键值，选项  选项标题 高分文字

	public UILabel m_selfRankNum;
 	public UILabel m_RankName;
	public Transform m_selfRankSelect;

	//改名字
	public GameObject m_ChangeNameObj;

	public GameObject m_RoleObj;

	public UIButton m_worsipBtn;
	public UISprite m_worsipBtnSprite;
	public UISprite m_worsipBtnBgSprite;

	public UISprite m_RankFSprite;

	public GameObject[] m_sign ;

	#region  初始化数据
	// Use this for initialization
	void Start () {
		Init();
		
		m_RankingCenterOn.onDragCallBack = new RankingCenterOnItem.OnDragFinishedCallBack(onDragUpdate);
		LoadStart();
	}
	void OnEnable(){
		// Refreshes the worship button and signs on every enable; sign i reflects type i+1 since
		// SelectType starts at 1.
		bool bWorsipEnable = JFPlayerData.Instance.getWorsipEnable((int)_selectType);
		m_worsipBtn.isEnabled = bWorsipEnable;
		if(bWorsipEnable){
			m_worsipBtnSprite.spriteName = "mobaishashen";
			m_worsipBtnBgSprite.spriteName = "aabnnnn";
		}else
		{
			m_worsipBtnSprite.spriteName = "mobaishashen2";
			m_worsipBtnBgSprite.spriteName = "aabnnnn2";
		}
		for(int i = 0;i < m_sign.Length;i++){
			m_sign[i].SetActive(JFPlayerData.Instance.getWorsipEnable(i + 1));
		}
	}
	void Init() {
		RankingList = JFPlayerData.Instance.RankingList;
		m_ScrollView = m_ScrollTransform.GetComponent<UIScrollView>();
		m_nRankingCenterNum = 5;
		m_fRankingStartY = m_ScrollTransform.localPosition.y;
		Transform RankTable = m_RankingCenterOn.transform;
		// Needs at least nRankDataMaxNum children or GetChild throws; a child without RankingItem
		// is skipped, shifting later rows down one index.
		for (int i= 0;i < RankingList.nRankDataMaxNum;i++) {
			RankingItem item = RankTable.GetChild(i).GetComponent<RankingItem>();
			if (item != null) {
				RankingItemList.Add(item);
			}
		}
		// Row spacing from the first two rows; rows stacked downward give a positive value, e.g.
		// y=0 and y=-80 give 80. Needs at least two rows.
		m_fRankingItemHeight = (RankingItemList[0].transform.localPosition - RankingItemList[1].transform.localPosition).y;
		//第一次排行榜选项
		m_countrySprite.GetComponent<UIButtonColor>().bUpdateColor = false;
		m_localSprite.GetComponent<UIButtonColor>().bUpdateColor = false;
		m_daySprite.GetComponent<UIButtonColor>().bUpdateColor = false;
		m_allSprite.GetComponent<UIButtonColor>().bUpdateColor = false;

		m_daySprite.color = defaultColor;
		m_localSprite.spriteName = "niu-2";	

		// Matches the default selection, key 1_1_2 in reSetRankingData.
		m_RankName.text = "狙杀总榜";

		//膜拜
		bool bWorsipEnable = JFPlayerData.Instance.getWorsipEnable((int)_selectType);
		m_worsipBtn.isEnabled = bWorsipEnable;
		if(bWorsipEnable){
			m_worsipBtnSprite.spriteName = "mobaishashen";
			m_worsipBtnBgSprite.spriteName = "aabnnnn";
		}else
		{
			m_worsipBtnSprite.spriteName = "mobaishashen2";
			m_worsipBtnBgSprite.spriteName = "aabnnnn2";
		}

		//设置归属地
		m_ChangeLocalObj.SetActive(true);
	}
	/// <summary>
	/// 更新记分榜内容。bAll为真则全部更新
	/// </summary>
	void UpdateRanking(bool bAll = false) {
		// Rows at or past the loaded count are blanked; rows already flagged loaded are skipped
		// unless bAll, so a new page fills only the new rows.
		for (int i = 0;i < RankingList.nRankDataMaxNum;i++) {
			if (i >= RankingList.getLoadDataRateNum((int)_selectType,(int)_selectPlace,(int)_selectTime)) {
				RankingItemList[i].RankingItemStartInit();
				continue; 
			}
			if (RankingItemList[i] == null) {
				Debug.Log("RankingItem get error:" + i.ToString());
				continue;
			}
			if (!bAll) {
				// 如果数据已经加载则呀不再继续加载了
				if (RankingItemList[i].RankingItemLoadStatus) {
					continue;
				}
			}
			RankingData rankingdata = RankingList.getRankData((int)_selectType,(int)_selectPlace,(int)_selectTime,i);
			RankingItemList[i].RankingItemSet(rankingdata,(int)_selectPlace);
		}
		RankingData selfData = RankingList.getSelfRankData((int)_selectType,(int)_selectPlace,(int)_selectTime);
		if (selfData == null || string.IsNullOrEmpty(selfData.Num) || string.IsNullOrEmpty(selfData.ScoreNum) || string.IsNullOrEmpty(selfData.PlayerName)) {
			Debug.Log("self Ranking item get error");
		}else {
			m_selfName.text = selfData.PlayerName;
			// int.Parse throws if Num is not an integer; ranks 1 to 100 show the number, any other
			// shows 100+ and hides the marker.
			int nSelfNum = int.Parse(selfData.Num);
			if (nSelfNum <= 100 && nSelfNum > 0) {
				m_selfRankNum.text = selfData.Num;
				// The marker goes on the row for this rank only when that row is loaded and the
				// rank is below the loaded count, e.g. rank 7 with 20 loaded attaches to row index
				// 6.
				if (nSelfNum < RankingList.getLoadDataRateNum((int)_selectType,(int)_selectPlace,(int)_selectTime) && 
					RankingItemList[nSelfNum - 1] != null && RankingItemList[nSelfNum - 1].RankingItemLoadStatus) {
					m_selfRankSelect.gameObject.SetActive(true);
					m_selfRankSelect.parent = RankingItemList[nSelfNum - 1].transform;
					m_selfRankSelect.localPosition = Vector3.zero;
				}else if (nSelfNum >= RankingList.getLoadDataRateNum((int)_selectType,(int)_selectPlace,(int)_selectTime)) {
					m_selfRankSelect.gameObject.SetActive(false);
				}
			}else {
				m_selfRankNum.text = "100+";
				m_selfRankSelect.gameObject.SetActive(false);
			}
		}
	}

	#endregion
	#region 自动刷新及加载
	/// <summary>
	/// Row index that Update re-centres on, not a frame count: set to 4 near the top and 95 near
	/// the bottom, so the row list must reach index 95.
	/// </summary>
	int nCenterUpdateFrame = 4;
	bool bUpdateCenter = false;
	float fCenterUpdateFrame = 0;
	/// <summary>
	/// 更新操作。如果下一页没有数据，尝试从网络端获取数据
	/// </summary>
	bool bUpdateNewData() {
		// Whole rows scrolled plus 5 gives the centre, e.g. 400 units scrolled at height 80 gives
		// 400/80+5 = 10. Below 5 or above nRankDataMaxNum-4 arms a re-centre.
		m_nRankingCenterNum = (int)((m_ScrollTransform.localPosition.y - m_fRankingStartY) / m_fRankingItemHeight) + 5;
		if (m_nRankingCenterNum < 5) {
			bUpdateCenter = true;
			fCenterUpdateFrame = Time.time;
			nCenterUpdateFrame = 4;
		}else if (m_nRankingCenterNum > RankingList.nRankDataMaxNum - 4) {
			bUpdateCenter = true;
			fCenterUpdateFrame = Time.time;
			nCenterUpdateFrame = 95;
		}
		// Asks for another page when the centre plus 5 reaches the loaded count, unless this
		// selection's page number is -1.
		if (m_nRankingCenterNum + 5 >= RankingList.getLoadDataRateNum((int)_selectType,(int)_selectPlace,(int)_selectTime) &&
			RankingList.getLoadDataPageNum((int)_selectType,(int)_selectPlace,(int)_selectTime) != -1) {
			return true;
		}
		return false;
	}
	public void onScrollBarChange() {
		onDragUpdate();
	}
	/// <summary>
	/// 滑动后自动更新
	/// </summary>
	bool onDragUpdate() {
		// Ignored while a load runs, so drags during a fetch request nothing.
		if (bLoading == true) {
			return false;
		}
		bool re = bUpdateNewData();
		if (re) {
			LoadStart();
		}
		return re;
	}

	/// <summary>
	/// 拖动之后中心定位，移开后需要刷新
	/// </summary>
	void Update() {
		if (bUpdateCenter) {
			// Retries CenterAgain every 0.8 s until it reports success.
			if (Time.time - fCenterUpdateFrame > 0.8f) {
				fCenterUpdateFrame = Time.time;
				if (m_RankingCenterOn.CenterAgain(RankingItemList[nCenterUpdateFrame].transform)) {
					bUpdateCenter = false;
				}
			}
		}
	}
	#endregion

	#region 数据加载
	bool bLoading = false;
	/// <summary>
	/// 开始加载数据
	/// </summary>
	void LoadStart() {
		bLoading = true;
		//进度条
		UISwitchInputControl.getInstance.showLoading();
		// List input stays off until LoadEnd re-enables it, so every load path must reach LoadEnd.
		m_ScrollBarBox.enabled = false;
		m_ScrollTouchBox.enabled = false;
		m_ScrollView.enabled = false;

		// The callback is registered before LoadData; if LoadData returns false it is cleared and
		// LoadEnd runs directly instead.
		RankingList.m_endCallBack = LoadEnd;
		// 如果没有加载到数据。直接调用加载完成函数进行更新。
		if (!RankingList.LoadData((int)_selectType,(int)_selectPlace,(int)_selectTime)) {
			if (RankingList.m_endCallBack != null) {
				RankingList.m_endCallBack = null;
			}
			LoadEnd();
		}
	}
	/// <summary>
	/// 加载数据完成
	/// </summary>
	void LoadEnd() {
		// Partial refresh: only rows not yet flagged loaded are filled.
		UpdateRanking();
		UISwitchInputControl.getInstance.closeLoading();
		m_ScrollBarBox.enabled = true;
		m_ScrollTouchBox.enabled = true;
		m_ScrollView.enabled = true;
		bLoading = false;
	}
	#endregion
	#region 按键

	public void snipType_Item() {
		// Each selection handler sets its enum, updates its buttons' look and calls
		// reSetRankingData to reload.
		_selectType = SelectType.Snip;
		m_selectTransform.parent = m_snipTransform;
		m_selectTransform.localPosition = Vector3.zero;

		m_WriteItemLabel.spriteName = "jusharens";
		m_snipSprite.color = colorFull;
		m_headSprite.color = colorHaf;
		m_killSprite.color = colorHaf;
		reSetRankingData();
	}

	public void headType_Item() {
		_selectType = SelectType.head;
		m_selectTransform.parent = m_headTransform;
		m_selectTransform.localPosition = Vector3.zero;
		
		m_WriteItemLabel.spriteName = "baotourenshu";
		m_snipSprite.color = colorHaf;
		m_headSprite.color = colorFull;
		m_killSprite.color = colorHaf;
		reSetRankingData();
	}
	public void killType_Item() {
		_selectType = SelectType.kill;
		m_selectTransform.parent = m_killTransform;
		m_selectTransform.localPosition = Vector3.zero;
		
		m_WriteItemLabel.spriteName = "shalurenshu";
		m_snipSprite.color = colorHaf;
		m_headSprite.color = colorHaf;
		m_killSprite.color = colorFull;
		reSetRankingData();
	}
	public void countryPlace_Item() {
		_selectPlace = SelectPlace.country;
		m_countrySprite.spriteName = "niu-1";
		m_localSprite.spriteName = "niu-2";
		reSetRankingData();
	}
	public void localPlace_Item() {
		_selectPlace = SelectPlace.local;
		m_localSprite.spriteName = "niu-1";
		m_countrySprite.spriteName = "niu-2";
		reSetRankingData();
	}
	public void dayTime_Item() {
		_selectTime = SelectTime.day;
		m_daySprite.color = dayColor;
		m_allSprite.color = defaultColor;

		m_RankFSprite.color = dayRankFColor;
		reSetRankingData();
	}
	public void allTime_Item() {
		_selectTime = SelectTime.all;
		m_daySprite.color = defaultColor;
		m_allSprite.color = allColor;

		m_RankFSprite.color = allRankFColor;
		reSetRankingData();
	}
	private void reSetRankingData() {
		for (int i = 0;i < RankingItemList.Count;i++) {
			// Clearing every row's flag makes the next UpdateRanking rewrite all rows for the new
			// selection.
			RankingItemList[i].RankingItemLoadStatus = false;
		}
		// The key is type_place_time from the enum values, e.g. head, local, day gives 2_2_1.
		// Unknown keys only log and keep the current title.
		string strRankingName = ((int)_selectType).ToString() + "_" + ((int)_selectPlace).ToString() + "_" + ((int)_selectTime).ToString(); 
		string strResult = string.Empty;
		switch(strRankingName) {
		case "1_1_1":{//狙杀排行榜、全国、每日
			strResult = "狙杀日榜";
				break;
			}
		case "1_1_2":{//狙杀排行榜、全国、总数
			strResult = "狙杀总榜";
				break;
			}
		case "1_2_1":{//狙杀排行榜、地方、每日
			strResult = "狙杀日榜";
				break;
			}
		case "1_2_2":{//狙杀排行榜、地方、总数
			strResult = "狙杀总榜";
				break;
			}
		case "2_1_1":{//爆头排行榜、全国、每日
			strResult = "爆头日榜";
				break;
			}
		case "2_1_2":{//爆头排行榜、全国、总数
			strResult = "致命击杀总榜";
				break;
			}
		case "2_2_1":{//爆头排行榜、地方、每日
			strResult = "致命击杀日榜";
				break;
			}
		case "2_2_2":{//爆头排行榜、地方、总数
			strResult = "致命击杀总榜";
				break;
			}
		case "3_1_1":{//击杀排行榜、全国、每日
				strResult = "杀戮日榜";
				break;
			}
		case "3_1_2":{//击杀排行榜、全国、总数
				strResult = "杀戮总榜";
				break;
			}
		case "3_2_1":{//击杀排行榜、地方、每日
				strResult = "杀戮日榜";
				break;
			}
		case "3_2_2":{//击杀排行榜、地方、总数
				strResult = "杀戮总榜";
				break;
			}
		default:{
				Debug.Log("LoadData str error!");
				break;
			}
		}
		if (!string.IsNullOrEmpty(strResult)) {
			m_RankName.text = strResult;
		}

		bool bWorsipEnable = JFPlayerData.Instance.getWorsipEnable((int)_selectType);
		m_worsipBtn.isEnabled = bWorsipEnable;
		// m_sign is indexed by type minus one, so it needs one entry per SelectType.
		m_sign[(int)_selectType - 1].SetActive(bWorsipEnable);
		if(bWorsipEnable){
			m_worsipBtnSprite.spriteName = "mobaishashen";
			m_worsipBtnBgSprite.spriteName = "aabnnnn";
		}else
		{
			m_worsipBtnSprite.spriteName = "mobaishashen2";
			m_worsipBtnBgSprite.spriteName = "aabnnnn2";
		}

		// Requests centring on row index 4 before reloading for the new selection.
		m_RankingCenterOn.CenterOn(RankingItemList[4].transform, 100f);
		// 获取一页数据
		if (!onDragUpdate()) {
			UpdateRanking();
		}
	}


	///规则
	public void RankRuleOpen_Item()
	{
		m_RoleObj.SetActive(true);
	}
	
	public void RankRuleClose_Item()
	{
		m_RoleObj.SetActive(false);
	}

	//改名字
	public void ChangeNameOpen_Item() {
		// The editor opens prefilled with the current name; closing resets the label the same way.
		m_ChangeNameLabel.text = m_selfName.text;
		m_ChangeNameObj.SetActive(true);
	}
	public void ChangeNameClose_Item() {
		m_ChangeNameLabel.text = m_selfName.text;
		m_ChangeNameObj.SetActive(false);
	}
	public void ChangeNameOK_Item() {
		string newName = m_ChangeNameLabel.text;
		bool containBadWords = BadWordsManage.Instance.isBadWords(newName);
		//判断输入的长度。
		Encoding strcoding = new UTF8Encoding();
		byte[] strvalue = strcoding.GetBytes(newName);
		if (strvalue.Length > 15) {
			UISwitchInputControl.getInstance.UIS_ShowAttrMessage(5,"名称不能大于五个字。");
		}	else if (string.Compare(newName,string.Empty) != 0 && string.Compare(m_selfName.text,newName) != 0 && string.Compare("您的昵称",newName) != 0 && !containBadWords) {
			UISwitchInputControl.getInstance.showLoading();
			JFPlayerData.Instance.ChangeName(newName,ChangeNameEnd);
			UISwitchInputControl.getInstance.ShowDialog("昵称修改成功，请等待排行榜服务器刷新");
		}	else if (string.Compare(newName,string.Empty) == 0 || string.Compare("您的昵称",newName) == 0) {
			UISwitchInputControl.getInstance.UIS_ShowAttrMessage(5,"名称不能为空。");
		}else if (containBadWords) {
			UISwitchInputControl.getInstance.UIS_ShowAttrMessage(5,"名称不合法。");
		}
		ChangeNameClose_Item();
	}
	public void ChangeNameEnd() {
		// Reads the name back from the current selection's self entry and keeps the old label when
		// it is missing.
		RankingData selfData = RankingList.getSelfRankData((int)_selectType,(int)_selectPlace,(int)_selectTime);
		string strName = selfData != null ? selfData.PlayerName : null;
		if (!string.IsNullOrEmpty(strName)) {
			m_selfName.text = strName;
		}
		UISwitchInputControl.getInstance.closeLoading();
	}
	/// <summary>
	///领取按钮 
	/// </summary>
	public void Worsip_Item() {
		// Both FouceLogin and FouceServiceTime must be set before worship is allowed.
		if (!JFPlayerData.Instance.FouceLogin || !JFPlayerData.Instance.FouceServiceTime) {
            UISwitchInputControl.getInstance.UIS_ShowAttrMessage(5,"领取错误，膜拜请连接网络获取排行榜名单！");
			return;
		}
		
		if (JFPlayerData.Instance.getWorsipEnable((int)_selectType)) {
			// castWorsip returns the amount granted; zero is reported as already worshipped today.
			// Success also runs reSetRankingData, which refreshes the button and sign.
			int nWorsipNumc = JFPlayerData.Instance.castWorsip((int)_selectType);
            if (nWorsipNumc != 0)
            {
                UISwitchInputControl.getInstance.showGetGoods(new int[] { 6 }, new int[] { nWorsipNumc }, 0);
                reSetRankingData();
            }else {
                UISwitchInputControl.getInstance.UIS_ShowAttrMessage(5,"领取错误，今天已膜拜!");
            }
		}else {
			UISwitchInputControl.getInstance.UIS_ShowAttrMessage(5,"领取错误，今天已膜拜!");
		}
	}

	/// <summary>
	/// 改变归属地标签
	/// </summary>
	public GameObject m_ChangeLocalObj;
	public GameObject m_ChangeLocalPanel;
	public GameObject m_ChangeLocalScaleObj;
	public GameObject m_ChangeLocalScaleObj2;
	public GameObject m_ChangeLocalScaleObj3;
	public UILabel m_ChangeLabel;
	//记录修改前的值。用于判断是否需要更新服务器。
	string _strProvince;
	public UILabel m_ChangeNameLabel;
	public UISprite m_WriteItemLabel;

	public void ShowChangeLocal_Item()
	{
		m_ChangeLocalPanel.SetActive(true);
		// A saved province overrides the label, otherwise the label text is the baseline for the
		// change check. The list starts closed and m_strLocal holds the label without spaces.
		if (PlayerPrefs.HasKey("strProvince")) {
			_strProvince = PlayerPrefs.GetString("strProvince");
			m_ChangeLabel.text = _strProvince;
		}else {
			_strProvince = m_ChangeLabel.text;
		}
		ChangeLocalClose_Item();
		m_strLocal = m_ChangeLabel.text.Replace(" ", string.Empty);

	}
	public void CloseShowChangeLocal_Item()
	{
		m_ChangeLocalPanel.SetActive(false);
	}
	public void OKShowChangeLocal_Item()
	{
		//不修改服务端没有必要重新提交覆盖。
		if (!_strProvince.Equals(m_ChangeLabel.text)) {
		JFPlayerData.Instance.ChangeUserProvince(m_strLocal);
		PlayerPrefs.SetString("strProvince", m_ChangeLabel.text);
		UISwitchInputControl.getInstance.ShowDialog("所在地修改成功，请等待排行榜服务器刷新");
		}
		CloseShowChangeLocal_Item();
	}
	bool m_bChangeOpen = false;
	public void ChangeLocal_Item()
	{
		// Toggles the province list; m_bChangeOpen tracks which state the tweens last set.
		if(m_bChangeOpen)
			ChangeLocalClose_Item();
		else
			ChangeLocalOpen_Item();
	}
	void ChangeLocalOpen_Item()
	{
		// Opening fades both objects in over 0.05 s and shows the third; ChangeLocalClose_Item
		// reverses each step.
		TweenAlpha.Begin(m_ChangeLocalScaleObj,0.05f,1.0f);
		TweenAlpha.Begin(m_ChangeLocalScaleObj2,0.05f,1.0f);
		m_ChangeLocalScaleObj3.SetActive(true);
		m_bChangeOpen = true;
	}

	string m_strLocal;
	public void ChangeLocalClose_Item()
	{		
		TweenAlpha.Begin(m_ChangeLocalScaleObj,0.05f,0.0f);
		TweenAlpha.Begin(m_ChangeLocalScaleObj2,0.05f,0.0f);
		m_ChangeLocalScaleObj3.SetActive(false);
		m_bChangeOpen = false;
	}
	public void ChangeProvince_Item(string strProvince)
	{
		// Picking a province only updates the label and the space-stripped copy; nothing is sent
		// until OKShowChangeLocal_Item.
		m_ChangeLabel.text = strProvince;
		m_strLocal = strProvince.Replace(" ", string.Empty);
        ChangeLocalClose_Item();
	}

	#endregion
	/// <summary>
	/// Values start at 1 so int casts give the 1-based numbers used in data lookups, title keys and
	/// m_sign[value - 1].
	/// </summary>
	enum SelectType {
		Snip = 1,//狙杀
		head,//爆头
		kill//击杀
	}
	enum SelectPlace {
		country = 1,//全国
		local,//本地
	}
	enum SelectTime {
		day = 1,//每日
		all,//总数
	}
}
