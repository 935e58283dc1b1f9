// The start of the game on this machine: it does the Unity player's part (see README.md).
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "game.prefs";
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--prefs") prefs = args[i + 1];
		GamePlayer player = new GamePlayer(prefs);
		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			try { if (!player.Execute(line)) break; }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
		return 0;
	}
}
