// The host: does the engine's part for the game's scripts. It builds each scene's root scripts when the game
// loads that scene, runs frames on the engine stand-in's virtual clock, and takes typed commands, one a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class GameHost
{
	// Each scene name to the root scripts that scene holds (the scenes themselves are not shipped).
	public static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
	{
		{ "loadscene", new[] { "loadscene" } },
		{ "StartScene", new[] { "GameStart", "LogoAnima", "Setting" } },
		{ "LoadingScene", new[] { "Loading" } },
		{ "SwitchUIScene", new[] { "UISwitchInputControl", "GuideManage", "ShowGunControl", "GoodsList", "UISceneMapSwitch", "KillTaskManage", "LibaoListOpenIco", "UICameraReSet", "LibaoMainUILibao",
			"LibaoMainUIVIP", "LibaoMainUILibao01", "LibaoMainUILibao02", "LibaoMainUILibao03", "Libaoxianshi", "LibaoRongyu", "LibaoShenMiStates", "LibaoTime2", "UISceneMapTouch", "MapWillOpen" } },
		{ "Scene_1", Battle }, { "Scene_2", Battle }, { "Scene_3", Battle }, { "Scene_4", Battle },
		{ "Scene_KillMap", Battle }, { "Scene_KillMap_2", Battle }, { "Scene_Daily", Battle },
	};

	// "A+B": one object holding both scripts.
	static string[] Battle => new[] { "GameControl", "Player+SnooperEffect", "Gun", "UIInputControl", "GameDataControl", "EnemyController", "OilBombSet", "TimePanelSet", "GameStartShowTalk", "GuideManage", "GameAudioControl+AudioSource", "Wind+Rigidbody" };

	// Battle wiring the code needs beyond root scripts: the clock scripts sit on the time panel's two displays (hidden
	// until setTimeType shows one); GunInit holds a gun prefab per gun id of each type, and spawns the guns Gun takes.
	static void WireBattle()
	{
		TimePanelSet time = UnityEngine.Object.FindObjectOfType<TimePanelSet>();
		foreach (GameObject g in new[] { time.m_Time_1, time.m_Time_2 }) { g.AddComponent<GameTime>(); g.SetActive(false); }
		var holder = new GameObject("GunInit");
		holder.SetActive(false);
		GunInit guns = holder.AddComponent<GunInit>();
		List<GameObject>[] lists = { guns.Type1Guns, guns.Type2Guns, guns.Type3Guns };
		for (int t = 0; t < 3; t++)
			for (int id = 1; id <= TSingleton<GunDataManage>.Instance.m_guns[t].Keys.DefaultIfEmpty().Max(); id++)
			{
				var prefab = (GameObject)Resources.Load("Guns/Gun_" + (t + 1) + "_" + id);
				prefab.GetComponent<GunInfo>().m_GunInfo_Type = (enGunInfoType)(t + 1);
				lists[t].Add(prefab);
			}
		holder.SetActive(true);
		Gun.getInstance.m_GunsTransform = guns.transform;
		// The video-for-a-prop dialog, hidden until shown.
		UIInputControl input = UnityEngine.Object.FindObjectOfType<UIInputControl>();
		input.UIwatchreward.SetActive(false);
		input.UIwatchreward.AddComponent<WatchRewardCtr>();
		// The restart's energy prompt and the message box: prefabs, as in the hub.
		EnergyPrompt(input.m_EnergyTishi);
		MessageBox(input.m_ShowMessageObj);
		// The gun camera sits under the Player, which a swipe turns within the level's yaw limits.
		Gun.getInstance.m_MainCameraObj.transform.parent = Player.getInstance.transform;
		input.m_Left_Max = -60;
		input.m_Right_Max = 60;
		WireLayout();
	}

	// The energy prompt hides itself once energy is bought, a potion fills it or the free energy is taken.
	static void EnergyPrompt(GameObject prefab)
	{
		prefab.SetActive(false);
		prefab.AddComponent<EnergyTishiManage>().m_EnergyPanel = prefab;
	}

	// The message box hides the pop-up it sits on.
	static void MessageBox(GameObject prefab)
	{
		prefab.SetActive(false);
		prefab.GetComponent<ShowMessage>().m_parent = prefab;
	}

	// The level layout EnemyController loads by the level's names (its PlacePoints, WayPoints and SpawnPoints prefabs): one
	// spawn point born_1 with its move and patrol points (p_1, x_1) and its paths (patrolWay1, fightWay1, one point each), all
	// on the gun camera's first line of sight 20 m ahead; its enemy a placeholder with the colliders the hit rules read by tag,
	// head on that line, body, arm and leg below it. The level scene's hit layers take every layer.
	static void WireLayout()
	{
		int type = PlayerPrefs.GetInt("_type");
		string level = PlayerPrefs.GetString("_level");
		string name = type == 4 ? "Kill_" + level : type == 3 ? "Daily_" + level : PlayerPrefs.GetInt("_unit") + "_" + type + "_" + level;
		Gun.getInstance.m_maskLayer = ~0;
		var spawns = (GameObject)Resources.Load("SpawnPoints_" + name);
		if (spawns.transform.childCount > 0) return;
		Transform cam = Gun.getInstance.m_MainCameraObj.transform;
		Vector3 sight = cam.position + cam.forward * 20;
		GameObject born = Part(spawns, "born_1", "bornPoint", sight), enemy = (GameObject)Resources.Load("Enemies/Soldier");
		born.AddComponent<BornEnemy>().m_enemy = enemy;
		born.AddComponent<LevelGoal>();
		GameObject places = (GameObject)Resources.Load("PlacePoints_" + name), ways = (GameObject)Resources.Load("WayPoints_" + name);
		Part(places, "p_1", "enemyp1", sight);
		Part(places, "x_1", "enemyx1", sight);
		foreach (string way in new[] { "patrolWay1", "fightWay1" })
		{
			GameObject path = Part(ways, way, "Untagged", sight);
			Part(path, "1", "Untagged", sight);
			path.AddComponent<SWS.PathManager>();
		}
		if (enemy.transform.childCount > 0) return;
		string[] tags = { "Enemy_head", "Enemy_head2", "Enemy_arm", "Enemy_leg" };
		for (int i = 0; i < tags.Length; i++) Part(enemy, tags[i], tags[i], new Vector3(0, -i, 0)).AddComponent<BoxCollider>();
	}

	static GameObject Part(GameObject prefab, string name, string tag, Vector3 at)
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = prefab.transform;
		g.transform.position = at;
		return g;
	}

	// On the level's spawn point: made by EnemyController after GameDataControl's Start set up the mission, it takes the enemy
	// type and number that the mission's goal counts (no enemies for a hold-out).
	class LevelGoal : MonoBehaviour
	{
		void Awake()
		{
			GameDataControl goal = GameDataControl.getInstance;
			BornEnemy born = GetComponent<BornEnemy>();
			born.m_enemyType = goal.m_killHeadType != EnemyTypeEnum.None ? goal.m_killHeadType : goal.m_sucKillType != EnemyTypeEnum.None ? goal.m_sucKillType : EnemyTypeEnum.NormalEnemy;
			born.m_enemyNum = Math.Max(0, Math.Max(goal.m_sucNormKillNum, Math.Max(goal.m_killTypeNum, goal.m_KillHeadTypeNum)));
		}
	}

	// The hub's pop-up prefabs (UISwitchInputControl's fields) hold their root script; inactive, as prefabs are.
	static readonly Dictionary<string, string> HubPrefabs = new Dictionary<string, string>
	{
		{ "m_NoticeObj", "NoticeManage" }, { "m_RankingObj", "RankingManage" }, { "m_InvitelObj", "InvitelManage" },
		{ "m_EveryDayObj", "EveryDay" }, { "m_AchievementPanelObj", "UISceneTableAnima" }, { "m_BossShowObj", "BossItemManage" },
		{ "m_LevelInfoObj", "levelInfo" },
	};

	static void WireHub()
	{
		UISwitchInputControl ui = UnityEngine.Object.FindObjectOfType<UISwitchInputControl>();
		foreach (var kv in HubPrefabs)
		{
			var prefab = (GameObject)typeof(UISwitchInputControl).GetField(kv.Key).GetValue(ui);
			prefab.SetActive(false);
			prefab.AddComponent(GameAssembly.GetType(kv.Value));
		}
		// The message box and the settings hide the pop-up they sit on; the settings' sensitivity slider reports each move
		// to them. The settings button is hidden by its SettingSet before main mission 1-6.
		MessageBox(ui.m_ShowMessage);
		EnergyPrompt(ui.m_EnergyTishiObj);
		ui.m_setting.SetActive(false);
		SettingManage settings = ui.m_setting.GetComponent<SettingManage>();
		settings.m_parent = ui.m_setting;
		EventDelegate.Add(settings.m_slider.onChange, settings.clickTouchRatio);
		var settingButton = new GameObject("SettingButton");
		settingButton.transform.SetParent(ui.transform);
		EventDelegate.Add(settingButton.AddComponent<UIButton>().onClick, ui.UIS_Setting);
		settingButton.AddComponent<SettingSet>();
		// The shop and the buy pop-up's gold and silver boxes hold the currency packs; the shop holds the monthly card.
		ui.m_ShopPanelObj.SetActive(false);
		Packs(ui.m_ShopPanelObj, 1, null);
		Packs(ui.m_ShopPanelObj, 2, null);
		var card = new GameObject("ShopCard");
		card.transform.SetParent(ui.m_ShopPanelObj.transform);
		card.AddComponent<ShopCard>();
		ui.m_JFPopBuyPanelObj.SetActive(false);
		JFPopPay pop = ui.m_JFPopBuyPanelObj.GetComponent<JFPopPay>();
		Packs(pop.jinObj, 2, pop);
		Packs(pop.yinObj, 1, pop);
		// The daily tasks' four rows, one per task type; the achievement list's rows, one per achievement; the free-gift pop-up.
		ui.m_EveryDayObj.GetComponent<EveryDay>().m_Items = Enumerable.Range(1, 4).Select(t => { var row = new GameObject("EveryDayItem").AddComponent<EveryDayItem>(); row.m_nType = t; return row; }).ToArray();
		UISceneTableAnima table = ui.m_AchievementPanelObj.GetComponent<UISceneTableAnima>();
		table.m_TableCellsNum = table.m_AchievementNum = (int)EnumAchievement.Achievement_enMax;
		ui.uiFreeGift.AddComponent<JFPopFreeGift>();
		// The share button on the hub's UI root.
		new GameObject("ShareItem").AddComponent<ShareItem>().transform.parent = ui.m_UIRoot;
		// The invite pop-up's four milestone buttons, named by their reward number, with their notes.
		InvitelManage invitel = ui.m_InvitelObj.GetComponent<InvitelManage>();
		invitel.GetBtns = Enumerable.Range(1, 4).Select(n => { var b = new GameObject(n.ToString()); b.transform.SetParent(ui.m_InvitelObj.transform); b.AddComponent<InvitelItem>(); return b; }).ToArray();
		invitel.GetWrites = new GameObject[4];
		invitel.GetWriteLabels = new UILabel[4];
		// The notice pop-up's text line: a label whose [url=...] link ClickURL opens.
		var noticeLine = new GameObject("NoticeRightWrite");
		noticeLine.transform.SetParent(ui.m_NoticeObj.transform);
		noticeLine.AddComponent<ClickURL>().label = noticeLine.AddComponent<UILabel>();
		ui.m_NoticeObj.GetComponent<NoticeManage>().NoticeRightWriteObj = noticeLine;
		// The ranking pop-up's table: a row for each of the board's hundred places, laid out downward.
		var rankTable = new GameObject("RankTable");
		rankTable.transform.SetParent(ui.m_RankingObj.transform);
		ui.m_RankingObj.GetComponent<RankingManage>().m_RankingCenterOn = rankTable.AddComponent<RankingCenterOnItem>();
		for (int i = 0; i < 100; i++)
		{
			var row = new GameObject((i + 1).ToString());
			row.transform.SetParent(rankTable.transform);
			row.transform.localPosition = new Vector3(0, -60 * i, 0);
			row.AddComponent<RankingItem>();
		}
		// The gift icon column: its bar sits in the list that the close tween hides; the triangle is the open button.
		LibaoListOpenIco icons = UnityEngine.Object.FindObjectOfType<LibaoListOpenIco>();
		icons.m_listManage.m_tiao.transform.parent = icons.m_listManage.transform;
		icons.m_listManage.m_sanjiao = icons.gameObject;
		// The gun change panel holds the gun info that UnlockTask refreshes after a purchase (the panel is hidden on the first frame).
		ui.m_GunChangePanelObj.AddComponent<ChangeGunInfo>();
		// The gun screen: one model per gun id of each type; the upgrade panel UIS_GunUpdateItem opens is ShowGunControl's,
		// its centring list sits in the star rows and its items are named "<name>_<attribute>" (ShowGunControl.Update reads it).
		ShowGunControl shop = UnityEngine.Object.FindObjectOfType<ShowGunControl>();
		int[] ids = TSingleton<GunDataManage>.Instance.m_guns.Select(d => d == null ? 0 : d.Count).ToArray();
		shop.m_gunSnip = shop.m_gunSnip.Take(ids[0]).ToArray();
		shop.m_gunChonfeng = shop.m_gunChonfeng.Take(ids[1]).ToArray();
		shop.m_gunZhongji = shop.m_gunZhongji.Take(ids[2]).ToArray();
		ui.m_GunUpdatePanelObj = shop.m_updateControl.gameObject;
		shop.m_center_onChild.transform.parent = shop.m_updateControl.m_starMan.transform;
		for (int i = 0; i < shop.m_TargetCenter.Length; i++) shop.m_TargetCenter[i].name = "Attr_" + i;
		shop.m_updateControl.m_starMan.m_first = shop.m_TargetCenter[0].gameObject;
		// The guide's text label sits in its message box.
		GuideMaskLayer layer = UnityEngine.Object.FindObjectOfType<GuideMaskLayer>();
		if (layer != null) layer.m_showInfo.transform.parent = layer.m_guideMessage.transform;
	}

	// The six currency pack cells of one type (1 silver, 2 gold), named "xxN" for pack 5 - N.
	static void Packs(GameObject box, int type, JFPopPay pop)
	{
		for (int n = 0; n <= 5; n++)
		{
			var cell = new GameObject("xx" + n);
			cell.transform.SetParent(box.transform);
			UISShopCellInit shop = cell.AddComponent<UISShopCellInit>();
			shop.m_nType = type;
			shop.jf_pop = pop;
		}
	}

	// The region map: a lock on each region card (MapSuo), and on each card a highlight per mission tab (TaskItemShow);
	// each mission card holds the requirement list that the not-enough pop-up reads by mission type.
	static void WireMap()
	{
		UISwitchInputControl ui = UnityEngine.Object.FindObjectOfType<UISwitchInputControl>();
		EnterAttrItemManage[] lists = ui.m_attrNotEnoughManage;
		(ui.m_mainJobStartObj.GetComponent<MainJobItem>().m_enterManage = lists[(int)MapType.MainMap]).transform.parent = ui.m_mainJobStartObj.transform;
		(ui.m_moneyJobStartObj.GetComponent<MoneyJobItem>().m_enterManage = lists[(int)MapType.MoneyMap]).transform.parent = ui.m_moneyJobStartObj.transform;
		(ui.m_snipJobStartObj.GetComponent<BossJobItem>().m_enterManage = lists[(int)MapType.SnipMap]).transform.parent = ui.m_snipJobStartObj.transform;
		UISceneMapSwitch map = UnityEngine.Object.FindObjectOfType<UISceneMapSwitch>();
		UnityEngine.Object.FindObjectOfType<UISceneMapTouch>().m_CenterOnChild = map.m_CenterOnChild;
		for (int i = 0; i < TSingleton<MapManage>.Instance.m_map.Length; i++)
		{
			new GameObject("MapSuo").AddComponent<MapSuo>().m_mapid = i + 1;
			foreach (MapType type in Enum.GetValues(typeof(MapType)))
			{
				TaskItemShow tab = new GameObject("TaskItemShow").AddComponent<TaskItemShow>();
				tab.m_center = map.m_CenterOnChild;
				tab.m_parent = map.CenterChilds[i].gameObject;
				tab.m_type = type;
			}
		}
	}

	static readonly Assembly GameAssembly = Assembly.Load("Game");

	/// <summary>Sets the data and user folders, hooks scene building and loads the boot scene.</summary>
	public static void Start(string streamingAssets = null, string userData = null)
	{
		EngineHost.Reset();
		if (streamingAssets != null) EngineHost.StreamingAssetsPath = streamingAssets;
		if (userData != null) EngineHost.PersistentDataPath = userData;
		EngineHost.SceneLoader = BuildScene;
		// Placeholders in a scene never stand for another scene's root scripts.
		EngineHost.Placeable = t => Scenes.TryGetValue(Application.loadedLevelName, out string[] own) && Holds(own, t) || !Scenes.Values.Any(r => Holds(r, t));
		Application.LoadLevel("loadscene");
		EngineHost.Frame();
	}

	static bool Holds(string[] roots, Type t) => roots.Any(n => n.Split('+').Contains(t.Name));

	static void BuildScene(string scene)
	{
		Console.WriteLine("[host] scene " + scene);
		if (!Scenes.TryGetValue(scene, out string[] roots)) return;
		foreach (string name in roots)
		{
			Type type = GameAssembly.GetType(name.Split('+')[0]);
			if (type == null) { Console.WriteLine("[host] no script " + name + " in the build"); continue; }
			if (UnityEngine.Object.FindObjectOfType(type) != null) continue;
			var root = new GameObject(name);
			foreach (string part in name.Split('+')) root.AddComponent(GameAssembly.GetType(part) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + part));
		}
		if (scene.StartsWith("Scene_")) WireBattle();
		if (scene == "SwitchUIScene") WireHub();
		if (scene == "SwitchUIScene") WireMap();
	}

	/// <summary>Runs one command; returns what it prints. "quit" and Application.Quit end the host.</summary>
	public static string Execute(string line)
	{
		string[] parts = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) return "";
		switch (parts[0])
		{
			case "wait":
				EngineHost.Run(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
				return "";
			case "click":
				return Click(parts[1], parts.Skip(2).ToArray());
			case "swipe":
				EasyTouch.RaiseSwipe(new Vector2(Num(parts[1]), Num(parts[2])));
				EngineHost.Frame();
				return "";
			case "pinch":
				EasyTouch.RaisePinch(Num(parts[1]));
				EngineHost.Frame();
				return "";
			case "type":
				return TypeText(parts[1], string.Join(" ", parts.Skip(2)));
			case "key":
				// A phone key (Escape is the back key) pressed for one frame.
				Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), parts[1]));
				EngineHost.Frame();
				return "";
			case "show":
				return Show();
			case "quit":
				EngineHost.QuitRequested = true;
				return "";
		}
		return "unknown command: " + parts[0];
	}

	static float Num(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

	// A tap on the button wired to Type.method: calls that handler on the live component, or on a plain class's static
	// Instance (JFPlayerData), as the game's code reaches it. "Row/Type.method" taps the component on the object named Row
	// or under it (a list's row).
	static string Click(string target, string[] args)
	{
		int slash = target.IndexOf('/');
		string row = slash >= 0 ? target.Substring(0, slash) : null;
		target = target.Substring(slash + 1);
		int dot = target.LastIndexOf('.');
		Type type = dot > 0 ? GameAssembly.GetType(target.Substring(0, dot)) : null;
		if (type == null) return "no such script: " + target;
		string methodName = target.Substring(dot + 1);
		var live = EngineHost.FindAll(type).Cast<Component>().Where(c => row == null || InRow(c.transform, row))
			.OrderByDescending(c => c.gameObject.activeInHierarchy).FirstOrDefault();
		object obj = live ?? (typeof(Component).IsAssignableFrom(type) ? null : type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static)?.GetValue(null));
		if (obj == null) return "no live " + type.Name;
		// A handler wired to a button is tapped through it: a hidden button takes no tap.
		UIButton[] wired = EngineHost.FindAll(typeof(UIButton)).Cast<UIButton>().Where(b => b.onClick.Any(d => d.methodName == methodName && type.IsInstanceOfType(d.target))).ToArray();
		if (wired.Length > 0 && !wired.Any(b => b.gameObject.activeInHierarchy)) return "no live button for " + target;
		MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
			.Where(m => m.Name == methodName).OrderBy(m => Math.Abs(m.GetParameters().Length - args.Length)).FirstOrDefault();
		if (method == null) return "no method " + target;
		ParameterInfo[] ps = method.GetParameters();
		object[] values = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
		{
			Type pt = ps[i].ParameterType;
			if (i < args.Length) values[i] = pt.IsEnum ? Enum.Parse(pt, args[i]) : Convert.ChangeType(args[i], pt, System.Globalization.CultureInfo.InvariantCulture);
			else if (pt == typeof(GameObject)) values[i] = live?.gameObject;
			else values[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : (pt.IsValueType ? Activator.CreateInstance(pt) : null);
		}
		try
		{
			object result = method.Invoke(method.IsStatic ? null : obj, values);
			if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)live).StartCoroutine(routine);
		}
		catch (TargetInvocationException e)
		{
			Console.WriteLine("[host] " + target + " threw " + e.InnerException);
		}
		EngineHost.Frame();
		return "";
	}

	static bool InRow(Transform t, string row) => t != null && (t.name == row || InRow(t.parent, row));

	// Text typed into the input whose label is the live component's field Type.field, or a slider held there moved to a value.
	static string TypeText(string target, string text)
	{
		int dot = target.LastIndexOf('.');
		Type type = dot > 0 ? GameAssembly.GetType(target.Substring(0, dot)) : null;
		Component live = type == null ? null : UnityEngine.Object.FindObjectsOfType(type).Cast<Component>().OrderByDescending(c => c.gameObject.activeInHierarchy).FirstOrDefault();
		object field = live == null ? null : type.GetField(target.Substring(dot + 1))?.GetValue(live);
		if (field is UIProgressBar slider) slider.value = Num(text);
		else if (field is UILabel label) label.text = text;
		else return "no label or slider " + target;
		return "";
	}

	// The screen: the loaded scene and the text of every shown label.
	public static string Show()
	{
		var sb = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
		{
			if (label.enabled && label.gameObject.activeInHierarchy && !string.IsNullOrEmpty(label.text))
				sb.Append(label.gameObject.name).Append(": ").Append(label.text.Replace("\n", " / ")).Append('\n');
		}
		return sb.ToString();
	}
}
