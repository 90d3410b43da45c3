// The host's part of the engine: the game's levels and prefabs, built in their plainest working
// form from what the scripts look up and read. Sprites are blank placeholders named after what
// they stand for; clips are silent.
using System;
using System.Linq;
using UnityEngine;
using SELDANOR.Graphics.Sprite;

public static class Levels
{
	/// <summary>Registers every level and every Resources path the code loads.</summary>
	public static void Register()
	{
		// Each name is bound to a builder that Engine runs only when that level loads.
		// ProcessLoads wraps the builder in HoldingBackAwake, so no component added during the
		// build gets Awake until the whole level exists, and the components then wake in the order
		// they were added.
		Engine.RegisterLevel("SplashScreen", SplashScreen);
		Engine.RegisterLevel("MainMenu", MainMenu);
		Engine.RegisterLevel("MainScene", MainScene);
		Engine.RegisterLevel("EndOfGameMenu", EndOfGameMenu);
		// LoadingScene holds a single 2×1-unit sprite and, unlike the two levels after it, builds
		// no camera.
		Engine.RegisterLevel("LoadingScene", () => Sprite(Obj("Loading"), S("Loading", 2, 1)));
		Engine.RegisterLevel("WoobiSample", () => { MainCamera(); Obj("WoobiSample").AddComponent<WoobiSample>(); });
		Engine.RegisterLevel("AdvertTest", () => { MainCamera(); Obj("AdvertTest").AddComponent<AdvertTest>(); });
		Engine.RegisterLevel("GAExample", GAExample);
		Engine.RegisterLevel("TestMenu", TestMenu);
		// Prefab builders are only stored here and run at the first lookup of their path, so this
		// call's place among the level registrations doesn't matter. Program calls Register before
		// its first LoadLevel, so both tables are filled before any build.
		Prefabs();
	}

	// Building blocks.

	public static Sprite S(string name, float width = 1, float height = 1)
	{
		// Sizes are in world units at 100 pixels each, and the texture, the rect and the
		// pixelsPerUnit of 100 agree, with the pivot at the centre. S("Splash", 5.6f, 10)
		// therefore gives a 560×1000 texture drawn 5.6 by 10 units around its object; the defaults
		// give a 1×1-unit, 100×100 sprite.
		var texture = new Texture2D((int)(width * 100), (int)(height * 100)) { name = name };
		return UnityEngine.Sprite.Create(texture, new Rect(0, 0, width * 100, height * 100), new Vector2(0.5f, 0.5f), 100);
	}

	private static Sprite[] Frames(string name, int count, float width = 1, float height = 1)
	{
		// Frame i is named name/i, so Frames("Zzz", 3, 0.5f, 0.5f) gives Zzz/0, Zzz/1 and Zzz/2,
		// each 50×50 pixels. Every call makes new Sprite objects.
		return Enumerable.Range(0, count).Select(i => S(name + "/" + i, width, height)).ToArray();
	}

