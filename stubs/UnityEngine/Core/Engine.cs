// Stand-in for the Unity engine's script runtime: object lists, life-cycle calls by name, destruction, messages, level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Behaviour> Behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> Routines = new List<Coroutine>();
		internal static readonly List<(Object obj, float at)> Destroys = new List<(Object, float)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();

		// A script method by name and parameter count, private ones of base classes included.
		internal static MethodInfo Method(Type t, string name, int args)
		{
			if (!s_methods.TryGetValue((t, name, args), out MethodInfo m))
			{
				for (Type x = t; m == null && x != null && x != typeof(MonoBehaviour) && x != typeof(Behaviour); x = x.BaseType)
					m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(i => i.Name == name && !i.IsGenericMethodDefinition && i.GetParameters().Length == args);
				s_methods[(t, name, args)] = m;
			}
			return m;
		}

		// Calls a script method; what it throws is logged as Unity does, and an IEnumerator it returns runs as a coroutine.
		internal static bool Call(Behaviour b, string name, int args = 0, object arg = null)
		{
			MethodInfo m = Method(b.GetType(), name, args);
			if (m == null) return false;
			try
			{
				if (m.Invoke(b, args == 0 ? null : new[] { arg }) is IEnumerator e && b is MonoBehaviour mb && b.gameObject.activeInHierarchy) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return true;
		}

		internal static bool Send(GameObject g, string name, object value)
		{
			bool any = false;
			foreach (Component c in g.m_comps.ToArray())
				if (c is MonoBehaviour b && !b.m_dead)
					any |= value != null && Call(b, name, 1, value) || Call(b, name) || Call(b, name, 1, value);
			return any;
		}

		// How many Awakes (with their placeholder filling) are under way.
		internal static int Waking;

		// Awake on the first activation (placeholders filled first), then OnEnable/OnDisable as the state asks.
		internal static void Wake(Behaviour b)
		{
			if (!b.m_dead && !b.m_awake && b.gameObject.Live)
			{
				b.m_awake = true;
				Waking++;
				try { Blanks.Fill(b); Call(b, "Awake"); }
				finally { Waking--; }
			}
			Refresh(b);
		}
		internal static void Sync(GameObject g)
		{
			foreach (GameObject x in g.Tree(true).ToArray())
				foreach (Component c in x.m_comps.ToArray())
					if (c is Behaviour b) Wake(b);
		}
		internal static void Refresh(Behaviour b)
		{
			if (b.gameObject is null) return;
			bool active = b.gameObject.Live;
			// Deactivating the object stops its coroutines, as in Unity.
			if (!active) Routines.ForEach(c => { if (ReferenceEquals(c.m_owner, b)) c.m_done = true; });
			bool live = !b.m_dead && b.m_awake && b.enabled && active;
			if (live == b.m_live) return;
			b.m_live = live;
			Call(b, live ? "OnEnable" : "OnDisable");
		}

		internal static void Kill(Object o, bool callbacks)
		{
			if (o is null || o.m_dead) return;
			if (o is GameObject g)
			{
				foreach (Component c in g.m_comps.ToArray())
					if (!(c is Transform)) Kill(c, callbacks);
				foreach (Transform t in g.transform.m_children.ToArray()) Kill(t.gameObject, callbacks);
				g.transform.m_parent?.m_children.Remove(g.transform);
				g.transform.m_dead = true;
			}
			else if (o is Transform)
			{
				Debug.LogError("Destroying the Transform component is not permitted.");
				return;
			}
			else if (o is Component c)
			{
				if (c is Behaviour b && callbacks)
				{
					if (b.m_live) { b.m_live = false; Call(b, "OnDisable"); }
					if (b.m_awake) Call(b, "OnDestroy");
				}
				c.gameObject.m_comps.Remove(c);
			}
			o.m_dead = true;
		}

		// The level activates: every root object not kept by DontDestroyOnLoad goes, then the host builds the scene.
		internal static void Load(string level)
		{
			foreach (GameObject g in Objects.ToArray())
				if (!g.m_dead && g.transform.m_parent is null && !g.m_keep && !g.m_asset) Kill(g, true);
			Application.s_level = level;
			Time.s_levelTime = Time.time;
			try { EngineHost.SceneLoader?.Invoke(level); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static void Steps(bool endOfFrame)
		{
			foreach (Coroutine c in Routines.ToArray())
			{
				if (c.m_owner.m_dead) c.m_done = true;
				if (!c.m_done && c.Ready(endOfFrame)) c.Step();
			}
		}
	}
}
