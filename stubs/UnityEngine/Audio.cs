// Stand-in for UnityEngine.AudioClip, AudioSource and AudioListener: they hold their values and keep play
// state by game time; no sound is made.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// A blank clip stands for one second of sound.
		public float length { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		bool m_playing;
		float m_endTime, m_shotEnd;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		// The clip plays to its end unless it loops; one-shots play to their end whatever loop says.
		public bool isPlaying => m_playing && (loop || Time.time < m_endTime) || Time.time < m_shotEnd;

		public void Play()
		{
			if (clip == null) return;
			m_playing = true;
			m_endTime = Time.time + clip.length;
		}
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (clip != null) m_shotEnd = System.Math.Max(m_shotEnd, Time.time + clip.length);
		}
		public void Stop() { m_playing = false; m_shotEnd = 0f; }
		public void Pause() { Stop(); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
	}

	public class AudioListener : Behaviour
	{
	}
}
