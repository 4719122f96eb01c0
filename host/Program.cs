// Starts the game from its boot scene and reads typed commands from standard input, one a line:
// wait SECONDS | click [ROW/]Type.method [args] | type Type.field TEXT | swipe DX DY | pinch D | show | quit
// Arguments: [--data FOLDER] (the data files, default StreamingAssets beside the host) [--user FOLDER] (saves and settings)
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = null, user = null;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--user") user = args[i + 1];
		}
		GameHost.Start(data, user);
		// The boot scene holds StartScene back for a second; commands begin once it is loaded.
		for (int i = 0; i < 300 && Application.loadedLevelName == "loadscene"; i++) EngineHost.Frame();
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string output = GameHost.Execute(line);
			if (output.Length > 0) Console.Write(output.EndsWith("\n") ? output : output + "\n");
		}
		return 0;
	}
}
