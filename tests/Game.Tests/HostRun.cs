using System;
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

	public static string Run(string userFolder, params string[] commands)
	{
		string host = Path.Combine(AppContext.BaseDirectory, "Host.dll");
		var info = new ProcessStartInfo("dotnet", $"\"{host}\" --user \"{userFolder}\"")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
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
