/*
 * Drives whole game runs through the Play and Engine test helpers and checks gameplay only from
 * what the scene shows. Each test starts a fresh game with Play.StartGame, then moves simulated
 * time forward with Play.Do commands such as "wait", "touch", "tap" and "release", or frame by
 * frame with Engine.Frame. Play.Drop places a prefab at a chosen world position so that a hit or a
 * pickup happens at a known moment. Results are read back from Play.Seen description strings,
 * static fields, component flags and PlayerPrefs, so the timings and coordinates asserted here
 * depend on the starting state StartGame builds.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayTests
{
	/// <summary>
	/// Counts ink bullets in flight, meaning every InkBulletScript in the scene whose IsFree is
	/// false, so bullets sitting unused in their pool are left out.
	/// </summary>
	private static int Flying() { return Object.FindObjectsOfType(typeof(InkBulletScript)).Cast<InkBulletScript>().Count(b => !b.IsFree); }

	[Fact]
	public void SteeringFollowsTheTouchAndEachReleaseFiresTheNextInk()
	{
		// At start the character shows three inks and the key ink bullet plays its flying
		// animation. A yellow trail shape exists while a key trail does not.
		var player = Play.StartGame();
		Assert.EndsWith(" Inkjet/threeInk/0", Play.Seen("sprite CurrentCharacter"));
		Assert.Contains(" KeyInk/flying/", Play.Seen("sprite KeyInkBullet(Clone)"));
		Assert.Null(Play.Seen("shape Key Trail"));
		Assert.NotNull(Play.Seen("shape Yellow Trail"));

		// The plane is dropped at (0, 1) in the key bullet's path, so half a second later that
		// bullet is exploding and two DeathEyes clones are on screen.
		Play.Drop("PaperPlane", 0, 1);
		Play.Do("wait 0.5");
		Assert.Contains(" KeyInk/explosion/", Play.Seen("sprite KeyInkBullet(Clone)"));
		Assert.Equal(2, Play.Count("sprite DeathEyes(Clone)"));

		// A touch held right of the screen centre (x 360) drags the character right, to x 1.8–1.9
		// after 0.5 s. Releasing fires the yellow bullet from about that x and drops the character
		// sprite to twoInk.
		Play.Do("touch 600 300", "wait 0.5");
		Assert.InRange(player.transform.position.x, 1.8f, 1.9f);
		Play.Do("release");
		Assert.Contains("sprite YellowInkBullet(Clone) world (1.8", Play.Seen("sprite YellowInkBullet(Clone)"));
		Assert.EndsWith(" Inkjet/twoInk/0", Play.Seen("sprite CurrentCharacter"));
		// Each of the two taps fires one more ink, so the count reaches zeroInk while the
		// character settles at x 2.3125.
		Play.Do("tap 719 300", "tap 719 300");
		Assert.Equal(2.3125f, player.transform.position.x, 3);
		Assert.Contains(" Inkjet/zeroInk/", Play.Seen("sprite CurrentCharacter"));
		Assert.Null(Play.Seen("shape Cyan Trail"));
		// With no ink left, a further tap launches nothing, so the number of bullets in flight
		// stays the same.
		var flying = Flying();
		Play.Do("tap 719 300");
		Assert.Equal(flying, Flying());

		// After 1.5 s every bullet has returned to the pool (IsFree again), and no cyan bullet
		// clone was ever made.
		Play.Do("wait 1.5");
		Assert.Equal(0, Flying());
		Assert.Null(Play.Seen("sprite CyanInkBullet(Clone)"));
	}

	[Fact]
	public void ThreeBackgroundStripsScrollDownAreRecycledAboveAndSpeedUp()
	{
		Play.StartGame();
		// The scene holds exactly three strips. Over the first second each strip moves down 3.5
		// units, and by the end of the next second the static scrolling speed has risen to 3.55.
		var strips = Object.FindObjectsOfType(typeof(BackgroundScript)).Cast<BackgroundScript>().ToArray();
		Assert.Equal(3, strips.Length);
		var before = strips.Select(s => s.transform.position.y).ToArray();
		Play.Do("wait 1");
		for (int i = 0; i < 3; i++) Assert.Equal(before[i] - 3.5f, strips[i].transform.position.y, 1);
		Play.Do("wait 1");
		Assert.Equal(3.55f, BackgroundScript.scrollingSpeed, 3);

		// The lowest strip is followed until its y jumps upward. It then sits 10.2 above the
		// higher of the other two, which means it was moved to the top of the stack.
		float lowest = strips.Min(s => s.transform.position.y);
		var first = strips.First(s => s.transform.position.y == lowest);
		Play.Bot(8, () => first.transform.position.y > lowest);
		Assert.Equal(strips.Where(s => s != first).Max(s => s.transform.position.y) + 10.2f, first.transform.position.y, 1);
	}

	[Fact]
	public void ScoreRisesWithTimeAndAKillFloatsItsPointsUpAndAddsThem()
	{
		Play.StartGame();
		// Time alone earns 5–30 points in the first second, and the ScoreController text shows
		// exactly that value.
		Play.Do("wait 1");
		int early = ScoreControllerScript.score;
		Assert.InRange(early, 5, 30);
		Assert.Equal("text ScoreController \"SCORE: " + early + "\"", Play.Seen("text ScoreController"));

		// A plane dropped at y 3 is hit by a centre tap. Within 0.4 s a floating
		// TransformableSprite shows Digit/1, the first digit of the kill's points.
		Play.Drop("PaperPlane", 0, 3);
		Play.Do("wait 0.3", "tap 360 300", "wait 0.4");
		Assert.EndsWith(" Digit/1", Play.Seen("sprite TransformableSprite(Clone)"));
		// Records the largest score rise seen within any single frame over 120 frames. The kill's
		// points arrive all at once, as a jump of 10 or 11, and the floating digits are gone by
		// the end.
		int jump = 0;
		for (int frame = 0; frame < 120; frame++)
		{
			int score = ScoreControllerScript.score;
			Engine.Frame();
			jump = System.Math.Max(jump, ScoreControllerScript.score - score);
		}
		Assert.InRange(jump, 10, 11);
		Assert.Null(Play.Seen("sprite TransformableSprite(Clone)"));

		// Setting "25" and then "7" must leave one digit child and not two, so a shorter number
		// replaces all the digits of a longer one.
		var text = Play.Drop("NumericSpriteText", 0, 0).GetComponent<NumericSpriteTextScript>();
		text.SetText("25");
		text.SetText("7");
		Engine.Frame();
		Assert.Equal(new[] { "Digit/7" }, text.GetComponentsInChildren<SpriteRenderer>().Select(r => r.sprite.name));
	}

	/// <summary>Drops a pickup above the character and waits until it is taken.</summary>
	private static void PickUp(string prefab, PlayerScript player)
	{
		var pickup = Play.Drop(prefab, player.transform.position.x, -1.5f);
		// Waits at most 60 frames. It stops early once the pickup is destroyed (Unity's bool
		// conversion is false for a destroyed object) or once its AudioSource starts playing.
		for (int frame = 0; frame < 60 && pickup && !pickup.audio.isPlaying; frame++) Engine.Frame();
	}

	[Fact]
	public void PowerUpsDropByChanceAndEachActsWhenPickedUp()
	{
		var player = Play.StartGame();
		// One coin adds 1 to the stored "coins" value and to the CoinCount text. The coin then
		// plays its pickup animation and is gone within 0.6 s.
		PickUp("Coin", player);
		Assert.Equal(1, PlayerPrefs.GetInt("coins"));
		Assert.Equal("text CoinCount \"x1\"", Play.Seen("text CoinCount"));
		Play.Do("wait 0.1");
		Assert.Contains(" Coin/pickup/", Play.Seen("sprite Coin(Clone)"));
		Play.Do("wait 0.5");
		Assert.Null(GameObject.Find("Coin(Clone)"));

		// A tap spends one ink and leaves 2, and the Ammo pickup adds 2 more, giving 4.
		Play.Do("tap 360 300");
		Assert.Equal(2, player.InkAvailable);
		PickUp("Ammo", player);
		Assert.Equal(4, player.InkAvailable);

		PickUp("Armor", player);
		Assert.True(player.armorActive);
		Play.Do("wait 0.1");
		Assert.Contains(" Inkjet/armour/", Play.Seen("sprite CurrentCharacter"));

		// While unlimited ammo lasts, at least three bullets are in flight a second later with no
		// further taps, and the sprite combines the unlimited-ammo and armour looks.
		PickUp("UnlimitedAmmo", player);
		float unlimitedFrom = Time.time;
		Play.Do("wait 1");
		Assert.Contains(" Inkjet/unlimitedAmmoArmour/", Play.Seen("sprite CurrentCharacter"));
		Assert.True(Object.FindObjectsOfType(typeof(InkBulletScript)).Cast<InkBulletScript>().Count(b => !b.IsFree) >= 3);

		// While the boost lasts, the background runs at triple speed, the player's collider is off
		// and the GameStateController is disabled. All three are restored after 3 s.
		PickUp("Boost", player);
		Assert.True(player.boostActive);
		Assert.Equal(3, BackgroundControllerScript.speedMultiplier);
		Assert.False(player.collider2D.enabled);
		Assert.False(Object.FindObjectOfType<GameStateControllerScript>().enabled);
		Play.Do("wait 3");
		Assert.False(player.boostActive);
		Assert.Equal(1, BackgroundControllerScript.speedMultiplier);
		Assert.True(player.collider2D.enabled);
		Assert.True(Object.FindObjectOfType<GameStateControllerScript>().enabled);

		// Unlimited ammo outlasts the boost and ends 10 to 10.1 s after its pickup.
		Assert.True(player.unlimitedAmmoActive);
		Play.Bot(8, () => !player.unlimitedAmmoActive);
		Assert.False(player.unlimitedAmmoActive);
		Assert.InRange(Time.time - unlimitedFrom, 10, 10.1f);
		// Plays on for up to 5.1 s until some power-up appears above y 4, which can only come from
		// a random drop during play.
		Play.Bot(5.1f, () => Object.FindObjectsOfType(typeof(PowerUpScript)).Cast<PowerUpScript>().Any(p => p.transform.position.y > 4));
		Assert.Contains(Object.FindObjectsOfType(typeof(PowerUpScript)).Cast<PowerUpScript>(), p => p.transform.position.y > 4);
	}

	[Fact]
	public void ArmourTakesAHitThenTheContinuePromptPaysFiveCoinsThenDeathEndsTheRun()
	{
		// The run starts with 5 stored coins, which is exactly what the continue prompt later
		// costs.
		var player = Play.StartGame(1, ("coins", 5));
		PickUp("Armor", player);
		// The first hit uses up the armour instead of the life and plays the ArmourShatter
		// animation.
		Play.Drop("PaperPlane", player.transform.position.x, -1.5f);
		Play.Do("wait 0.3");
		Assert.False(player.armorActive);
		Assert.Contains(" ArmourShatter/", Play.Seen("sprite ArmourDeathAnimation(Clone)"));

		// A second hit without armour opens the continue prompt, whose text counts down from 5 to
		// 4 over one second. The background strip does not move while the prompt is shown.
		Play.Drop("PaperPlane", player.transform.position.x, -1.5f);
		Play.Do("wait 0.3");
		Assert.NotNull(Play.Seen("sprite ContinueGame(Clone)"));
		Assert.Equal("text ContinueGame(Clone) \"5\"", Play.Seen("text ContinueGame(Clone)"));
		var strip = Object.FindObjectOfType<BackgroundScript>().transform;
		float y = strip.position.y;
		Play.Do("wait 1");
		Assert.Equal("text ContinueGame(Clone) \"4\"", Play.Seen("text ContinueGame(Clone)"));
		Assert.Equal(y, strip.position.y);
		// Tapping the prompt spends all five coins, stores Revived as 1, removes the prompt and
		// lets the strips scroll again.
		Play.Do("tap 360 640", "wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Revived"));
		Assert.Null(GameObject.Find("ContinueGame(Clone)"));
		Assert.NotEqual(y, strip.position.y);

		// A third hit plays PlayerDeath, then loads EndOfGameMenu, and the stored high score
		// equals the final score.
		Play.Drop("PaperPlane", player.transform.position.x, -1.5f);
		Play.Do("wait 0.4");
		Assert.Contains(" PlayerDeath/", Play.Seen("sprite CurrentCharacter"));
		Play.Do("wait 1");
		Assert.Contains("level: EndOfGameMenu", Play.Printed);
		Assert.Equal(ScoreControllerScript.score, PlayerPrefs.GetInt("highScore"));
	}

	[Fact]
	public void MenuMusicIsMutedInPlayAndGameMusicIsMutedWhilePoweredAndStoppedAtDeath()
	{
		// The menu music plays on CurrentCharacter. Holding a touch at (360, 90) for 1.1 s and
		// then releasing starts the game, which mutes the menu music and plays the game music on
		// MusicController.
		Play.Start("MainMenu");
		Assert.Equal("audio CurrentCharacter Music/menu", Play.Seen("audio CurrentCharacter"));
		Play.Do("touch 360 90", "wait 1.1", "release", "wait 0.1");
		Assert.Equal("audio CurrentCharacter Music/menu muted", Play.Seen("audio CurrentCharacter"));
		var player = Object.FindObjectOfType<PlayerScript>();
		Assert.Equal("audio MusicController Music/game", Play.Seen("audio MusicController"));

		// Armour mutes the game music, and losing the armour to a hit unmutes it. Unlimited ammo
		// mutes it again until it runs out about 10 s later.
		PickUp("Armor", player);
		Assert.Equal("audio MusicController Music/game muted", Play.Seen("audio MusicController"));
		Play.Drop("PaperPlane", player.transform.position.x, -1.5f);
		Play.Do("wait 0.3");
		Assert.Equal("audio MusicController Music/game", Play.Seen("audio MusicController"));
		PickUp("UnlimitedAmmo", player);
		Assert.Equal("audio MusicController Music/game muted", Play.Seen("audio MusicController"));
		Play.Bot(10.1f);
		Assert.Equal("audio MusicController Music/game", Play.Seen("audio MusicController"));

		// At death the MusicController audio is no longer reported by Play.Seen at all.
		Play.Drop("PaperPlane", player.transform.position.x, -1.5f);
		Play.Do("wait 0.4");
		Assert.Null(Play.Seen("audio MusicController"));
	}
}