	private static AudioClip Clip(string name, float seconds)
	{
		// The clip has one channel at 44100 samples a second, so Clip("Music/menu", 30) holds
		// 1,323,000 samples. The last argument asks for a clip that isn't streamed.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	private static GameObject Obj(string name, float x = 0, float y = 0, string tag = null, Transform parent = null)
	{
		// The parent is set before the position, so x and y are offsets from the parent when there
		// is one (the trails, the boss parts, the health bar backgrounds) and world positions
		// otherwise. z is always 0, in front of the camera at -10. A null tag leaves the object's
		// default tag.
		var g = new GameObject(name);
		if (tag != null) g.tag = tag;
		if (parent != null) g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>
	/// The callback runs straight after AddComponent. Inside a level build, Awake is held back
	/// until the builder returns, so Awake already sees the values set here. A component on a
	/// prefab template never gets Awake, and Instantiate copies these values onto each clone before
	/// the clone wakes. Returning the component lets MainScene keep the state scripts.
	/// </summary>
	private static T Add<T>(GameObject g, Action<T> set) where T : Component
	{
		var c = g.AddComponent<T>();
		set(c);
		return c;
	}

	private static GameObject Sprite(GameObject g, Sprite sprite)
	{
		g.AddComponent<SpriteRenderer>().sprite = sprite;
		return g;
	}

	private static GameObject Box(GameObject g, float width, float height, bool trigger)
	{
		// With a trigger box, Engine sends OnTriggerEnter2D to both sides of any overlapping pair;
		// two non-trigger boxes get OnCollisionEnter2D instead. Enemies, power-ups, bullets, tiles
		// and boss parts use triggers; buttons, the player and the plain Enemy prefab don't.
		Add<BoxCollider2D>(g, c => { c.size = new Vector2(width, height); c.isTrigger = trigger; });
		return g;
	}

	private static void MainCamera()
	{
		// Camera.main finds a camera by this tag, and Engine's visibility pass and Show both go
		// through Camera.main.
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
	}

	private static GameObject CoinCount()
	{
		var g = Obj("CoinCount");
		g.AddComponent<GUIText>();
		g.AddComponent<CoinCountScript>();
		return g;
	}

	// Levels the game loads.

	private static void SplashScreen()
	{
		MainCamera();
		var g = Sprite(Obj("SplashDisplayController"), null);
		Add<SplashScreenControllerScript>(g, s =>
		{
			s.SplashScreenSprite = S("Splash", 5.6f, 10);
			s.splashScreenStart = 1;
			s.unlockedCharacters = new[] { S("Splash/Scarlett", 5.6f, 10) };
		});
	}

	private static void MainMenu()
	{
		MainCamera();
		CoinCount();
		var score = Obj("ScoreController");
		score.AddComponent<GUIText>();
		// The script is disabled inside the callback, before Awake runs. Engine still sends Awake
		// to a disabled script but not OnEnable, and Frame gives Start and Update only to enabled
		// scripts. Changing enabled before Awake sends nothing, because EnabledChanged waits for
		// awoken. PlayerScript below is set up the same way.
		Add<ScoreControllerScript>(score, s => { s.rateOfIncrease = 0.1f; s.startingOffset = 0.2f; s.enabled = false; });

		var characters = Obj("AvailableCharactersController");
		// Both character scripts sit on one object and get their sprite fields filled by
		// reflection, each under its own name. The controller script is added after them, so it
		// wakes after them.
		CharacterSprites(characters.AddComponent<InkjetCharacterScript>(), "Inkjet");
		CharacterSprites(characters.AddComponent<ScarlettCharacter>(), "Scarlett");
		characters.AddComponent<AvailableCharactersControllerScript>();

		// Built before CurrentCharacter, whose Awake sets the lock that this one's Awake clears.
		var play = Box(Sprite(Obj("LockedOrPlay", 0, -4.3f), null), 2, 0.8f, false);
		Add<TappableCollider2DScript>(play, t => { t.xDragThreshold = 100; t.yDragThreshold = 100; });
		play.AddComponent<Animator>();
		Add<LockedOrPlayScript>(play, l =>
		{
			l.fps = 4; l.secondsForHold = 1;
			l.lockedAnimation = Frames("Locked", 2, 2, 0.8f); l.unlockAnimation = Frames("Unlock", 2, 2, 0.8f); l.holdToPlayAnimation = Frames("HoldToPlay", 2, 2, 0.8f);
		});
		var sparkles = Sprite(Obj("MrSparkles", 0, -4.3f), null);
		sparkles.AddComponent<Animator>();
		Add<HoldToPlaySparklesScript>(sparkles, s => { s.fps = 6; s.sparkleAnimation = Frames("Sparkles", 3, 2.4f, 1); });
		var sleepy = Sprite(Obj("MrSleepy", 0.7f, -2.2f), null);
		sleepy.AddComponent<Animator>();
		Add<ZzzScript>(sleepy, z => { z.fps = 3; z.sleepingZAnimation = Frames("Zzz", 3, 0.5f, 0.5f); });
		Sprite(Obj("PlayerCharacterBar", 0, -3), S("PlayerCharacterBar", 5.625f, 1.2f));

		var player = Box(Sprite(Obj("CurrentCharacter", 0, -3, "Player"), null), 1, 1, false);
		Add<TappableCollider2DScript>(player, t => { t.xDragThreshold = 100; t.yDragThreshold = 100; });
		Add<CharacterSelectionScript>(player, c => { c.lockedSprite = S("CharacterLocked"); c.MainMenuAudioClip = Clip("Music/menu", 30); });
		Add<PlayerScript>(player, p =>
		{
			p.fps = 8; p.outOfAmmoFps = 6; p.deathAnimationFps = 8; p.blinkFps = 12; p.blinkDelayer = 3;
			p.playerXMoveSpeed = 15; p.boostEndTime = 3; p.boostMultiplier = 3;
			p.firingEmptyAudioClip = Clip("Sound/firingEmpty", 0.1f); p.firingNormalAudioClip = Clip("Sound/firing", 0.1f);
			p.outOfAmmoAudioClip = Clip("Sound/outOfAmmo", 0.5f); p.reloadAudioClip = Clip("Sound/reload", 0.2f);
			p.deathAudioClip = Clip("Sound/death", 0.5f); p.unlimitedAmmoAudioClip = Clip("Sound/unlimitedAmmo", 0.5f);
			p.armourActiveAudioClip = Clip("Sound/armourActive", 1);
			p.PlayerDeathSprites = Frames("PlayerDeath", 3); p.ArmourDeathSprites = Frames("ArmourDeath", 3);
			p.enabled = false;
		});
		player.AddComponent<Animator>();
		// The trails are children of the player, so their positions are local. They sit 0.6 below
		// it at x = -0.3, -0.1, 0.1 and 0.3, in the order Key, Yellow, Magenta, Cyan.
		float x = -0.3f;
		foreach (var trail in new[] { "Key Trail", "Yellow Trail", "Magenta Trail", "Cyan Trail" })
		{
			var t = Obj(trail, x, -0.6f, null, player.transform);
			t.AddComponent<ParticleSystem>();
			t.AddComponent<ParticleSystemRenderer>();
			t.AddComponent<TrailScript>();
			x += 0.2f;
		}

		Sprite(Obj("Main_Menu_Logo", 0, 3), S("Main_Menu_Logo", 4, 2));
		Sprite(Obj("LevelLoading"), S("LevelLoading", 2, 1)).AddComponent<LoaderDisplayScript>();
	}

	/// <summary>Fills a character's sprite and its sprite sets, each named after its field.</summary>
	private static void CharacterSprites(MonoBehaviour character, string name)
	{
		// GetFields() with no flags returns public fields, inherited instance ones included, so
		// every public Sprite[] field F gets frames name/F/0 and name/F/1. The two lines after
		// need public fields named exactly sprite and sleeping. GetField gives null for a missing
		// one, and SetValue on null throws NullReferenceException out of the MainMenu build.
		foreach (var field in character.GetType().GetFields().Where(f => f.FieldType == typeof(Sprite[])))
			field.SetValue(character, Frames(name + "/" + field.Name, 2));
		character.GetType().GetField("sprite").SetValue(character, S(name));
		character.GetType().GetField("sleeping").SetValue(character, S(name + "/sleeping"));
	}

	private static StandardSpawnStateScript.Outcome Outcome(string prefab, float chance)
	{
		// The prefab is looked up here, while MainScene is built, not when an outcome spawns.
		// Every name passed in this level is one that Prefabs registers.
		return new StandardSpawnStateScript.Outcome { objectToSpawn = Resources.Load<GameObject>(prefab), chance = chance };
	}

	private static void MainScene()
	{
		Obj("BackgroundController").AddComponent<BackgroundControllerScript>();

		var state = Obj("GameStateController");
		var intro = Add<IntroScript>(state, i => { i.lengthInSeconds = 4; i.secondsBetweenSpawns = 1; });
		var tutorial = Add<TutorialGameStateScript>(state, t =>
		{
			t.collect = S("Tutorial/collect"); t.dodge = S("Tutorial/dodge"); t.holdHere = S("Tutorial/holdHere");
			t.releaseToShoot = S("Tutorial/releaseToShoot", 3, 1); t.shoot = S("Tutorial/shoot"); t.slide = S("Tutorial/slide", 3, 1);
		});
		var spawn = Add<StandardSpawnStateScript>(state, s =>
		{
			s.lengthInSeconds = 12;
			s.outcomeSets = new[]
			{
				new StandardSpawnStateScript.OutcomeSet
				{
					// In each set the nothing chance and the outcome chances add up to 1: 0.3 +
					// 0.2 + 0.2 + 0.1 + 0.2 here, and 0.4 + 0.2 + 0.2 + 0.1 + 0.1 in the second
					// set.
					secondsBetweenSpawns = 2.5f, nothingChance = 0.3f,
					outcomes = new[] { Outcome("BlackHole", 0.2f), Outcome("PaperPlane", 0.2f), Outcome("Stapler", 0.1f), Outcome("Enemy", 0.2f) }
				},
				new StandardSpawnStateScript.OutcomeSet
				{
					secondsBetweenSpawns = 4, nothingChance = 0.4f,
					outcomes = new[] { Outcome("Sharpener", 0.2f), Outcome("PaperJet", 0.2f), Outcome("Spider", 0.1f), Outcome("Highlighter", 0.1f) }
				}
			};
		});
		var print = Add<PrintMechanicScript>(state, p => { p.revealedImage = S("Print/revealed", 5.625f, 10); p.tileImage = S("Print/tile", 1.25f, 1.25f); p.maxScorePossible = 500; });
		var rave = Add<RombieRaveScript>(state, r => { r.lengthInSeconds = 8; r.secondsBetweenRombieSpawns = 1; r.rombieBackgroundSprites = Frames("Background/rave", 2, 5.625f, 10); });
		var boss = state.AddComponent<BossEventScript>();
		Add<GameStateControllerScript>(state, g =>
		{
			// The array order gives the indices: intro 0, tutorial 1, spawn 2, print 3, rave 4,
			// boss 5. So loopBackToElementIndex 2 names the StandardSpawnStateScript, and
			// reordering the array changes which script that is. Each script is wrapped in its own
			// container through Result.
			g.gameStateScripts = new GameStateControllerScript.IGameStateScript[] { intro, tutorial, spawn, print, rave, boss }
				.Select(s => new GameStateControllerScript.GameStateScriptContainer { Result = s }).ToArray();
			g.loopBackToElementIndex = 2;
		});

		var music = Obj("MusicController");
		Add<AudioSource>(music, a => { a.clip = Clip("Music/game", 60); a.loop = true; });
		music.AddComponent<MusicControllerScrpt>();

		Add<PowerUpSpawnerScript>(Obj("PowerUpSpawner"), p =>
		{
			// The four chances add up to 1: 0.2 + 0.3 + 0.4 + 0.1.
			p.unlimitedAmmoChance = 0.2f; p.reloadAmmoChance = 0.3f; p.coinChance = 0.4f; p.boostChance = 0.1f; p.secondsBetweenSpawnChances = 5;
		});
		Add<EnemySpawnerScript>(Obj("EnemySpawner"), e => e.phases = new[]
		{
			new EnemySpawnerScript.SpawnPhase
			{
				// The phases meet at 60 seconds: the first spans 0 to 60 and spawns every 4
				// seconds, the second 60 to 600 every 2 seconds.
				secondsBetweenSpawn = 4, startTimeInSeconds = 0, endTimeInSeconds = 60, nothingChance = 0.5f,
				blackHoleChance = 0.1f, paperPlaneChance = 0.1f, sharpenerChance = 0.05f, goofyPencilChance = 0.05f, staplerChance = 0.05f,
				paperBallChance = 0.05f, paperJetChance = 0.05f, rombieChance = 0.05f, hbPencilChance = 0.05f, highlighterChance = 0.05f,
				fountainPenChance = 0.05f, spiderChance = 0.05f
			},
			new EnemySpawnerScript.SpawnPhase
			{
				secondsBetweenSpawn = 2, startTimeInSeconds = 60, endTimeInSeconds = 600, nothingChance = 0.3f,
				blackHoleChance = 0.1f, paperPlaneChance = 0.1f, sharpenerChance = 0.1f, goofyPencilChance = 0.1f, staplerChance = 0.1f,
				paperBallChance = 0.05f, paperJetChance = 0.1f, rombieChance = 0.05f, hbPencilChance = 0.05f, highlighterChance = 0.05f,
				fountainPenChance = 0.05f, spiderChance = 0.05f
			}
		});

		Sprite(Obj("VS", 0, 3), S("VS", 2, 1)).AddComponent<VSScript>();
	}

	private static void EndOfGameMenu()
	{
		MainCamera();
		CoinCount();
		var score = Obj("ScoreDisplay");
		score.AddComponent<GUIText>();
		score.AddComponent<ScoreDisplayScript>();
		var high = Obj("HighScoreDisplay");
		high.AddComponent<GUIText>();
		high.AddComponent<HighScoreDisplayScript>();

		var restart = Box(Sprite(Obj("RestartButton", 0, -1), S("RestartButton", 2, 1)), 1, 1, false);
		restart.AddComponent<TappableCollider2DScript>();
		restart.AddComponent<Animator>();
		Add<RestartBootoneScript>(restart, r =>
		{
			r.EyesSpriteFirstPart = Frames("Eyes/open", 2, 0.6f, 0.3f); r.EyesSpriteSecondPart = Frames("Eyes/blink", 2, 0.6f, 0.3f);
			r.fpsFirstPart = 4; r.fpsSecondPart = 20;
			// This reads back the sprite given to this object's renderer when it was built, so the
			// field and the renderer hold the same Sprite object.
			r.RestartButtonSprite = restart.GetComponent<SpriteRenderer>().sprite; r.RestartButtonAudioClip = Clip("Sound/restart", 0.2f);
		});
		var twitter = Box(Sprite(Obj("TwitterButton", -1.2f, -3), S("TwitterButton")), 1, 1, false);
		twitter.AddComponent<TappableCollider2DScript>();
		twitter.AddComponent<TwitterButtonScript>();
		Sprite(Obj("FacebookButton", 1.2f, -3), S("FacebookButton")).AddComponent<FacebookButtonScript>();
		var woobi = Box(Sprite(Obj("WoobiAd", 0, -4.3f), S("WoobiAd", 3, 0.8f)), 1, 1, false);
		woobi.AddComponent<TappableCollider2DScript>();
		woobi.AddComponent<WoobiAdsScript>();
	}

	// Levels for the screens that no game level holds.

	private static GameObject Shape(string name, float x, float y, float width, float height)
	{
		// A shape carries its size in the transform's scale rather than in a sprite, and gets a
		// plain Renderer. Show lists it as a shape with its material colour. Only GAExample uses
		// shapes.
		var g = Obj(name, x, y);
		g.transform.localScale = new Vector3(width, height, 1);
		g.AddComponent<Renderer>();
		return g;
	}

	private static void GAExample()
	{
		MainCamera();
		var ball = Shape("Ball", 0, 2, 0.3f, 0.3f);
		// The ball, targets and paddle get a Rigidbody, which Engine moves by its velocity each
		// frame; the floor and walls don't.
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<BoxCollider>();
		Add<GA_ExampleBall>(ball, b => b.Speed = 3);
		for (int i = 0; i < 3; i++)
		{
			// Targets are spaced 1.5 apart at y = 0.5: Target1 at x = -1.5, Target2 at 0, Target3
			// at 1.5.
			var target = Shape("Target" + (i + 1), -1.5f + 1.5f * i, 0.5f, 0.8f, 0.4f);
			target.AddComponent<Rigidbody>();
			target.AddComponent<BoxCollider>();
			target.AddComponent<GA_ExampleTarget>();
		}
		var floor = Shape("Floor", 0, -4.8f, 5.6f, 0.4f);
		floor.AddComponent<BoxCollider>();
		floor.AddComponent<GA_ExampleFloor>();
		Shape("LeftWall", -2.7f, 0, 0.2f, 10).AddComponent<GA_ExampleWall>();
		Shape("RightWall", 2.7f, 0, 0.2f, 10).AddComponent<GA_ExampleWall>();
		var paddle = Shape("Paddle", 0, -3.5f, 1.2f, 0.2f);
		paddle.AddComponent<Rigidbody>();
		paddle.AddComponent<BoxCollider>();
		Add<GA_ExampleController>(paddle, c => c.Speed = 3);
		Add<GA_ExampleMoveWithPlayer>(Shape("Marker", 0, -3, 0.2f, 0.2f), m => m.Player = paddle);
		Obj("HighScore").AddComponent<GA_ExampleHighScore>();
	}

	private static void TestMenu()
	{
		MainCamera();
		Add<PlayButtonScript>(Obj("PlayButton"), p =>
		{
			p.normalImage = new Texture2D(200, 100) { name = "Play" };
			p.depressedImage = new Texture2D(200, 100) { name = "PlayPressed" };
			p.guiStyle = new GUIStyle();
			p.secondsDelayOnTap = 0.5f;
		});
		Add<CentredButtonScript>(Obj("CentredButton"), c => { c.buttonText = "Main Menu"; c.levelToLoad = "MainMenu"; });
		var location = Obj("Location");
		location.AddComponent<GUIText>();
		location.AddComponent<TestControlScript>();
	}

	// Prefabs.

	private static void Prefab(string path, Func<GameObject> build) { Engine.RegisterResource(path, build); }

	private static GameObject Enemy<T>(string name, float width, float height, int health, float ySpeed, int points, Action<T> set, string tag = "Enemy") where T : BaseEnemyScript
	{
		// Each enemy gets a trigger box of its sprite's size and the tag Enemy unless another tag
		// is passed. The shared fields are set before set(e), so a prefab's callback can override
		// them. For example, BlackHole gets health -1, ySpeedMultiplier 0.8 and 0 points.
		var g = Box(Sprite(Obj(name, 0, 0, tag), S(name, width, height)), width, height, true);
		Add<T>(g, e =>
		{
			e.health = health; e.ySpeedMultiplier = ySpeed; e.pointValue = points;
			e.EnemyDeathAudioClip = Clip("Sound/enemyDeath", 0.3f);
			set(e);
		});
		return g;
	}

	private static GameObject PowerUp(string name)
	{
		// Each power-up is tagged with its own name, so Coin is tagged Coin. It starts on a sprite
		// named Coin/0, and its animation frames are new sprites also named Coin/0 and Coin/1, not
		// that same object.
		var g = Box(Sprite(Obj(name, 0, 0, name), S(name + "/0", 0.6f, 0.6f)), 0.6f, 0.6f, true);
		g.AddComponent<Animator>();
		Add<PowerUpScript>(g, p =>
		{
			p.audioClip = Clip("Sound/pickup" + name, 0.3f); p.fps = 8;
			p.powerupAnimation = Frames(name, 2, 0.6f, 0.6f); p.PowerupPickupSprites = Frames(name + "/pickup", 3, 1, 1);
		});
		return g;
	}

	private static void Prefabs()
	{
		Prefab("Background", () =>
		{
			var g = Sprite(Obj("Background"), S("Background/page", 5.625f, 10));
			Add<BackgroundScript>(g, b => { b.backgroundSprites = Frames("Background/plain", 2, 5.625f, 10); b.rombieRaveSprites = Frames("Background/rave", 2, 5.625f, 10); });
			return g;
		});
		Prefab("NumericSpriteText", () =>
		{
			var g = Obj("NumericSpriteText");
			Add<NumericSpriteTextScript>(g, n => n.digits = Enumerable.Range(0, 10).Select(i => S("Digit/" + i, 0.3f, 0.4f)).ToArray());
			return g;
		});
		Prefab("TransformableSprite", () => Sprite(Obj("TransformableSprite"), null));
		Prefab("ContinueGame", () =>
		{
			var g = Box(Sprite(Obj("ContinueGame"), null), 1, 1, false);
			g.AddComponent<GUIText>();
			Add<ContinueGameScript>(g, c => c.ContinueGameSprites = Frames("ContinueGame", 3, 4, 3));
			return g;
		});
		Prefab("Boss", () =>
		{
			var boss = Obj("Boss", 0, 0, "Boss");
			boss.AddComponent<BossBrainScript>();
			Box(Sprite(Obj("Head", 0, 0, null, boss.transform), S("Boss/head", 2, 1.5f)), 2, 1.5f, true).AddComponent<BossHeadScript>();
			Add<BossHandScript>(Box(Sprite(Obj("LeftHand", -1.8f, -1, null, boss.transform), S("Boss/leftHand", 0.8f, 0.8f)), 0.8f, 0.8f, true), h => h.ySpeedMultiplier = 1.5f);
			Add<BossHandScript>(Box(Sprite(Obj("RightHand", 1.8f, -1, null, boss.transform), S("Boss/rightHand", 0.8f, 0.8f)), 0.8f, 0.8f, true), h => h.ySpeedMultiplier = 1.5f);
			var bar = Obj("HealthBar", 0, 1.1f, null, boss.transform);
			Add<BossHealthBarScript>(bar, h => h.GreenBarMovement = new Vector3(-0.2f, 0, 0));
			Sprite(Obj("GreenBackground", 0, 0, null, bar.transform), S("Boss/healthGreen", 2.4f, 0.2f));
			Sprite(Obj("RedBackground", 0, 0, null, bar.transform), S("Boss/healthRed", 2.4f, 0.2f));
			return boss;
		});
		Prefab("DummyObject", () => Obj("DummyObject"));
		Prefab("DeathEyes", () =>
		{
			var g = Sprite(Obj("DeathEyes"), null);
			Add<DeathEyesScript>(g, d =>
			{
				d.DeathEyesVersion1 = Frames("DeathEyes/a", 2, 0.2f, 0.2f); d.DeathEyesVersion2 = Frames("DeathEyes/b", 2, 0.2f, 0.2f);
				d.DeathEyesVersion3 = Frames("DeathEyes/c", 2, 0.2f, 0.2f); d.BlinkTime = 0.2f; d.RestartTime = 2;
			});
			return g;
		});
		// Each pass of the loop captures its own ink. This matters because the builders run only
		// at first lookup, long after the loop has ended. The four bullets differ only in their
		// names and frame names, and all share the InkBullet tag.
		foreach (var ink in new[] { "Key", "Yellow", "Magenta", "Cyan" })
		{
			Prefab(ink + "InkBullet", () =>
			{
				var g = Box(Sprite(Obj(ink + "InkBullet", 0, 0, "InkBullet"), null), 0.2f, 0.4f, true);
				Add<InkBulletScript>(g, b =>
				{
					b.startingSpeed = 8; b.explosionScale = 1.5f;
					b.sprites = Frames(ink + "Ink/flying", 2, 0.2f, 0.4f); b.explosion = Frames(ink + "Ink/explosion", 3, 0.6f, 0.6f);
				});
				return g;
			});
		}
		Prefab("ArmourDeathAnimation", () =>
		{
			var g = Sprite(Obj("ArmourDeathAnimation"), null);
			Add<ArmourDeathScript>(g, a => { a.ArmourDeathSprites = Frames("ArmourShatter", 4, 1.2f, 1.2f); a.ArmourDeathFramesPerSecond = 0.05f; });
			return g;
		});
		// This loop uses the same per-pass capture: five paths, each built by PowerUp with its own
		// name.
		foreach (var name in new[] { "Ammo", "Coin", "UnlimitedAmmo", "Boost", "Armor" }) Prefab(name, () => PowerUp(name));

		Prefab("BlackHole", () => Enemy<BlackHoleScript>("BlackHole", 0.8f, 0.8f, -1, 0.8f, 0, e => e.blinkAnimation = Frames("BlackHole/blink", 2, 0.8f, 0.8f)));
		Prefab("PaperPlane", () => Enemy<PaperPlaneScript>("PaperPlane", 0.6f, 0.6f, 1, 1.2f, 10, e => e.blinkAnimation = Frames("PaperPlane/blink", 2, 0.6f, 0.6f)));
		Prefab("Sharpener", () => Enemy<SharpenerScript>("Sharpener", 0.6f, 0.6f, 2, 0.6f, 20, e =>
		{
			e.blinkAnimation = Frames("Sharpener/blink", 2, 0.6f, 0.6f); e.firingAnimation = Frames("Sharpener/firing", 2, 0.6f, 0.6f);
		}));
		Prefab("SharpenerProjectile", () => Enemy<SharpenerProjectileScript>("SharpenerProjectile", 0.2f, 0.2f, 1, 2, 5, e => e.blinkAnimation = Frames("SharpenerProjectile/blink", 2, 0.2f, 0.2f)));
		Prefab("VerticalPencil", () => Enemy<VerticalPencilScript>("VerticalPencil", 0.3f, 1.5f, 2, 1, 15, e => e.blinkAnimation = Frames("VerticalPencil/blink", 2, 0.3f, 1.5f)));
		Prefab("HorizontalPencil", () => Enemy<HorizontalPencilScript>("HorizontalPencil", 1.5f, 0.3f, 2, 1, 15, e => e.blinkAnimation = Frames("HorizontalPencil/blink", 2, 1.5f, 0.3f)));
		Prefab("Stapler", () => Enemy<StaplerScript>("Stapler", 0.7f, 0.5f, 3, 0.7f, 25, e =>
		{
			e.xBaseSpeed = 1.5f; e.leftAnim = Frames("Stapler/left", 2, 0.7f, 0.5f); e.rightAnim = Frames("Stapler/right", 2, 0.7f, 0.5f);
		}));
		Prefab("PaperBall", () => Enemy<PaperBallScript>("PaperBall", 0.4f, 0.4f, 1, 1.2f, 5, e => e.blinkAnimation = Frames("PaperBall/blink", 2, 0.4f, 0.4f)));
		Prefab("PaperJet", () => Enemy<PaperJetScript>("PaperJet", 0.8f, 0.6f, 3, 1, 30, e =>
		{
			e.blinkAnimation = Frames("PaperJet/blink", 2, 0.8f, 0.6f); e.secondsBetweenShots = 1; e.shots = 3;
		}));
		Prefab("ThumbTack", () => Enemy<ThumbTackScript>("ThumbTack", 0.2f, 0.2f, 1, 2, 5, e => e.blinkAnimation = Frames("ThumbTack/blink", 2, 0.2f, 0.2f)));
		Prefab("Rombie", () => Enemy<RombieScript>("Rombie", 0.6f, 0.8f, 2, 0.8f, 20, e =>
		{
			e.xBaseSpeed = 0.8f; e.blinkAnimation = Frames("Rombie/blink", 2, 0.6f, 0.8f);
			e.whiteRombieSprites = Frames("Rombie/white", 2, 0.6f, 0.8f); e.pinkRombieSprites = Frames("Rombie/pink", 2, 0.6f, 0.8f); e.greyRombieSprites = Frames("Rombie/grey", 2, 0.6f, 0.8f);
		}));
		Prefab("Highlighter", () => Enemy<HighlighterScript>("Highlighter", 0.5f, 1.2f, 2, 0.6f, 25, e => e.blinkAnimation = Frames("Highlighter/blink", 2, 0.5f, 1.2f)));
		Prefab("HighlighterLine", () =>
		{
			var g = Box(Sprite(Obj("HighlighterLine"), S("HighlighterLine", 0.1f, 0.3f)), 0.1f, 0.3f, true);
			Add<HighlighterLineScript>(g, l => { l.LineScaleRate = 0.5f; l.ColliderScaleRate = 0.05f; l.LinePositionAdjust = -0.025f; });
			return g;
		});
		Prefab("FountainPen", () =>
		{
			// FountainPen adds an Animator after Enemy returns; it is the only enemy built through
			// Enemy that has one.
			var g = Enemy<FountainPenScript>("FountainPen", 0.4f, 1.4f, 3, 0.8f, 40, e =>
			{
				e.idleSprites = Frames("FountainPen/idle", 2, 0.4f, 1.4f); e.tensingSprites = Frames("FountainPen/tensing", 3, 0.4f, 1.4f);
				e.chargingSprites = Frames("FountainPen/charging", 2, 0.4f, 1.4f); e.fountainPenSprites = Frames("FountainPen/pen", 2, 0.4f, 1.4f);
				e.inkCloudSprites = Frames("FountainPen/inkCloud", 3, 1, 1);
			});
			g.AddComponent<Animator>();
			return g;
		});
		// Spider passes its own tag, so it is the only prefab built through Enemy that is not
		// tagged Enemy.
		Prefab("Spider", () => Enemy<SpiderScript>("Spider", 0.7f, 0.7f, 2, 0.6f, 30, e => { e.xBaseSpeed = 1.2f; e.blinkAnimation = Frames("Spider/blink", 2, 0.7f, 0.7f); }, "Spider"));
		Prefab("Enemy", () =>
		{
			// The plain Enemy prefab is built by hand with a box that is not a trigger. It gets
			// OnCollisionEnter2D against other non-trigger boxes and OnTriggerEnter2D against
			// triggers.
			var g = Box(Sprite(Obj("Enemy", 0, 0, "Enemy"), S("Enemy", 0.6f, 0.6f)), 0.6f, 0.6f, false);
			g.AddComponent<EnemyScript>();
			return g;
		});
		Prefab("InkCloud", () =>
		{
			var g = Sprite(Obj("InkCloud"), null);
			Add<InkCloudScript>(g, c => c.inkCloudSprites = Frames("InkCloud", 3, 1, 1));
			return g;
		});
		Prefab("RombieSurvive", () =>
		{
			var g = Sprite(Obj("RombieSurvive"), S("RombieSurvive", 4, 1));
			Add<RombieSurviveScript>(g, r => r.totalDisplayTime = 2);
			return g;
		});
		Prefab("RombieIntro", () =>
		{
			var g = Sprite(Obj("RombieIntro"), null);
			Add<RombieIntroScript>(g, r => { r.possibleSprites = Frames("RombieIntro", 3, 1.2f, 1.2f); r.totalDisplayTime = 1; });
			return g;
		});
		// The key is the full path with its folders, and Template looks it up as-is; the object
		// itself is just named TileContainer.
		Prefab("Spawners/PrintMechanicAdditionalResources/TileContainer", () =>
		{
			var g = Obj("TileContainer");
			g.AddComponent<TileContainerScript>();
			return g;
		});
		Prefab("Spawners/PrintMechanicAdditionalResources/Tile", () =>
		{
			var g = Box(Sprite(Obj("Tile", 0, 0, "Tile"), null), 1, 1, true);
			g.AddComponent<TileScript>();
			return g;
		});
	}
}
