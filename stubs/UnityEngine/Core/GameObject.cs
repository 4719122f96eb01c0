// Stand-in for UnityEngine.GameObject and SendMessageOptions (Unity engine, not rebuilt).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_comps = new List<Component>();
		internal bool m_active = true, m_keep, m_blank, m_asset;
		internal int m_born = -1; // the frame an Instantiate clone was made in
		readonly Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_go = this;
			m_comps.Add(m_transform);
			Engine.Objects.Add(this);
		}

		public Transform transform => m_transform;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is taken as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is stored as the layer here, while Unity accepts only 0 to 31 and reports an
		/// error for other values.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf => m_active;
		public bool activeInHierarchy => m_active && (m_transform.m_parent is null || m_transform.m_parent.gameObject.activeInHierarchy);
		// Part of a loaded scene and active (not an asset from Resources.Load).
		internal bool IsAsset => m_transform.root.gameObject.m_asset;
		internal bool Live => !m_dead && activeInHierarchy && !IsAsset;

		public void SetActive(bool value)
		{
			if (m_active == value) return;
			m_active = value;
			Engine.Sync(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.m_go = this;
			m_comps.Add(c);
			if (c is Behaviour b)
			{
				Engine.Behaviours.Add(b);
				Engine.Wake(b);
			}
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_comps)
				if (!c.m_dead && type.IsInstanceOfType(c)) return c;
			return Blanks.OnDemand(this, type);
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T[] GetComponents<T>() => m_comps.Where(c => !c.m_dead).OfType<T>().ToArray();

		// This object and its descendants, depth first.
		internal IEnumerable<GameObject> Tree(bool inactive)
		{
			if (m_dead || !inactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform t in m_transform.m_children.ToArray())
				foreach (GameObject g in t.gameObject.Tree(inactive)) yield return g;
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		public Component GetComponentInChildren(Type type, bool includeInactive = false)
		{
			foreach (GameObject g in Tree(includeInactive))
				foreach (Component c in g.m_comps)
					if (!c.m_dead && type.IsInstanceOfType(c)) return c;
			return Blanks.OnDemand(this, type);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
		public T GetComponentInParent<T>()
		{
			for (Transform t = m_transform; !(t is null); t = t.m_parent)
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.m_comps)
						if (!c.m_dead && c is T r) return r;
			return default;
		}

		public static GameObject Find(string name)
		{
			int slash = name.IndexOf('/');
			foreach (GameObject g in Engine.Objects.ToArray())
			{
				if (!g.Live) continue;
				if (slash < 0 && g.name == name) return g;
				if (slash > 0 && g.transform.m_parent is null && g.name == name.Substring(0, slash))
				{
					Transform t = g.transform.Find(name.Substring(slash + 1));
					if (t != null && t.gameObject.Live) return t.gameObject;
				}
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(g => g.Live && g.tag == tag).ToArray();
		// Scene content isn't shipped: when no object has the tag, a blank one with that tag stands for it.
		public static GameObject FindGameObjectWithTag(string tag) =>
			FindGameObjectsWithTag(tag).FirstOrDefault() ?? new GameObject(tag) { tag = tag, m_blank = true };

		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
