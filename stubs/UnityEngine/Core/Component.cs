// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine, not rebuilt).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_go;

		public GameObject gameObject => m_go;
		public Transform transform => m_go.transform;
		public override string name { get { return m_go?.name; } set { m_go.name = value; } }
		public string tag { get { return m_go.tag; } set { m_go.tag = value; } }
		public bool CompareTag(string t) => m_go.tag == t;

		public Component GetComponent(Type type) => m_go.GetComponent(type);
		public T GetComponent<T>() => m_go.GetComponent<T>();
		public T[] GetComponents<T>() => m_go.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => m_go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => m_go.GetComponentInParent<T>();

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_go.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_go.BroadcastMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		// Awake called, Start called, OnEnable called (and no OnDisable since); built-in behaviours get the same calls.
		internal bool m_awake, m_started, m_live;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				Engine.Refresh(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			Engine.Routines.Add(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Engine.Method(GetType(), methodName, value == null ? 0 : 1) ?? Engine.Method(GetType(), methodName, 1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			Coroutine c = StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
			if (c != null) c.m_name = methodName;
			return c;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_done = true; }
		public void StopCoroutine(IEnumerator routine) => Engine.Routines.ForEach(c => { if (ReferenceEquals(c.m_owner, this) && c.m_root == routine) c.m_done = true; });
		public void StopCoroutine(string methodName) => Engine.Routines.ForEach(c => { if (ReferenceEquals(c.m_owner, this) && c.m_name == methodName) c.m_done = true; });
		public void StopAllCoroutines() => Engine.Routines.ForEach(c => { if (ReferenceEquals(c.m_owner, this)) c.m_done = true; });

		public void Invoke(string methodName, float time) => Engine.Timers.Add(new Engine.Timer { owner = this, method = methodName, at = Time.time + time, rate = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Timers.Add(new Engine.Timer { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
		public void CancelInvoke() => Engine.Timers.RemoveAll(t => ReferenceEquals(t.owner, this));
		public void CancelInvoke(string methodName) => Engine.Timers.RemoveAll(t => ReferenceEquals(t.owner, this) && t.method == methodName);
		public bool IsInvoking() => Engine.Timers.Exists(t => ReferenceEquals(t.owner, this));
		public bool IsInvoking(string methodName) => Engine.Timers.Exists(t => ReferenceEquals(t.owner, this) && t.method == methodName);

		public static void print(object message) => Debug.Log(message);
	}
}
