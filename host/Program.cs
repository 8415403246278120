// The host: does Unity's part for the game's scripts. It builds the scene, shows the title and reads commands,
// one a line, from the terminal or a piped file: tap NAME, type TEXT, wait SECONDS, show, quit.
// Settings (environment): PLAYERPREFS_FILE (the save file), RANKING_URL (the ranking server; default: a local stand-in),
// BLUETOOTH_PORT (tag mode's link: two hosts with the same port are the two devices; default 47800).
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
	public const int FramesPerSecond = 30;

	public static int Main(string[] args)
	{
		RankingUI.StartServer();
		Scene.Build();
		Wait(0.5f);
		Console.Write(Commands.Show());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			int space = line.IndexOf(' ');
			string cmd = space < 0 ? line : line.Substring(0, space);
			string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
			string error = null;
			switch (cmd)
			{
				case "tap": error = Commands.Tap(arg); Wait(1f / FramesPerSecond); break;
				case "type": error = Commands.Type(arg); break;
				case "wait": Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
				case "show": Console.Write(Commands.Show()); break;
				case "quit": Engine.Quit(); return 0;
				default: error = "commands: tap NAME, type TEXT, wait SECONDS, show, quit"; break;
			}
			if (error != null) Console.WriteLine(error);
		}
		Engine.Quit();
		return 0;
	}

	/// <summary>Runs frames at 30 per second in real time, so two hosts on one machine advance together.</summary>
	static void Wait(float seconds)
	{
		var clock = Stopwatch.StartNew();
		int frames = (int)Math.Round(seconds * FramesPerSecond);
		for (int i = 1; i <= frames; i++)
		{
			Engine.Tick(1f / FramesPerSecond);
			int ahead = (int)(i * 1000L / FramesPerSecond - clock.ElapsedMilliseconds);
			if (ahead > 0) Thread.Sleep(ahead);
		}
	}
}
