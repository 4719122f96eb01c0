// Stand-in for UnityEngine.Animator, AnimatorStateInfo and RuntimeAnimatorController. The controller asset is not
// shipped: the animator keeps its parameters and a current state; it starts in "Base Layer.idle", a state
// entered by Play runs for one length (1 s at speed 1) and then returns to that entry state.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
	}

	public struct AnimatorStateInfo
	{
		internal string m_name;
		public int nameHash => Animator.StringToHash(m_name);
		public float normalizedTime { get; internal set; }
	}

	public class Animator : Behaviour
	{
		const string EntryState = "Base Layer.idle";
		readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
		RuntimeAnimatorController m_controller;
		string m_state = EntryState;
		float m_normTime, m_lastTime = -1f, m_speed = 1f;

		public float speed { get { return m_speed; } set { Advance(); m_speed = value; } }
		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_controller; }
			set { m_controller = value; Enter(EntryState); }
		}

		// Hash of a state or parameter name: CRC-32 of its UTF-8 bytes.
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (int)~crc;
		}

		public void SetBool(string name, bool value) { m_params[name] = value; }
		public bool GetBool(string name) => m_params.TryGetValue(name, out object v) && v is bool b && b;
		public void SetInteger(string name, int value) { m_params[name] = value; }
		public void SetLayerWeight(int layerIndex, float weight) { }
		public void StopPlayback() { }
		public bool IsInTransition(int layerIndex) => false;

		public void Play(string stateName) { Enter(stateName.Contains(".") ? stateName : "Base Layer." + stateName); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Advance();
			return new AnimatorStateInfo { m_name = m_state, normalizedTime = m_normTime };
		}

		void Enter(string state) { m_state = state; m_normTime = 0f; m_lastTime = Time.time; }

		void Advance()
		{
			float now = Time.time;
			if (m_lastTime >= 0f) m_normTime += (now - m_lastTime) * m_speed;
			m_lastTime = now;
			if (m_state != EntryState && m_normTime >= 1f) Enter(EntryState);
		}
	}
}
