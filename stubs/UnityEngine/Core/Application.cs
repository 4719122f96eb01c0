// Stand-in for UnityEngine.Application, Time, Screen, SystemInfo, RuntimePlatform and Debug (Unity engine, not rebuilt).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { Android = 11 }

	public static class Application
	{
		internal static string s_level = "";
		internal static AsyncOperation s_load;

		public static string loadedLevelName => s_level;
		// The load happens at the start of the next frame (once allowSceneActivation is true).
		public static void LoadLevel(string name) => LoadLevelAsync(name);
		public static AsyncOperation LoadLevelAsync(string levelName) => s_load = new AsyncOperation { m_level = levelName };

		public static string persistentDataPath => Directory.CreateDirectory(EngineHost.PersistentDataPath).FullName;
		public static string streamingAssetsPath => Directory.CreateDirectory(EngineHost.StreamingAssetsPath).FullName;
		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static int targetFrameRate { get; set; } = -1;
		public static void Quit() => EngineHost.QuitRequested = true;
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	// A virtual clock: each frame adds EngineHost.FrameStep times timeScale (unscaled values add the step).
	public static class Time
	{
		internal static float s_levelTime;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = EngineHost.FrameStep;
		public static float unscaledDeltaTime { get; internal set; } = EngineHost.FrameStep;
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad => time - s_levelTime;
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier => AndroidDevice.DeviceId;
	}

	// Unity's console: everything goes to standard error, so standard output stays the host's.
	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message ?? "Null");
		public static void LogWarning(object message) => Log("Warning: " + message);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Log("Error: " + message);
		public static void LogException(Exception exception) =>
			Log(string.Join("\n", exception.ToString().Split('\n').Where(l => !l.Contains(" System.Reflection.")).Take(4)));
	}
}
