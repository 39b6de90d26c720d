using System;
using System.IO;

/// <summary>
/// The start: boots the game headless and reads typed commands from standard input, one a line, printing
/// what changed after each. --data DIR chooses the folder for saves and prefs; --link URL opens the app with that deep link.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string saveDir = cHost.DefaultSaveFolder();
		string link = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length) saveDir = args[++i];
			else if (args[i] == "--link" && i + 1 < args.Length) link = args[++i];
			else
			{
				Console.Error.WriteLine("usage: Host [--data DIR] [--link URL]");
				return 2;
			}
		}

		cHost host = new cHost();
		host.Boot(cHost.FindDataFolder(), Path.GetFullPath(saveDir), link);
		Console.WriteLine(host.Screen());

		string line;
		bool typedQuit = false;
		while (!host.HasQuit && (line = Console.ReadLine()) != null)
		{
			typedQuit = line.Trim().ToLowerInvariant() == "quit";
			string output = host.Command(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
		if (host.HasQuit && !typedQuit) Console.WriteLine("(the game quit)");
		host.Shutdown();
		return 0;
	}
}
