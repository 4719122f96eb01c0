// Stand-in for UnityEngine.Object (Unity engine, not rebuilt): the base of every engine object, with Unity's null semantics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int s_ids;
		internal int m_id = NewId();
		internal static int NewId() => ++s_ids;
		internal bool m_dead;
		string m_name = "";

		/// <summary>
		/// The name of a destroyed object can still be read and set here; in Unity, touching it
		/// throws a MissingReferenceException.
		/// </summary>
		public virtual string name { get { return m_name; } set { m_name = value; } }
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object o) => o is Object x ? this == x : o == null && m_dead;
		public override int GetHashCode() => m_id;

		// Like Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.m_dead, bn = b is null || b.m_dead;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o == null);

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (!(obj is null)) Engine.Destroys.Add((obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (!(g is null)) g.transform.root.gameObject.m_keep = true;
		}

		public static Object Instantiate(Object original) => Blanks.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Blanks.Clone(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Blanks.Clone(original, null, null);

		// Objects of the loaded scenes (active GameObjects and their components), in creation order.
		internal static IEnumerable<Object> Live(Type type, bool inactive = false)
		{
			foreach (GameObject g in Engine.Objects.ToArray())
			{
				if (g.m_dead || !(inactive ? !g.IsAsset : g.Live)) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.m_comps.ToArray())
					if (type.IsInstanceOfType(c)) yield return c;
			}
		}
		public static Object FindObjectOfType(Type type) => Live(type).FirstOrDefault();
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type type) => Live(type).ToArray();
		public static T[] FindObjectsOfType<T>() where T : Object => Live(typeof(T)).Cast<T>().ToArray();
	}
}
