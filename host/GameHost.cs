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
		{ "StartScene", new[] { "GameStart", "LogoAnima" } },
		{ "LoadingScene", new[] { "Loading" } },
		{ "SwitchUIScene", new[] { "UISwitchInputControl", "GuideManage", "ShowGunControl", "GoodsList", "UISceneMapSwitch", "KillTaskManage", "BossItemManage", "LibaoListOpenIco", "UICameraReSet" } },
		{ "Scene_1", Battle }, { "Scene_2", Battle }, { "Scene_3", Battle }, { "Scene_4", Battle },
		{ "Scene_KillMap", Battle }, { "Scene_KillMap_2", Battle }, { "Scene_Daily", Battle },
	};

	static string[] Battle => new[] { "GameControl", "UIInputControl", "GameDataControl", "Player", "Gun", "GunInit", "EnemyController", "OilBombSet", "GameTime", "GameStartShowTalk", "GuideManage" };

	static readonly Assembly GameAssembly = Assembly.Load("Game");

	/// <summary>Sets the data and user folders, hooks scene building and loads the boot scene.</summary>
	public static void Start(string streamingAssets = null, string userData = null)
	{
		EngineHost.Reset();
		if (streamingAssets != null) EngineHost.StreamingAssetsPath = streamingAssets;
		if (userData != null) EngineHost.PersistentDataPath = userData;
		EngineHost.SceneLoader = BuildScene;
		BuildScene("loadscene");
		EngineHost.Frame();
	}

	static void BuildScene(string scene)
	{
		Console.WriteLine("[host] scene " + scene);
		if (!Scenes.TryGetValue(scene, out string[] roots)) return;
		foreach (string name in roots)
		{
			Type type = GameAssembly.GetType(name);
			if (type == null) { Console.WriteLine("[host] no script " + name + " in the build"); continue; }
			if (UnityEngine.Object.FindObjectOfType(type) != null) continue;
			new GameObject(name).AddComponent(type);
		}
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
			case "show":
				return Show();
			case "quit":
				EngineHost.QuitRequested = true;
				return "";
		}
		return "unknown command: " + parts[0];
	}

	static float Num(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

	// A tap on the button wired to Type.method: calls that handler on the live component.
	static string Click(string target, string[] args)
	{
		int dot = target.LastIndexOf('.');
		Type type = dot > 0 ? GameAssembly.GetType(target.Substring(0, dot)) : null;
		if (type == null) return "no such script: " + target;
		string methodName = target.Substring(dot + 1);
		var live = UnityEngine.Object.FindObjectsOfType(type).Cast<Component>()
			.OrderByDescending(c => c.gameObject.activeInHierarchy).FirstOrDefault();
		if (live == null) return "no live " + type.Name;
		MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
			.Where(m => m.Name == methodName).OrderBy(m => Math.Abs(m.GetParameters().Length - args.Length)).FirstOrDefault();
		if (method == null) return "no method " + target;
		ParameterInfo[] ps = method.GetParameters();
		object[] values = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
		{
			Type pt = ps[i].ParameterType;
			if (i < args.Length) values[i] = pt.IsEnum ? Enum.Parse(pt, args[i]) : Convert.ChangeType(args[i], pt, System.Globalization.CultureInfo.InvariantCulture);
			else if (pt == typeof(GameObject)) values[i] = live.gameObject;
			else values[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : (pt.IsValueType ? Activator.CreateInstance(pt) : null);
		}
		try
		{
			object result = method.Invoke(method.IsStatic ? null : live, values);
			if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)live).StartCoroutine(routine);
		}
		catch (TargetInvocationException e)
		{
			Console.WriteLine("[host] " + target + " threw " + e.InnerException);
		}
		EngineHost.Frame();
		return "";
	}

	// The screen: the loaded scene and the text of every active label.
	public static string Show()
	{
		var sb = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
		{
			if (label.gameObject.activeInHierarchy && !string.IsNullOrEmpty(label.text))
				sb.Append(label.gameObject.name).Append(": ").Append(label.text.Replace("\n", " / ")).Append('\n');
		}
		return sb.ToString();
	}
}
