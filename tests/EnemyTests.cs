/*
 * Checks enemy behaviour in a running MainScene. Each test starts the game from the menu with
 * Play.StartGame and places enemies with Play.Drop. It then advances time with typed "wait"
 * commands or direct Engine.Frame calls. Finally it asserts positions, health, score, the sprite
 * lines Play.Seen reports, and the levels printed or loaded. Most tests first move the character
 * to the left edge with AtLeftEdge.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class EnemyTests
{
	/// <summary>In play, with the character moved to the left edge.</summary>
	private static PlayerScript AtLeftEdge(int seed = 1)
	{
		var player = Play.StartGame(seed);
		// No release follows, so the finger stays down and a test's later "release" is what lifts
		// it.
		Play.Do("touch 66 300", "wait 0.5");
		return player;
	}

	/// <summary>Drops a side-moving enemy a little way from the edge it is heading for.</summary>
	private static BaseEnemyScript DropNearItsEdge(string prefab)
	{
		var enemy = Play.Drop(prefab, 0, 4).GetComponent<BaseEnemyScript>();
		// Puts the enemy 1.9 units out on the side its xBaseSpeed points to, so a speed of -1
		// gives x -1.9; a zero speed gives Math.Sign 0 and leaves it at x 0.
		enemy.transform.position = new Vector3(System.Math.Sign(enemy.xBaseSpeed) * 1.9f, 4, 0);
		return enemy;
	}

	[Fact]
	public void EnemiesMoveEachInTheirOwnWayAndAreRemovedOffScreen()
	{
		AtLeftEdge();
		// Dropped low, at y -4.8, so that half a second later it is expected to be gone.
		var leaving = Play.Drop("PaperPlane", 1.5f, -4.8f);
		var plane = Play.Drop("PaperPlane", 1.5f, 4);
		var vertical = Play.Drop("VerticalPencil", 0.5f, 4);
		var horizontal = Play.Drop("HorizontalPencil", 2, 4);
		var rombie = Play.Drop("Rombie", 1, 4);
		var stapler = DropNearItsEdge("Stapler");
		var spider = DropNearItsEdge("Spider");
		// Read now because the second wait expects each of these speeds to have changed sign.
		float staplerSpeed = stapler.xBaseSpeed, spiderSpeed = spider.xBaseSpeed;
		Play.Do("wait 0.5");
		// Compared with == null rather than Assert.Null, so UnityEngine.Object's equality operator
		// decides whether the object is gone.
		Assert.True(leaving == null);
		Assert.Equal(1.5f, plane.transform.position.x);
		// Expects y 4 - 1.2 * 3.5 * 0.5 = 4 - 2.1 = 1.9, checked to one decimal place.
		Assert.Equal(4 - 1.2f * 3.5f * 0.5f, plane.transform.position.y, 1);
		Assert.Equal(0.5f, vertical.transform.position.x);
		// From x 2 the pencil must end on exactly one of these two x values after half a second.
		Assert.Contains(horizontal.transform.position.x, new[] { -0.68f, 0.64f });
		Assert.True(rombie.transform.position.x < 1);

		Play.Do("wait 0.5");
		Assert.Equal(-staplerSpeed, stapler.xBaseSpeed);
		Assert.Equal(-spiderSpeed, spider.xBaseSpeed);
		// The spider has turned but stays within 2.8125 units of the centre.
		Assert.InRange(spider.transform.position.x, -2.8125f, 2.8125f);
	}

	[Fact]
	public void ShootersFireStopAndChargeAndTheHighlighterDrawsItsLine()
	{
		AtLeftEdge();
		var sharpener = Play.Drop("Sharpener", 1.5f, 4.5f);
		var jet = Play.Drop("PaperJet", 0.5f, 4.5f);
		var highlighter = Play.Drop("Highlighter", 0, 4.5f);
		// Filled on every frame, so each tack counts once however long it lives, and tacks gone
		// before the end still count.
		var tacks = new System.Collections.Generic.HashSet<Object>();
		System.Action<float> play = seconds =>
		{
			for (int frame = 0; frame < seconds * 60; frame++)
			{
				Engine.Frame();
				tacks.UnionWith(Object.FindObjectsOfType(typeof(ThumbTackScript)));
			}
		};
		// Counts only projectiles higher than half a unit below the sharpener, leaving out shots
		// that have travelled further down.
		System.Func<int> freshProjectiles = () => Object.FindObjectsOfType(typeof(SharpenerProjectileScript)).Cast<SharpenerProjectileScript>().Count(p => p.transform.position.y > sharpener.transform.position.y - 0.5f);
		play(1.3f);
		Assert.Equal(1, freshProjectiles());
		Assert.Contains(" Sharpener/firing/", Play.Seen("sprite Sharpener(Clone)"));
		Assert.Equal(3.7f, jet.transform.position.y, 1);
		Assert.Equal(2.25f, highlighter.transform.position.x);
		var line = GameObject.Find("HighlighterLine(Clone)");
		Assert.Same(highlighter.transform, line.transform.parent);
		Assert.True(line.transform.localScale.x > 10);
		// After another 1.25 seconds there must still be exactly one such projectile.
		play(1.25f);
		Assert.Equal(1, freshProjectiles());
		play(2.5f);
		// Exactly three distinct tacks must have existed over the 5.05 seconds played.
		Assert.Equal(3, tacks.Count);
		Assert.True(jet.transform.position.y < 3.5f);
	}

	[Fact]
	public void FountainPenStopsTensesThenChargesLeavingAnInkCloud()
	{
		AtLeftEdge();
		var pen = Play.Drop("FountainPen", 1.5f, 5.5f).GetComponent<FountainPenScript>();
		Play.Do("wait 1");
		float stoppedAt = pen.transform.position.y;
		// After one second the top of the pen's drawn bounds must lie between 4.4 and 4.5.
		Assert.InRange(pen.renderer.bounds.max.y, 4.4f, 4.5f);
		Play.Do("wait 4.2");
		// The pen must not have moved at all during the 4.2 seconds it spends stopped.
		Assert.Equal(stoppedAt, pen.transform.position.y);
		Assert.Contains(" FountainPen/tensing/", Play.Seen("sprite FountainPen(Clone)"));
		Play.Do("wait 0.5");
		Assert.Contains(" FountainPen/charging/", Play.Seen("sprite FountainPen(Clone)"));
		Assert.NotNull(GameObject.Find("InkCloud(Clone)"));
		Assert.True(pen.transform.position.y < stoppedAt - 1);
	}

	[Fact]
	public void InkHitsTakeHealthAKillAwardsPointsAndMinusOneIsInvulnerable()
	{
		AtLeftEdge();
		// Dropped at x -2.3, close to the character parked at the left edge.
		var hole = Play.Drop("BlackHole", -2.3f, 3).GetComponent<BaseEnemyScript>();
		Play.Do("wait 0.1", "release", "wait 0.4");
		// Health -1 must survive the shot, with no DeathEyes spawned and the hole still drawn.
		Assert.Equal(-1, hole.health);
		Assert.NotNull(Play.Seen("sprite BlackHole(Clone)"));
		Assert.Null(GameObject.Find("DeathEyes(Clone)"));
		// The finger was lifted by the release, so this touch puts it down again at screen x 360.
		Play.Do("touch 360 300", "wait 0.8");

		var pencil = Play.Drop("VerticalPencil", 0, 4).GetComponent<BaseEnemyScript>();
		// One shot takes this pencil down to health 1 and leaves it on screen.
		Play.Do("wait 0.1", "release", "wait 0.6");
		Assert.Equal(1, pencil.health);
		Assert.NotNull(Play.Seen("sprite VerticalPencil(Clone)"));
		int score = ScoreControllerScript.score;
		// A tap, unlike touch, is followed here only by a wait, and must bring health to 0 and
		// remove the pencil.
		Play.Do("tap 360 300", "wait 1.5");
		Assert.Equal(0, pencil.health);
		Assert.Null(GameObject.Find("VerticalPencil(Clone)"));
		// The kill must add between 15 and 40 points.
		Assert.InRange(ScoreControllerScript.score - score, 15, 40);

		var ball = Play.Drop("PaperBall", 0, 3).GetComponent<BaseEnemyScript>();
		// Read straight after the drop, before any frame runs.
		Assert.Equal(1, ball.health);
	}

	[Fact]
	public void EnemySpawnerSpawnsByChanceFromThePhaseActiveAtTheTime()
	{
		Play.StartGame();
		var spawner = Object.FindObjectOfType<EnemySpawnerScript>();
		// Returns the names of the enemies new to the scene after the given number of forced
		// spawns, and requires each to appear above y 5.
		System.Func<int, string[]> force = times =>
		{
			var before = new System.Collections.Generic.HashSet<GameObject>(Engine.SceneObjects);
			for (int i = 0; i < times; i++) spawner.ForceSpawn();
			var spawned = Engine.SceneObjects.Where(g => !before.Contains(g) && g.GetComponent<BaseEnemyScript>() != null).ToList();
			Assert.All(spawned, g => Assert.True(g.transform.position.y > 5));
			return spawned.Select(g => g.name).ToArray();
		};
		var first = force(2000);
		// 1100 to 1230 out of 2000 forced spawns means each call spawns with a chance of about 55%
		// to 61.5%.
		Assert.InRange(first.Length, 1100, 1230);
		Assert.InRange(first.Count(n => n == "BlackHole(Clone)"), 120, 215);
		Assert.InRange(first.Count(n => n == "Spider(Clone)"), 50, 120);
		// The names from these 1700 spawns are not checked.
		force(1700);
		var second = force(1000);
		Assert.InRange(second.Length, 700, 800);
		Assert.InRange(second.Count(n => n == "PaperJet(Clone)"), 55, 115);
	}

	[Fact]
	public void SimpleEnemyFallsIsRemovedOnceGoneReloadsTheLevelOnTouchAndScoresTenWhenHit()
	{
		var player = Play.StartGame();
		var falling = Play.Drop("Enemy", 1.5f, 4);
		Play.Do("wait 0.5");
		// Expects y 4 - 30 * 0.075 = 1.75 after half a second, checked to two decimal places.
		Assert.Equal(4 - 30 * 0.075f, falling.transform.position.y, 2);
		Assert.NotNull(Play.Seen("sprite Enemy(Clone)"));
		Play.Do("wait 1.8");
		Assert.True(falling == null);

		var hit = Play.Drop("Enemy", 1.5f, 4).GetComponent<EnemyScript>();
		int score = ScoreControllerScript.score;
		// Called directly, with no bullet, and must add exactly 10 points and leave the enemy
		// dead.
		hit.OnHitByInkBullet();
		Assert.Equal(score + 10, ScoreControllerScript.score);
		Assert.True(hit.IsDead());

		Play.Drop("Enemy", player.transform.position.x, -1.5f);
		Play.Do("wait 0.4");
		// Skip(2) leaves the first two printed lines out, so a MainMenu line among them cannot
		// pass this check.
		Assert.Contains("level: MainMenu", Play.Printed.Skip(2));
		// MainScene no longer appears among the loaded levels, so this load replaced both levels
		// instead of adding to them.
		Assert.Equal(new[] { "MainMenu" }, Engine.LoadedLevels);
	}
}
