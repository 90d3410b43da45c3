/*
 * Drives the SplashScreen and MainMenu levels from a fresh start with Play.Start, sometimes with
 * stored int prefs. Touches are typed in screen pixels. The tests then check the sprite and text
 * lines of the host's show, printed level loads, PlayerPrefs and Engine.LoadedLevels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashScrollsUpThenLoadsTheMenuAndShowsAnUnlockOnlyOnce()
	{
		Play.Start("SplashScreen");
		Play.Do("wait 0.5");
		// Half a second in, the splash sprite is drawn at world (0, 0).
		Assert.StartsWith("sprite SplashDisplayController world (0.00, 0.00)", Play.Seen("sprite SplashDisplayController"));
		Assert.EndsWith(" Splash", Play.Seen("sprite SplashDisplayController"));
		Play.Do("wait 1");
		Assert.DoesNotContain("level: MainMenu", Play.Printed);
		// The menu is not loaded 1.5 seconds in, but is by 2.5 seconds.
		Play.Do("wait 1");
		Assert.Contains("level: MainMenu", Play.Printed);

		// With the unlock flag set, the menu loads within 1.1 seconds, sooner than after the plain
		// splash.
		Play.Start("SplashScreen", 1, ("unlockedCharacterSplash", 1));
		Play.Do("wait 0.5");
		Assert.EndsWith(" Splash/Scarlett", Play.Seen("sprite SplashDisplayController"));
		// Showing the unlock splash clears the flag back to 0, so the next splash is the plain
		// one.
		Assert.Equal(0, PlayerPrefs.GetInt("unlockedCharacterSplash"));
		Play.Do("wait 0.6");
		Assert.Contains("level: MainMenu", Play.Printed);
	}

	[Fact]
	public void CoinCountShowsTheStoredCoinsSizedToTheScreen()
	{
		Play.Start("MainMenu", 1, ("coins", 12));
		Play.Do("wait 0.1");
		// The text is "x" followed by the stored coin count, 12 here.
		Assert.Equal("text CoinCount \"x12\"", Play.Seen("text CoinCount"));
		Assert.Equal(49, GameObject.Find("CoinCount").guiText.fontSize);
	}

	[Fact]
	public void DraggingTheCharacterSlidesInTheNextOrPreviousOneAndSavesTheChoice()
	{
		Play.Start("MainMenu");
		Play.Do("wait 0.1");
		Assert.EndsWith(" Inkjet/sleeping", Play.Seen("sprite CurrentCharacter"));
		Assert.Contains(" HoldToPlay/", Play.Seen("sprite LockedOrPlay"));
		Assert.NotNull(Play.Seen("sprite MrSparkles"));
		Assert.NotNull(Play.Seen("sprite MrSleepy"));

		Play.Do("touch 360 400", "move 200 400");
		// While the finger drags, the play or lock sprite is hidden.
		Assert.Null(Play.Seen("sprite LockedOrPlay"));
		Play.Do("release", "wait 0.3");
		Assert.EndsWith(" CharacterLocked", Play.Seen("sprite CurrentCharacter"));
		// The locked character must settle at world (0, -3) within 0.3 seconds of the release.
		Assert.StartsWith("sprite CurrentCharacter world (0.00, -3.00)", Play.Seen("sprite CurrentCharacter"));
		Assert.Contains(" Locked/", Play.Seen("sprite LockedOrPlay"));
		Assert.Null(Play.Seen("sprite MrSparkles"));
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedCharacter"));

		// A second leftward drag returns to character 0.
		Play.Do("touch 360 400", "move 200 400", "release", "wait 0.3");
		Assert.EndsWith(" Inkjet/sleeping", Play.Seen("sprite CurrentCharacter"));
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedCharacter"));

		// A rightward drag from character 0 also reaches character 1, as in a cycle of two
		// characters.
		Play.Do("touch 360 400", "move 500 400", "release", "wait 0.3");
		Assert.EndsWith(" CharacterLocked", Play.Seen("sprite CurrentCharacter"));
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedCharacter"));
	}

	[Fact]
	public void HoldingPlayLongEnoughStartsTheGameOnTopOfTheMenu()
	{
		Play.Start("MainMenu");
		Play.Do("wait 0.1");
		Assert.Null(Play.Seen("sprite LevelLoading"));
		// Screen y 90 is the hold-to-play spot; half a second of holding shows the loading sprite.
		Play.Do("touch 360 90", "wait 0.5");
		Assert.NotNull(Play.Seen("sprite LevelLoading"));
		// Releasing after half a second cancels: MainScene never loads and the loading sprite goes
		// away.
		Play.Do("release", "wait 1");
		Assert.DoesNotContain("level: MainScene", Play.Printed);
		Assert.Null(Play.Seen("sprite LevelLoading"));

		Play.Do("touch 360 90", "wait 1.1");
		Assert.Contains("level: MainScene", Play.Printed);
		// MainScene is added on top of MainMenu, yet the menu's own objects and its
		// CharacterSelectionScript are gone.
		Assert.Equal(new[] { "MainMenu", "MainScene" }, Engine.LoadedLevels);
		Assert.True(Object.FindObjectOfType<PlayerScript>().enabled);
		Assert.Null(GameObject.Find("MrSparkles"));
		Assert.Null(GameObject.Find("LockedOrPlay"));
		Assert.Null(GameObject.Find("Main_Menu_Logo"));
		Assert.Null(Object.FindObjectOfType<CharacterSelectionScript>());
	}

	[Fact]
	public void HoldingTheLockWithAHundredCoinsUnlocksScarlettAndWithFewerDoesNothing()
	{
		Play.Start("MainMenu", 1, ("coins", 99));
		// With 99 coins, the same hold of 1.5 seconds on the locked character changes nothing.
		Play.Do("touch 360 400", "move 200 400", "release", "wait 0.3", "touch 360 90", "wait 1.5", "release");
		Assert.Equal(99, PlayerPrefs.GetInt("coins"));
		Assert.Equal("", PlayerPrefs.GetString("scarlettState"));
		Assert.DoesNotContain("level: SplashScreen", Play.Printed);

		Play.Start("MainMenu", 1, ("coins", 150));
		Play.Do("touch 360 400", "move 200 400", "release", "wait 0.3");
		Assert.Contains(" Unlock/", Play.Seen("sprite LockedOrPlay"));
		// The 1.1-second hold takes 100 of the 150 coins, leaving 50, and loads the SplashScreen.
		Play.Do("touch 360 90", "wait 1.1");
		Assert.Equal(50, PlayerPrefs.GetInt("coins"));
		Assert.Equal("Unlocked", PlayerPrefs.GetString("scarlettState"));
		Assert.Contains("level: SplashScreen", Play.Printed);
		Play.Do("release", "wait 0.2");
		// That splash shows Scarlett, and 1.5 seconds later the menu returns with Scarlett as the
		// current character.
		Assert.EndsWith(" Splash/Scarlett", Play.Seen("sprite SplashDisplayController"));
		Play.Do("wait 1.5");
		Assert.EndsWith(" Scarlett/sleeping", Play.Seen("sprite CurrentCharacter"));
	}
}
