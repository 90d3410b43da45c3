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
		var names = Object.FindObjectsOfType(typeof(BackgroundScript)).Cast<BackgroundScript>()
			.Select(b => b.GetComponent<SpriteRenderer>().sprite).Select(s => s == null ? "none" : s.name.Split('/')[1]).Distinct().ToList();
		return string.Join("+", names);
	}

	private static GameObject Head() { return GameObject.Find("Head"); }

	[Fact]
	public void StagesRunInOrderWithTheirBackgroundsAndLoopBackAfterTheBoss()
	{
		var player = Play.StartGame(6, ("tutorial", 2));
		var seen = new List<string>();
		var tiles = GameObject.Find("TileContainer(Clone)").transform;
		float tilesAt = tiles.position.y;
		Func<bool> record = () =>
		{
			bool printing = tiles.position.y < tilesAt;
			tilesAt = tiles.position.y;
			var stage = GameObject.Find("VS") ? "intro" : GameObject.Find("Boss(Clone)") ? "boss" : printing ? "print" : "other";
			var now = stage + ":" + Backgrounds();
			if (seen.LastOrDefault() != now) seen.Add(now);
			return false;
		};
		Play.Bot(90, () => record() || seen.Count(s => s.StartsWith("boss:plain")) > 0, Head);
		Assert.Equal(new[] { "intro:page", "other:plain", "print:plain", "other:rave", "boss:none", "boss:plain" }, seen);
	}

	[Fact]
	public void IntroShowsTheSurviveAndVsBannersThenTheThreeIntroSpritesAndRemovesVs()
	{
		Play.StartGame();
		Assert.NotNull(Play.Seen("sprite RombieSurvive(Clone) world (0.00, 0.00)"));
		Assert.Null(Play.Seen("sprite RombieIntro(Clone)"));
		Play.Do("wait 1.2");
		Assert.InRange(GameObject.Find("VS").transform.position.y, -0.05f, 0);
		Assert.EndsWith(" RombieIntro/0", Play.Seen("sprite RombieIntro(Clone) world (-1.40, 4.10)"));
		Play.Do("wait 1");
		Assert.EndsWith(" RombieIntro/1", Play.Seen("sprite RombieIntro(Clone) world (0.30, 4.10)"));
		Play.Do("wait 1");
		Assert.EndsWith(" RombieIntro/2", Play.Seen("sprite RombieIntro(Clone) world (1.70, 4.10)"));
		Assert.NotNull(GameObject.Find("VS"));
		Play.Do("wait 1");
		Assert.Null(GameObject.Find("VS"));
		Assert.Null(Play.Seen("sprite RombieIntro(Clone)"));
	}

	[Fact]
	public void TutorialHintsSlideShootDodgeAndCollectThenCountsItselfAndIsSkippedAfterTwo()
	{
		var player = Play.StartGame(4);
		Play.Do("wait 7.1");
		Assert.NotNull(Play.Seen("sprite TransformableSprite(Clone) world (0.00, 0.00) screen (360, 640) Tutorial/slide"));
		Play.Do("move 30 300", "wait 0.4", "move 690 300", "wait 0.4");
		Assert.Null(Play.Seen("sprite TransformableSprite(Clone) world (0.00, 0.00) screen (360, 640) Tutorial/slide"));
		Assert.EndsWith(" Tutorial/releaseToShoot", Play.Seen("sprite TransformableSprite(Clone) world (0.00, -2.00)"));
		Assert.Equal(4, player.InkAvailable);
		Play.Do("release");
		Assert.Null(Play.Seen("sprite TransformableSprite(Clone) world (0.00, -2.00)"));

		var hinted = new List<string>();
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

		Play.StartGame(4, ("tutorial", 2));
		Play.Bot(7.1f);
		Assert.Null(Play.Seen("sprite TransformableSprite(Clone) world (0.00, 0.00) screen (360, 640) Tutorial/slide"));
		Assert.Equal(2, PlayerPrefs.GetInt("tutorial"));
	}
}
