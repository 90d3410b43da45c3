/*
 * Plays long runs, mostly through Play.Bot, to check the stage cycle: intro, tutorial, standard
 * spawning, the print stage, the rombie rave and the boss. Backgrounds reduces the strips' sprites
 * to a short label, and Head is passed as Play.Bot's third argument in the long runs. Stop
 * conditions built from lambdas record what happens each frame and end the bot early once the
 * stage of interest has been seen. The tests check the order of stages, the timings in seconds and
 * the counts of what was spawned, hit or paid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class StageTests
{
	/// <summary>What the background strips show: page (the prefab's own), plain, rave or none.</summary>
	private static string Backgrounds()
	{
		// Takes the second '/'-separated part of each strip's sprite name, or "none" for a missing
		// sprite, and joins the distinct values with "+". Three strips showing the same kind give
		// a single word such as "plain".
		var names = Object.FindObjectsOfType(typeof(BackgroundScript)).Cast<BackgroundScript>()
			.Select(b => b.GetComponent<SpriteRenderer>().sprite).Select(s => s == null ? "none" : s.name.Split('/')[1]).Distinct().ToList();
		return string.Join("+", names);
	}

	private static GameObject Head() { return GameObject.Find("Head"); }

	[Fact]
	public void StagesRunInOrderWithTheirBackgroundsAndLoopBackAfterTheBoss()
	{
		// A stored tutorial value of 2 skips the tutorial, as the tutorial test checks at its end.
		var player = Play.StartGame(13, ("tutorial", 2));
		var seen = new List<string>();
		var started = new List<float>();
		var tiles = GameObject.Find("TileContainer(Clone)").transform;
		float tilesAt = tiles.position.y;
		Func<bool> record = () =>
		{
			// The print stage is recognised by the tile container having moved down since the
			// previous frame. An entry is added only when the stage or its backgrounds change, and
			// its start time is saved with it.
			bool printing = tiles.position.y < tilesAt;
			tilesAt = tiles.position.y;
			var stage = GameObject.Find("VS") ? "intro" : GameObject.Find("Boss(Clone)") ? "boss" : printing ? "print" : "other";
			var backgrounds = Backgrounds();
			var now = stage + ":" + backgrounds + (backgrounds == "rave" && player.unlimitedAmmoActive ? " unlimited" : "");
			if (seen.LastOrDefault() != now) { seen.Add(now); started.Add(Time.time); }
			return false;
		};
		// The recorder always returns false, so the bot stops only when a second boss stage has
		// been recorded or when 120 s run out.
		Play.Bot(120, () => record() || seen.Count(s => s.StartsWith("boss")) == 2, Head);
		Assert.Equal(new[]
		{
			"intro:page", "other:plain", "print:plain", "other:rave unlimited", "boss:none",
			"other:plain", "print:plain", "other:rave unlimited", "boss:none"
		}, seen);
		// Entries 7 and 8 are the rave and the boss that follows it, so this checks that the
		// second rave lasted about 8 s.
		Assert.InRange(started[8] - started[7], 7.9f, 8.1f);
	}

	[Fact]
	public void IntroShowsTheSurviveAndVsBannersThenTheThreeIntroSpritesAndRemovesVs()
	{
		Play.StartGame();
		// The survive banner sits at the centre straight away. After 1.2 s the VS banner has come
		// down to just below 0, and the first intro sprite is at (-1.40, 4.10).
		Assert.NotNull(Play.Seen("sprite RombieSurvive(Clone) world (0.00, 0.00)"));
		Assert.Null(Play.Seen("sprite RombieIntro(Clone)"));
		Play.Do("wait 1.2");
		Assert.InRange(GameObject.Find("VS").transform.position.y, -0.05f, 0);
		Assert.EndsWith(" RombieIntro/0", Play.Seen("sprite RombieIntro(Clone) world (-1.40, 4.10)"));
		// Only one RombieIntro clone exists at a time. Each second it changes to the next of three
		// frames and moves right, to x 0.30 and then 1.70.
		Assert.Equal(1, Play.Count("sprite RombieIntro(Clone)"));
		Play.Do("wait 1");
		Assert.EndsWith(" RombieIntro/1", Play.Seen("sprite RombieIntro(Clone) world (0.30, 4.10)"));
		Play.Do("wait 1");
		Assert.EndsWith(" RombieIntro/2", Play.Seen("sprite RombieIntro(Clone) world (1.70, 4.10)"));
		Assert.NotNull(GameObject.Find("VS"));
		// One second after the third frame, both VS and the intro sprite have been removed.
		Play.Do("wait 1");
		Assert.Null(GameObject.Find("VS"));
		Assert.Null(Play.Seen("sprite RombieIntro(Clone)"));
	}

	[Fact]
	public void TutorialHintsSlideShootDodgeAndCollectThenCountsItselfAndIsSkippedAfterTwo()
	{
		var player = Play.StartGame(4);
		Play.Do("wait 7.1");
		// The slide hint appears at the screen centre after 7.1 s. Moving left and then right
		// clears it and shows the release-to-shoot hint at (0, -2), and ink stays at 4 because
		// nothing is fired while the touch is held.
		Assert.NotNull(Play.Seen("sprite TransformableSprite(Clone) world (0.00, 0.00) screen (360, 640) Tutorial/slide"));
		Play.Do("move 30 300", "wait 0.4", "move 690 300", "wait 0.4");
		Assert.Null(Play.Seen("sprite TransformableSprite(Clone) world (0.00, 0.00) screen (360, 640) Tutorial/slide"));
		Assert.EndsWith(" Tutorial/releaseToShoot", Play.Seen("sprite TransformableSprite(Clone) world (0.00, -2.00)"));
		Assert.Equal(4, player.InkAvailable);
		Play.Do("release");
		Assert.Null(Play.Seen("sprite TransformableSprite(Clone) world (0.00, -2.00)"));

		var hinted = new List<string>();
		// Records each enabled Tutorial sprite together with its parent's name, in the order first
		// seen, until the stored tutorial value becomes 1.
		Play.Bot(30, () =>
		{
			foreach (var hint in Object.FindObjectsOfType(typeof(SpriteRenderer)).Cast<SpriteRenderer>().Where(r => r.enabled && r.sprite != null && r.transform.parent != null && r.sprite.name.StartsWith("Tutorial/")))
			{
				var entry = hint.sprite.name + " on " + hint.transform.parent.name;
				if (!hinted.Contains(entry)) hinted.Add(entry);
			}
			return PlayerPrefs.GetInt("tutorial") == 1;
		});
		Assert.Equal(new[]
		{
			"Tutorial/dodge on BlackHole(Clone)", "Tutorial/shoot on PaperPlane(Clone)", "Tutorial/collect on Ammo(Clone)",
			"Tutorial/collect on Coin(Clone)", "Tutorial/collect on Armor(Clone)"
		}, hinted);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));

		// With the tutorial value already at 2, no slide hint appears after 7.1 s and the value
		// stays 2.
		Play.StartGame(4, ("tutorial", 2));
		Play.Bot(7.1f);
		Assert.Null(Play.Seen("sprite TransformableSprite(Clone) world (0.00, 0.00) screen (360, 640) Tutorial/slide"));
		Assert.Equal(2, PlayerPrefs.GetInt("tutorial"));
	}

	/// <summary>Plays until the intro ends and returns the time it did, noting each clone that appears above the view from then on.</summary>
	private static float PlayFromIntroEnd(float seconds, List<(float at, GameObject spawned)> spawns, Func<bool> done = null)
	{
		// Objects present at the start are marked as known. Objects that appear before the intro
		// ends are added to known without being recorded, and each later clone that appears above
		// y 5 is recorded once with its time since the end of the intro. Returns -1 if VS never
		// disappears.
		var known = new HashSet<GameObject>(Engine.SceneObjects);
		float start = -1;
		Play.Bot(seconds, () =>
		{
			if (start < 0 && !GameObject.Find("VS")) start = Time.time;
			foreach (var g in Engine.SceneObjects.Where(g => !known.Contains(g)).ToList())
			{
				known.Add(g);
				if (start >= 0 && g.name.EndsWith("(Clone)") && g.transform.position.y > 5) spawns.Add((Time.time - start, g));
			}
			return done != null && done();
		}, Head);
		return start;
	}

	[Fact]
	public void StandardSpawnStageSpawnsFromItsOutcomeSetsAtTheirIntervalsForItsLength()
	{
		Play.StartGame(3, ("tutorial", 2));
		var spawns = new List<(float at, GameObject spawned)>();
		PlayFromIntroEnd(22, spawns);
		// Keeps only the spawns that fall within 0.05 s of a whole multiple of 2.51 s, which
		// isolates the first outcome set. Only one Enemy spawns in 22 s.
		var firstSet = spawns.Where(s => Math.Abs(s.at - 2.51f * Math.Round(s.at / 2.51f)) < 0.05f)
			.Select(s => s.at.ToString("F1") + " " + s.spawned.name);
		Assert.Equal(new[] { "2.5 PaperPlane(Clone)", "5.0 Stapler(Clone)", "7.5 BlackHole(Clone)", "10.1 Enemy(Clone)" }, firstSet);
		Assert.Single(spawns, s => s.spawned.name == "Enemy(Clone)");
	}

	[Fact]
	public void PrintStageScrollsTilesThatVanishUnderTheCharacterAndPaysTheShareCleared()
	{
		var player = Play.StartGame(3, ("tutorial", 2));
		var container = GameObject.Find("TileContainer(Clone)").transform;
		var print = Object.FindObjectOfType<PrintMechanicScript>();
		var tiles = container.GetComponentsInChildren<TileScript>();
		float from = container.position.y;
		// Waits until the tile container starts moving down, which marks the start of the print
		// stage, when nothing has been cleared yet. It then waits for more than 4 tiles to be
		// visible.
		Play.Bot(30, () => container.position.y < from);
		Assert.Equal(0, print.percentComplete);
		Play.Bot(10, () => Play.Count("sprite Tile(Clone)") > 4);
		Assert.True(Play.Count("sprite Tile(Clone)") > 4);

		float percent = 0, y = container.position.y;
		int score = 0, paid = 0, cleared = 0;
		// Keeps the previous frame's percent, cleared count and score until the container moves
		// up. The score gained in that frame is what the stage paid.
		Play.Bot(10, () =>
		{
			if (container.position.y > y) { paid = ScoreControllerScript.score - score; return true; }
			percent = print.percentComplete;
			cleared = tiles.Count(t => !t.renderer.enabled);
			score = ScoreControllerScript.score;
			y = container.position.y;
			return false;
		});
		Assert.InRange(cleared, 1, tiles.Length - 1);
		// Percent is the cleared share of all tiles, for example 3 of 12 gives 25. The payment is
		// at least ceil(500 × 25 / 100) = 125, with up to 2 points of slack, and no tiles are
		// visible a second later.
		Assert.Equal(100f * cleared / tiles.Length, percent, 2);
		Assert.InRange(paid, Mathf.CeilToInt(500 * percent / 100), Mathf.CeilToInt(500 * percent / 100) + 2);
		Play.Bot(1);
		Assert.Equal(0, Play.Count("sprite Tile(Clone)"));
	}

	[Fact]
	public void RombieRaveShowsRaveBackgroundsAndSteersRombiesWhileInkIsUnlimited()
	{
		var player = Play.StartGame(3, ("tutorial", 2));
		// Waits until every strip shows the rave background, which comes with unlimited ammo.
		Play.Bot(60, () => Backgrounds() == "rave");
		Assert.True(player.unlimitedAmmoActive);
		float from = Time.time;
		int steered = 0;
		Play.Bot(10, () =>
		{
			// Each frame, every living, already-seen rombie more than 0.3 away horizontally must
			// move toward the player's x, as the sign of its xBaseSpeed shows.
			foreach (var r in Object.FindObjectsOfType(typeof(RombieScript)).Cast<RombieScript>().Where(r => r.health > 0 && r.WasEverVisible && Math.Abs(r.transform.position.x - player.transform.position.x) > 0.3f))
			{
				Assert.Equal(Math.Sign(player.transform.position.x - r.transform.position.x), Math.Sign(r.xBaseSpeed));
				steered++;
			}
			if (!player.unlimitedAmmoActive) return true;
			Assert.Contains(" Inkjet/unlimitedAmmo", Play.Seen("sprite CurrentCharacter"));
			return false;
		});
		// The rave ends with unlimited ammo about 8 s later, and the boss follows with no
		// background.
		Assert.InRange(Time.time - from, 7.9f, 8.1f);
		Assert.True(steered > 10);
		Assert.NotNull(GameObject.Find("Boss(Clone)"));
		Assert.Equal("none", Backgrounds());
	}

	[Fact]
	public void BossComesDownAttacksWithHandsHeadAndAmmoTakesTwelveHitsAndEndsItsStage()
	{
		Play.StartGame(3, ("tutorial", 2));
		Play.Bot(60, () => GameObject.Find("Boss(Clone)"), Head);
		var boss = GameObject.Find("Boss(Clone)");
		var brain = boss.GetComponent<BossBrainScript>();
		var bar = GameObject.Find("GreenBackground").transform;
		float barFrom = bar.localPosition.x;
		// The boss appears at y 7.2–7.35 and comes down to 3.5–3.55, where it stays for at least
		// another second.
		Assert.InRange(boss.transform.position.y, 7.2f, 7.35f);
		Play.Bot(5, () => boss.transform.position.y <= 3.55f, Head);
		Play.Bot(1, null, Head);
		Assert.InRange(boss.transform.position.y, 3.5f, 3.55f);

		// NumberOfAttacks is private, so it is read by reflection to follow the boss's attack
		// counter.
		var attacks = typeof(BossBrainScript).GetField("NumberOfAttacks", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		var preparedAt = new Dictionary<BossHandScript, float>();
		var known = new HashSet<GameObject>(Engine.SceneObjects);
		int lastAttacks = (int)attacks.GetValue(brain), thirdAttacks = 0, swept = 0;
		var ballsAtHits = new List<int>();
		Play.Bot(150, () =>
		{
			// Each frame, a hand must go from PREPARING to ATTACKING in about 2 s. An attacking
			// hand below y -2 counts as a sweep.
			var fresh = Engine.SceneObjects.Where(g => !known.Contains(g)).Select(g => g.name).ToList();
			known.UnionWith(Engine.SceneObjects);
			foreach (var hand in boss.GetComponentsInChildren<BossHandScript>())
			{
				if (hand.HandStatus == BossHandScript.BossHandStatus.PREPARING && !preparedAt.ContainsKey(hand)) preparedAt[hand] = Time.time;
				if (hand.HandStatus == BossHandScript.BossHandStatus.ATTACKING && preparedAt.ContainsKey(hand))
				{
					Assert.InRange(Time.time - preparedAt[hand], 1.99f, 2.05f);
					preparedAt.Remove(hand);
				}
				if (hand.HandStatus == BossHandScript.BossHandStatus.ATTACKING && hand.transform.position.y < -2) swept++;
			}
			// The health bar moves 0.2 per hit. A paper ball that appears when the counter changes
			// is recorded together with the hit count at that moment. A counter going from 2 back
			// to 0 must spawn Ammo.
			int hits = (int)Math.Round((barFrom - bar.localPosition.x) / 0.2f), now = (int)attacks.GetValue(brain);
			if (now != lastAttacks && fresh.Contains("PaperBall(Clone)")) ballsAtHits.Add(hits);
			if (now == 0 && lastAttacks == 2)
			{
				Assert.Contains("Ammo(Clone)", fresh);
				thirdAttacks++;
			}
			lastAttacks = now;
			return brain.IsDead();
		}, Head);
		Assert.True(brain.IsDead());
		// The bar moved 2.4 in total, which is 12 hits of 0.2. Paper balls appear only from the
		// fifth hit on.
		Assert.Equal(2.4f, barFrom - bar.localPosition.x, 3);
		Assert.True(swept > 0);
		Assert.True(thirdAttacks > 0);
		Assert.NotEmpty(ballsAtHits);
		Assert.All(ballsAtHits, hits => Assert.True(hits >= 5));
		Play.Bot(0.1f);
		Assert.Equal("plain", Backgrounds());
		Assert.Null(GameObject.Find("Boss(Clone)"));

		// A separate boss checks a single hand. A key ink bullet hitting it 1 s into its
		// preparation sends it back to WAITING. A fresh attack is still PREPARING at 1.9 s and
		// ATTACKING by 2.1 s.
		var hand = Play.Drop("Boss", 0, 3.5f).GetComponentsInChildren<BossHandScript>()[0];
		Play.Do("wait 0.1");
		hand.InitiateAttack();
		Play.Do("wait 1");
		Play.Drop("KeyInkBullet", hand.transform.position.x, hand.transform.position.y);
		Play.Do("wait 0.1");
		Assert.Equal(BossHandScript.BossHandStatus.WAITING, hand.HandStatus);
		hand.InitiateAttack();
		Play.Do("wait 1.9");
		Assert.Equal(BossHandScript.BossHandStatus.PREPARING, hand.HandStatus);
		Play.Do("wait 0.2");
		Assert.Equal(BossHandScript.BossHandStatus.ATTACKING, hand.HandStatus);
	}
}
