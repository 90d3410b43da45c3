// The player's typed commands, one a line; see the README for the list.
using System;
using System.Globalization;
using UnityEngine;

public static class Commands
{
	/// <summary>
	/// Parses with the invariant culture, so "0.5" reads the same on any machine; text that is not
	/// a number throws FormatException, which Program reports as a bad command.
	/// </summary>
	private static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Carries out one command line; input commands run the frame they belong to.</summary>
	public static void Run(string line)
	{
		// Anything after '#' is dropped, so "tap 1 2 # note" runs as "tap 1 2". A blank line or a
		// comment-only line splits into no words and is ignored.
		var hash = line.IndexOf('#');
		if (hash >= 0) line = line.Substring(0, hash);
		var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0])
		{
			// Runs round(seconds × 60) frames, so "wait 0.5" runs 30 frames.
			case "wait": Engine.Run(F(words[1])); break;
			case "touch": Engine.SetTouch(F(words[1]), F(words[2]), TouchPhase.Began); Engine.Frame(); break;
			case "move": Engine.SetTouch(F(words[1]), F(words[2]), TouchPhase.Moved); Engine.Frame(); break;
			case "release": Engine.Release(); Engine.Frame(); break;
			// Costs two frames: the touch frame sees phase Began, and the release frame sees
			// Ended.
			case "tap": Run("touch " + words[1] + " " + words[2]); Run("release"); break;
			case "press": Engine.PressButton(words[1]); Engine.Frame(); break;
			// The first frame sees the key down; Frame then moves it to keysUp, so the second
			// frame sees it released.
			case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); Engine.Frame(); Engine.Frame(); break;
			// Runs no frame, and the value holds until it is set again.
			case "axis": Engine.SetAxis(words[1], F(words[2])); break;
			case "click": Engine.Click(F(words[1]), F(words[2])); Engine.Frame(); break;
			// The words after the coordinates are joined back with single spaces, so runs of
			// spaces inside the text collapse to one.
			case "type": Engine.Type(F(words[1]), F(words[2]), string.Join(" ", words, 3, words.Length - 3)); Engine.Frame(); break;
			case "pause": Engine.Pause(true); break;
			case "resume": Engine.Pause(false); break;
			case "show": foreach (var l in Engine.Show()) Engine.Output(l); break;
			case "prefs": foreach (var p in PlayerPrefs.All) Engine.Output(p.Key + " = " + p.Value); break;
			default: Engine.Output("unknown command: " + words[0]); break;
		}
	}
}
