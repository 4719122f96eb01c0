// Stand-in for UnityEngine's coroutine types: YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal string m_level;
		internal bool m_done;
		public bool isDone => m_done;
		// A scene load waits at 0.9 until it is activated, as in Unity.
		public float progress => m_done ? 1f : 0.9f;
		public bool allowSceneActivation { get; set; } = true;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal bool m_done;
		readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		object m_wait;
		float m_until;
		int m_frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_stack.Push(routine);
		}

		// Runs the routine up to its next yield; a yielded IEnumerator runs nested at once.
		internal void Step()
		{
			while (!m_done)
			{
				IEnumerator top = m_stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); m_done = true; return; }
				if (!more)
				{
					m_stack.Pop();
					m_done = m_stack.Count == 0;
					continue;
				}
				if (top.Current is IEnumerator nested) { m_stack.Push(nested); continue; }
				m_wait = top.Current;
				m_frame = Time.frameCount;
				if (m_wait is WaitForSeconds w) m_until = Time.time + w.m_seconds;
				return;
			}
		}

		// Whether what it waits for has come; endOfFrame is the pass after LateUpdate.
		internal bool Ready(bool endOfFrame)
		{
			if (m_wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (m_wait is Coroutine c) return c.m_done;
			if (m_wait is AsyncOperation a) return a.isDone;
			if (m_wait is WWW www) return www.isDone;
			return Time.frameCount > m_frame && (!(m_wait is WaitForSeconds) || Time.time >= m_until);
		}
	}
}
