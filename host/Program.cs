// The start: dotnet run --project host [-- LEVEL] [--seed N] [--prefs FILE], then commands on standard input.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string level = "SplashScreen", prefs = null;
		for (int i = 0; i < args.Length; i++)
		{
			// Each flag takes the argument after it. Any other argument names the level, and the
			// last one given wins.
			if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[++i]));
			else if (args[i] == "--prefs") prefs = args[++i];
			else level = args[i];
		}
		// Prefs are loaded before the first level is built, so its Awake calls already see them.
		// They are saved back only once input ends or a quit is requested.
		if (prefs != null) PlayerPrefs.Load(prefs);
		Levels.Register();
		Engine.LoadLevel(level);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Bad numbers, missing words and unknown keys print "bad command" and the loop goes
			// on; any other exception leaves Main.
			try { Commands.Run(line); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine("bad command: " + line.Trim()); }
		}
		if (prefs != null) PlayerPrefs.Save(prefs);
		return 0;
	}
}
