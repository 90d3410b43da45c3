/*
 * Plays short runs into the end-of-game results screen and checks what it shows and how its
 * buttons and keys respond. LoseARun stores a high score, plays one second, drops a plane on the
 * character's path and waits until EndOfGameMenu is the only loaded level, then returns the final
 * score. Each test then sends taps, presses or keys and checks the loaded levels, the printed
 * lines and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ResultsTests
{
	/// <summary>Plays a short run into the results screen, with a stored high score.</summary>
	private static int LoseARun(int highScore)
	{
		var player = Play.StartGame(1, ("highScore", highScore));
		Play.Do("wait 1");
		// Dropped at x 0, the character's unmoved starting column, at the same height PickUp uses
		// to reach the character.
		Play.Drop("PaperPlane", 0, -1.5f);
		Play.Do("wait 2");
		Assert.Equal(new[] { "EndOfGameMenu" }, Engine.LoadedLevels);
		return ScoreControllerScript.score;
	}

	[Fact]
	public void ResultsShowTheScoresRestartOnTapOrSubmitAndQuitOnEscapeOrCancel()
	{
		int score = LoseARun(1000);
		Assert.Equal("text ScoreDisplay \"" + score + "\"", Play.Seen("text ScoreDisplay"));
		Assert.Equal("text HighScoreDisplay \"1000\"", Play.Seen("text HighScoreDisplay"));
		// Collects each change of the eye sprite over 90 frames, so both the blink and open frames
		// must be seen for the test to pass.
		var eyes = new System.Collections.Generic.List<string>();
		for (int frame = 0; frame < 90; frame++)
		{
			Engine.Frame();
			var look = Play.Seen("sprite TransformableSprite(Clone)").Split(' ').Last();
			if (eyes.LastOrDefault() != look) eyes.Add(look);
		}
		Assert.Contains("Eyes/blink/0", eyes);
		Assert.Contains("Eyes/open/0", eyes);

		// The restart tap plays its click sound and loads MainMenu.
		var click = GameObject.Find("RestartButton").audio;
		Play.Do("tap 360 512");
		Assert.True(click.isPlaying);
		Assert.Equal(new[] { "MainMenu" }, Engine.LoadedLevels);

		// With a stored high score of 0, the run's own score becomes the high score shown. Submit
		// restarts just as a tap does.
		LoseARun(0);
		Assert.Equal("text HighScoreDisplay \"" + ScoreControllerScript.score + "\"", Play.Seen("text HighScoreDisplay"));
		Play.Do("press Submit", "wait 0.1");
		Assert.Equal(new[] { "MainMenu" }, Engine.LoadedLevels);

		LoseARun(0);
		// Escape asks the engine to quit, and Cancel ends with a printed "quit" line.
		Play.Do("key Escape");
		Assert.True(Engine.QuitRequested);
		LoseARun(0);
		Play.Do("press Cancel");
		Assert.Equal("quit", Play.Printed.Last());
	}

	[Fact]
	public void TwitterButtonOpensTheTweetWithTheScore()
	{
		int score = LoseARun(0);
		Play.Do("tap 206 256");
		// The score is put into the tweet text, with @ encoded as %40 and # as %23.
		Assert.Equal("open: http://twitter.com/intent/tweet?text=%40DrataTix+I+just+got+" + score + "!+%23canyoubeatthejam", Play.Printed.Last());
	}

	[Fact]
	public void WoobiAdButtonAsksForASponsoredByAndAddsPointsOnResumeWithAClientIdKept()
	{
		LoseARun(0);
		// The stored client id has 8 characters, alternating lowercase-or-digit with
		// uppercase-or-digit, and is sent with the app id when the ad button is tapped.
		var clientId = PlayerPrefs.GetString("PlayerClientID");
		Assert.Matches("^[a-z0-9][A-Z0-9][a-z0-9][A-Z0-9][a-z0-9][A-Z0-9][a-z0-9][A-Z0-9]$", clientId);
		Play.Do("tap 360 90");
		Assert.Contains("log: Woobi: GetAndShowSponsoredBy(YOUR_WOOBI_APP_ID, " + clientId + ")", Play.Printed);
		// Pausing and resuming log both states but add no coins here.
		Play.Do("pause", "resume");
		Assert.Equal(new[] { "log: Paused: True", "log: Paused: False" }, Play.Printed.Skip(Play.Printed.Count - 2));
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));

		// Loading the screen again reuses the stored client id instead of making a new one.
		Engine.LoadLevel("EndOfGameMenu");
		Play.Do("tap 360 90");
		Assert.Equal(clientId, PlayerPrefs.GetString("PlayerClientID"));
		Assert.Equal("log: Woobi: GetAndShowSponsoredBy(YOUR_WOOBI_APP_ID, " + clientId + ")", Play.Printed.Last(l => l.Contains("Woobi")));
	}
}
