using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts one of the host's levels and drives it with the host's typed commands.</summary>
public static class Play
{
	public static readonly List<string> Printed = new List<string>();

	public static void Start(string level, int seed = 1)
	{
		Engine.Reset();
		Printed.Clear();
		Engine.Output = Printed.Add;
		UnityEngine.Random.InitState(seed);
		Levels.Register();
		if (level != null) Engine.LoadLevel(level);
	}

	public static void Do(params string[] commands)
	{
		foreach (var command in commands) Commands.Run(command);
	}

	/// <summary>The line of show that starts with the given text, or null.</summary>
	public static string Seen(string start) { return Engine.Show().FirstOrDefault(l => l.StartsWith(start)); }

	public static int Count(string start) { return Engine.Show().Count(l => l.StartsWith(start)); }

	/// <summary>From the MainMenu, holds the play button until MainScene loads on top.</summary>
	public static PlayerScript StartGame()
	{
		Start("MainMenu");
		Do("wait 0.2", "touch 360 90", "wait 1.1", "release");
		return Object.FindObjectOfType<PlayerScript>();
	}
}
