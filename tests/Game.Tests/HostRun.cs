using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

// Runs the built host in its own process, feeds it typed commands and returns what it printed.
public static class HostRun
{
	public static string NewUserFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// Starts the game in this test process as a new player: what an earlier run left in the game's statics (the
	// player's data, the save folder FileManage keeps, the first-entry flags) is cleared, as a new process has it.
	public static void StartInProcess(string userFolder = null)
	{
		const System.Reflection.BindingFlags Static = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
		typeof(JFPlayerData).GetField("m_instance", Static).SetValue(null, null);
		typeof(FileManage).GetField("persistentDataPath", Static).SetValue(null, null);
		Global.bAlertNum = Global.bAlertNum2 = true;
		GameHost.Start(null, userFolder ?? NewUserFolder());
	}

	// Waits until the save the game's own thread is writing (JFPlayerData.SaveDataThread, and the one it folds the requests
	// made meanwhile into) is on disk. m_thread is read under the game's lock: the fold clears it and starts the next
	// save inside that lock.
	public static void SavesWritten()
	{
		const System.Reflection.BindingFlags Own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance;
		object player = typeof(JFPlayerData).GetField("m_instance", Own).GetValue(null);
		if (player == null) return;
		var thread = typeof(JFPlayerData).GetField("m_thread", Own);
		object gate = typeof(JFPlayerData).GetField("m_lockThread", Own).GetValue(player);
		var clock = Stopwatch.StartNew();
		while (clock.ElapsedMilliseconds < 10000)
		{
			lock (gate) if (thread.GetValue(player) == null) return;
			System.Threading.Thread.Sleep(10);
		}
	}

	public static string Run(string userFolder, params string[] commands) => Run((IDictionary<string, string>)null, userFolder, commands);

	// env: variables for the host process (e.g. GAME_SERVER_URL, GAME_DEVICE_ID)
	public static string Run(IDictionary<string, string> env, string userFolder, params string[] commands)
	{
		string host = Path.Combine(AppContext.BaseDirectory, "Host.dll");
		var info = new ProcessStartInfo("dotnet", $"\"{host}\" --user \"{userFolder}\"")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		foreach (var kv in env ?? new Dictionary<string, string>()) info.Environment[kv.Key] = kv.Value;
		using var process = Process.Start(info);
		process.ErrorDataReceived += (s, e) => { };
		process.BeginErrorReadLine();
		foreach (string command in commands) process.StandardInput.WriteLine(command);
		process.StandardInput.WriteLine("quit");
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit(120000);
		return output;
	}
}
