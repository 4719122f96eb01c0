// Stand-in for what Unity's scenes, prefabs and assets would hold (blank placeholders), and for Instantiate's cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Blanks
	{
		const int Count = 16, MaxDepth = 3;
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly Stubs = typeof(Object).Assembly;
		static readonly MethodInfo s_memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static readonly Dictionary<Type, FieldInfo[]> s_serialized = new Dictionary<Type, FieldInfo[]>(), s_copied = new Dictionary<Type, FieldInfo[]>();
		static int s_depth;

		static bool Serialized(FieldInfo f) => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly;
		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

		// The fields of the game's own classes that Unity would fill from the scene: public or [SerializeField] (the scene's
		// content replaces a field initializer's empty list).
		static FieldInfo[] SerializedFields(Type t)
		{
			if (!s_serialized.TryGetValue(t, out FieldInfo[] r))
			{
				var l = new List<FieldInfo>();
				for (Type x = t; x != null && x.Assembly != Stubs; x = x.BaseType) l.AddRange(x.GetFields(Fields).Where(Serialized));
				s_serialized[t] = r = l.ToArray();
			}
			return r;
		}

		// Nesting counts only through arrays and lists (single fields reuse the scene's one object, so they end).
		internal static void Fill(Behaviour b)
		{
			foreach (FieldInfo f in SerializedFields(b.GetType()))
			{
				Type ft = f.FieldType, et = ft.IsArray ? ft.GetElementType() : IsList(ft) ? ft.GetGenericArguments()[0] : null;
				object v = f.GetValue(b);
				if (typeof(Object).IsAssignableFrom(ft))
				{
					if (v is null) f.SetValue(b, Make(ft, f.Name, b, true));
				}
				else if (ft == typeof(string)) { if (v is null) f.SetValue(b, ""); }
				else if (et != null && (v is null || typeof(Object).IsAssignableFrom(et) && (ft.IsArray || ((IList)v).Count == 0)) && s_depth < MaxDepth)
				{
					bool obj = typeof(Object).IsAssignableFrom(et);
					if (!obj && !(et.IsValueType || et == typeof(string))) continue;
					IList a = (IList)v ?? (ft.IsArray ? Array.CreateInstance(et, Count) : (IList)Activator.CreateInstance(ft));
					s_depth++;
					try
					{
						// Elements are named by their 1-based number ("00000001"), as scene lists often carry one in the name.
						for (int i = 0; i < (ft.IsArray ? a.Count : Count); i++)
						{
							object e = !obj ? (et == typeof(string) ? "" : Activator.CreateInstance(et)) : ft.IsArray && a[i] != null ? a[i] : Make(et, (i + 1).ToString("D8"), b, false);
							if (ft.IsArray) a[i] = e; else a.Add(e);
						}
					}
					finally { s_depth--; }
					f.SetValue(b, a);
				}
			}
		}

		static bool Addable(Type t) => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
			&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform);

		static GameObject Child(string name, Component owner)
		{
			var g = new GameObject(name) { m_blank = true };
			g.transform.SetParent(owner.transform, false);
			return g;
		}

		static Object Make(Type t, string name, Component owner, bool reuse)
		{
			if (t == typeof(GameObject)) return Child(name, owner);
			if (t == typeof(Transform)) return Child(name, owner).transform;
			if (!typeof(Component).IsAssignableFrom(t)) return Asset(t, name);
			if (!Addable(t)) return null;
			if (t.Assembly == Stubs) return Child(name, owner).AddComponent(t);
			// A game component stands for a scene object: the one already there, else a new blank object.
			Object found = reuse ? Object.Live(t, true).FirstOrDefault() : null;
			if (found is null && EngineHost.Placeable?.Invoke(t) == false) return null;
			if (found != null || !reuse) return found ?? new GameObject(name) { m_blank = true }.AddComponent(t);
			// A new scene object is filled in full whatever the depth (only list elements can nest without end).
			int depth = s_depth;
			s_depth = 0;
			try { return new GameObject(t.Name) { m_blank = true }.AddComponent(t); }
			finally { s_depth = depth; }
		}

		// A blank asset (Material, Texture, AudioClip...) from its simplest constructor with default arguments.
		internal static Object Asset(Type t, string name)
		{
			if (t.IsAbstract) return null;
			ConstructorInfo c = t.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			try
			{
				var o = (Object)c?.Invoke(c.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
				if (o != null) o.name = name;
				return o;
			}
			catch (Exception) { return null; }
		}

		// Resources.Load and asset bundles: a placeholder prefab (not part of the scene) named after the path. Art (textures,
		// lightmaps) isn't shipped: a load of it finds nothing, as Unity's for a missing file.
		internal static Object Loaded(string path, Type t)
		{
			if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) return null;
			var g = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { m_blank = true, m_asset = true };
			return t == typeof(GameObject) ? g : (Object)g.GetComponent(t);
		}

		// On a placeholder, a component the scene would have held is added when asked for.
		internal static Component OnDemand(GameObject g, Type t)
		{
			if (!g.m_blank || g.m_dead || !Addable(t)) return null;
			Component c = g.m_comps.FirstOrDefault(x => !x.m_dead && t.IsInstanceOfType(x));
			if (c != null) return c;
			c = g.AddComponent(t);
			// A prefab's fields are set whether or not its object is active.
			if (c is Behaviour w && !w.m_awake) Fill(w);
			// Asked for outside any Awake, and not on a clone made this frame, it stands for a scene object that has started.
			bool fresh = false;
			for (Transform x = g.transform; x != null; x = x.m_parent) fresh |= x.gameObject.m_born == Time.frameCount;
			if (c is Behaviour b && b.m_live && !b.m_started && Engine.Waking == 0 && !fresh) { b.m_started = true; Engine.Call(b, "Start"); }
			return c;
		}

		#region Instantiate
		internal static Object Clone(Object o, Vector3? pos, Quaternion? rot)
		{
			if (o is null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = o as GameObject ?? (o as Component)?.gameObject;
			if (src is null)
			{
				var a = (Object)s_memberwise.Invoke(o, null);
				a.m_id = Object.NewId();
				return a;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = Copy(src, map);
			root.name = src.name + "(Clone)";
			root.transform.m_lp = pos ?? src.transform.position;
			root.transform.m_lr = rot ?? src.transform.rotation;
			foreach (var kv in map.ToArray())
				if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
			Engine.Sync(root);
			return map[o];
		}

		static GameObject Copy(GameObject s, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name) { tag = s.tag, layer = s.layer, m_active = s.m_active, m_blank = s.m_blank, m_born = Time.frameCount };
			Transform t = g.transform, st = s.transform;
			map[s] = g;
			map[st] = t;
			t.m_lp = st.m_lp;
			t.m_lr = st.m_lr;
			t.m_ls = st.m_ls;
			foreach (Component c in s.m_comps.ToArray())
			{
				if (c is Transform || c.m_dead) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_go = g;
				g.m_comps.Add(n);
				map[c] = n;
				if (n is Behaviour b) Engine.Behaviours.Add(b);
			}
			foreach (Transform ch in st.m_children.ToArray())
			{
				if (ch.m_dead) continue;
				Transform ct = Copy(ch.gameObject, map).transform;
				ct.m_parent = t;
				t.m_children.Add(ct);
			}
			return g;
		}

		// What Unity would serialize: values, engine objects, arrays and lists of them, [Serializable] classes (no delegates).
		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (IsList(t)) return Serializable(t.GetGenericArguments()[0]);
			return !typeof(Delegate).IsAssignableFrom(t) && (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| !t.IsGenericType && t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false));
		}

		// Fields a clone takes over: the serialized ones of game classes, all but delegates of the stand-ins' own classes.
		static FieldInfo[] CopiedFields(Type t)
		{
			if (!s_copied.TryGetValue(t, out FieldInfo[] r))
			{
				var l = new List<FieldInfo>();
				for (Type x = t; x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component); x = x.BaseType)
					l.AddRange(x.GetFields(Fields).Where(f => x.Assembly == Stubs ? !typeof(Delegate).IsAssignableFrom(f.FieldType) : Serialized(f) && Serializable(f.FieldType)));
				s_copied[t] = r = l.ToArray();
			}
			return r;
		}

		static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
		{
			if (s is Behaviour sb) ((Behaviour)d).enabled = sb.enabled;
			foreach (FieldInfo f in CopiedFields(s.GetType())) f.SetValue(d, Remap(f.GetValue(s), map));
		}

		// References into the cloned hierarchy point to the clones; arrays, collections and [Serializable] objects are copied.
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object r) ? r : o;
				case EventDelegate d when d.target != null && map.TryGetValue(d.target, out Object clone): return d.For(clone);
				case Array a when a.Rank == 1:
					var na = (Array)a.Clone();
					for (int i = 0; i < na.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
					return na;
				case IList l when IsList(v.GetType()):
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object x in l) nl.Add(Remap(x, map));
					return nl;
				case ICollection when !(v is string):
					try { return Activator.CreateInstance(v.GetType(), v); }
					catch (Exception) { return v; }
			}
			Type t = v.GetType();
			return t.IsClass && !(v is string) && t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false) ? s_memberwise.Invoke(v, null) : v;
		}
		#endregion
	}
}
