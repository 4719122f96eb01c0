// The engine stand-in's host API (no Unity counterpart): the frame loop, scene building hook, posted actions and test reset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>Builds the named scene's root objects; called when a level load activates.</summary>
		public static Action<string> SceneLoader;
		/// <summary>Whether a placeholder may stand for a scene object with this game component (the host leaves out other scenes' roots).</summary>
		public static Func<Type, bool> Placeable;
		/// <summary>The loaded scenes' objects of a type, inactive ones included (not prefabs).</summary>
		public static Object[] FindAll(Type type) => Object.Live(type, true).ToArray();
		public static float FrameStep = 1f / 30f;
		public static string PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "UserData");
		public static string StreamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;
		static readonly List<Action> s_posts = new List<Action>();

		/// <summary>Runs the action at the start of the next frame (callable from any thread).</summary>
		public static void Post(Action action)
		{
			lock (s_posts) s_posts.Add(action);
		}

		public static void UnitySendMessage(string objectName, string method, string arg) =>
			Post(() => GameObject.Find(objectName)?.SendMessage(method, arg));

		/// <summary>One frame: scene activation, posted actions, Start, Update, coroutines, LateUpdate,
		/// end-of-frame coroutines, deferred destroys; then the clock advances by FrameStep times Time.timeScale.</summary>
		public static void Frame()
		{
			Time.deltaTime = FrameStep * Time.timeScale;
			Time.unscaledDeltaTime = FrameStep;
			WWW.Settle();
			AsyncOperation load = Application.s_load;
			if (load != null && load.allowSceneActivation)
			{
				Application.s_load = null;
				Engine.Load(load.m_level);
				load.m_done = true;
			}
			Action[] posts;
			lock (s_posts) { posts = s_posts.ToArray(); s_posts.Clear(); }
			foreach (Action a in posts)
			{
				try { a(); }
				catch (Exception e) { Debug.LogException(e); }
			}
			Behaviour[] all = Engine.Behaviours.ToArray();
			foreach (Behaviour b in all)
				if (b.m_live && !b.m_started) { b.m_started = true; Engine.Call(b, "Start"); }
			foreach (Behaviour b in all)
				if (b.m_live && b.m_started) Engine.Call(b, "Update");
			Engine.Steps(false);
			foreach (Behaviour b in all)
				if (b.m_live && b.m_started) Engine.Call(b, "LateUpdate");
			Engine.Steps(true);
			var due = Engine.Destroys.FindAll(d => d.at <= Time.time);
			Engine.Destroys.RemoveAll(d => d.at <= Time.time);
			foreach (var d in due) Engine.Kill(d.obj, true);
			Engine.Objects.RemoveAll(g => g.m_dead);
			Engine.Behaviours.RemoveAll(b => b.m_dead);
			Engine.Routines.RemoveAll(c => c.m_done);
			Time.time += FrameStep * Time.timeScale;
			Time.realtimeSinceStartup += FrameStep;
			Time.frameCount++;
			Input.keysDown.Clear();
		}

		/// <summary>Runs seconds / FrameStep frames (unscaled, so it ends at timeScale 0 too); stops early on Application.Quit.</summary>
		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / FrameStep); n > 0 && !QuitRequested; n--) Frame();
		}

		/// <summary>For tests: drops every object (no script callbacks), pending loads and posts; clock, timeScale,
		/// loadedLevelName, input and Quit back to the start; PlayerPrefs reload from their file.</summary>
		public static void Reset()
		{
			foreach (GameObject g in Engine.Objects.ToArray()) Engine.Kill(g, false);
			Engine.Objects.Clear();
			Engine.Behaviours.Clear();
			Engine.Routines.Clear();
			Engine.Destroys.Clear();
			lock (s_posts) s_posts.Clear();
			Application.s_load = null;
			Application.s_level = "";
			Time.time = Time.realtimeSinceStartup = Time.s_levelTime = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Time.deltaTime = Time.unscaledDeltaTime = FrameStep;
			Input.Clear();
			PlayerPrefs.Drop();
			QuitRequested = false;
		}
	}
}
