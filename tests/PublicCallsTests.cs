/*
 * Checks the public helpers one at a time, outside of full play: the IAP item store, the sprite
 * Animator, Pool, GenericSelector, the position helpers, the MD5 wrapper, the type extensions, the
 * IUnified containers, the tweet call and the WoobiSponsoredBy parser. Most tests call
 * Play.Start(null) to get an empty engine and then build just the objects they need. Assertions
 * compare return codes, exact sprite instances, counters and the lines Play.Printed collects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.IUnified;
using SELDANOR.Compatibility.Platform;
using SELDANOR.Graphics.Sprite;
using UnityEngine;
using Xunit;

public class PublicCallsTests
{
	/// <summary>
	/// Builds count sprites named frame/0 to frame/(count-1), so Assert.Same can tell exactly which
	/// frame a renderer holds.
	/// </summary>
	private static Sprite[] Frames(int count) { return Enumerable.Range(0, count).Select(i => Levels.S("frame/" + i)).ToArray(); }

	[Fact]
	public void IapAddsRemovesAndGetsItemsWithTheirResults()
	{
		Play.Start(null);
		// A quantity of 0 is rejected, and removing 8 of 7 fails and leaves the stock untouched,
		// so after removing 2 the store holds 5.
		Assert.Equal(IAP.Result.SUCCESS, IAP.AddItem("coins", 7));
		Assert.Equal(IAP.Result.INVALID_QUANTITY, IAP.AddItem("coins", 0));
		Assert.Equal(IAP.Result.NOT_ENOUGH_AVAILABLE, IAP.RemoveItem("coins", 8));
		Assert.Equal(IAP.Result.SUCCESS, IAP.RemoveItem("coins", 2));
		Assert.Equal(IAP.Result.SUCCESS, IAP.GetItem("coins", out var coins));
		Assert.Equal(5, coins);

		// With the stored value at int.MaxValue, adding 1 reports OVERFLOW and leaves the stored
		// value unchanged.
		PlayerPrefs.SetInt("coins", int.MaxValue);
		Assert.Equal(IAP.Result.OVERFLOW, IAP.AddItem("coins", 1));
		Assert.Equal(int.MaxValue, PlayerPrefs.GetInt("coins"));
	}

	private static Animator NewAnimator(Sprite[] sprites, out SpriteRenderer renderer)
	{
		var g = new GameObject("animated");
		renderer = g.AddComponent<SpriteRenderer>();
		var animator = g.AddComponent<Animator>();
		animator.SpriteRenderer = renderer;
		animator.Sprites = sprites;
		return animator;
	}

	[Fact]
	public void AnimatorPlaysFramesAtFpsAndLoopsBack()
	{
		Play.Start(null);
		var frames = Frames(3);
		var animator = NewAnimator(frames, out var renderer);
		// At 12 fps each frame lasts 5/60 s. Playback starts on frame 1, is still on it after 4/60
		// s and moves to frame 2 by 6/60 s. By 11/60 s it passes the end and loops back to frame
		// 1, not frame 0, counting one iteration and staying enabled.
		animator.Animate(12, true, 1, 1);
		Assert.Same(frames[1], renderer.sprite);
		Engine.Run(4 / 60f);
		Assert.Same(frames[1], renderer.sprite);
		Engine.Run(2 / 60f);
		Assert.Same(frames[2], renderer.sprite);
		Engine.Run(5 / 60f);
		Assert.Same(frames[1], renderer.sprite);
		Assert.Equal(1, animator.Iterations);
		Assert.True(animator.enabled);
	}

	[Fact]
	public void AnimatorStopsAndHidesOnFinishAndPlaysBackwardsWithNegativeFps()
	{
		Play.Start(null);
		var frames = Frames(2);
		var animator = NewAnimator(frames, out var renderer);
		animator.HideOnFinish = true;
		animator.Animate(60);
		// At 60 fps, two non-looping frames are done after 2/60 s, so HideOnFinish clears the
		// sprite and the animator disables itself.
		Engine.Run(2 / 60f);
		Assert.Null(renderer.sprite);
		Assert.False(animator.enabled);

		animator.HideOnFinish = false;
		animator.AllowNegativeFps = true;
		// With AllowNegativeFps set, -60 fps starting at index 1 steps backwards and shows frame 0
		// after one frame.
		animator.Animate(-60, false, 1);
		Engine.Frame();
		Assert.Same(frames[0], renderer.sprite);
	}

	[Fact]
	public void AnimatorGuardsRendererFpsAndIndices()
	{
		Play.Start(null);
		var animator = NewAnimator(Frames(2), out _);
		// The setters reject a null renderer, an fps of 0 or below, and indices outside 0–1 for
		// this two-sprite animator. The Allow flags lift the null and zero checks. Turning
		// AllowNullSpriteRenderer off again while the renderer is still null makes Animate throw.
		Assert.Throws<ArgumentNullException>(() => animator.SpriteRenderer = null);
		Assert.Throws<ArgumentOutOfRangeException>(() => animator.Fps = 0);
		Assert.Throws<ArgumentOutOfRangeException>(() => animator.Fps = -1);
		Assert.Throws<IndexOutOfRangeException>(() => animator.CurrentSpriteIndex = 2);
		Assert.Throws<IndexOutOfRangeException>(() => animator.LoopbackIndex = -1);
		animator.AllowZeroFps = true;
		animator.Fps = 0;
		animator.AllowNullSpriteRenderer = true;
		animator.SpriteRenderer = null;
		animator.CurrentSpriteIndex = 1;
		animator.AllowNullSpriteRenderer = false;
		Assert.Throws<NullReferenceException>(() => animator.Animate(1));
	}

	[Fact]
	public void PoolHandsOutFreeItemsAndGrowsWhenNoneIsFree()
	{
		Play.Start(null);
		// The make delegate counts how many items the pool builds, so the test can tell reuse from
		// growth.
		int made = 0;
		Func<Pool.Poolable> make = () =>
		{
			made++;
			var g = new GameObject("shatter");
			g.AddComponent<SpriteRenderer>();
			var item = g.AddComponent<ArmourDeathScript>();
			item.ArmourDeathSprites = Frames(1);
			return item;
		};
		// Two takes build two distinct items, both marked in use. Freeing the first makes the next
		// take return it without building. The take after that finds nothing free and builds a
		// third, and even a pool of size 0 hands out an in-use item.
		var pool = new Pool(2, make);
		var first = pool.GetItem();
		var second = pool.GetItem();
		Assert.NotSame(first, second);
		Assert.False(first.IsFree || second.IsFree);
		Assert.Equal(2, made);
		first.IsFree = true;
		Assert.Same(first, pool.GetItem());
		var third = pool.GetItem();
		Assert.Equal(3, made);
		Assert.NotSame(first, third);
		Assert.NotSame(second, third);
		Assert.False(new Pool(0, make).GetItem().IsFree);
	}

	[Fact]
	public void GenericSelectorChoosesByWeight()
	{
		Play.Start(null);
		// An empty table selects null. With weights 1, 3 and 0, "common" is expected at 3/4 = 0.75
		// of 4000 draws, within 0.72–0.78, and weight 0 is never picked.
		Assert.Null(GenericSelector<string>.Select(new Dictionary<string, float>()));
		var chances = new Dictionary<string, float> { { "rare", 1 }, { "common", 3 }, { "never", 0 } };
		var picks = Enumerable.Range(0, 4000).Select(_ => GenericSelector<string>.Select(chances)).ToList();
		Assert.InRange(picks.Count(p => p == "common") / 4000f, 0.72f, 0.78f);
		Assert.DoesNotContain("never", picks);
	}

	[Fact]
	public void PositionHelpersPlaceJustAboveTheViewInsideThePlayArea()
	{
		Play.StartGame();
		// Each of 50 random placements puts the plane at y 5.3, with x kept 0.3 inside ±2.8125,
		// that is within ±2.5125.
		for (int i = 0; i < 50; i++)
		{
			var plane = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("PaperPlane"));
			PositionHelpers.SetRandom2DPositionWithinScreenBounds(plane);
			Assert.Equal(5.3f, plane.transform.position.y, 3);
			Assert.InRange(plane.transform.position.x, -2.8125f + 0.3f, 2.8125f - 0.3f);
		}
	}

	[Fact]
	public void Md5SumIsLowerCaseHexWithLeadingZeros()
	{
		// Each digest byte is printed as two lowercase hex digits. In the "abc" digest the byte
		// 0x01 must come out as "01", keeping the string at 32 characters.
		Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", MD5Wrapper.Md5Sum(""));
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Wrapper.Md5Sum("abc"));
	}

	[Fact]
	public void TypeExtentionsReportGenericArguments()
	{
		Assert.True(typeof(List<int>).RS_IsGenericType());
		Assert.False(typeof(int).RS_IsGenericType());
		Assert.Equal(new[] { typeof(int) }, typeof(List<int>).RS_GetGenericArguments());
		Assert.Empty(typeof(int).RS_GetGenericArguments());
	}

	[Fact]
	public void UnifiedContainersWrapTheGameStateScripts()
	{
		Play.Start(null);
		var g = new GameObject("states");
		// Two IGameStateScript components share one object. The wrapper reads its backing list
		// through the delegate, so each change made through scripts shows up in list.
		GameStateControllerScript.IGameStateScript intro = g.AddComponent<IntroScript>(), boss = g.AddComponent<BossEventScript>();
		var list = new List<GameStateControllerScript.GameStateScriptContainer>();
		var scripts = new IUnifiedContainers<GameStateControllerScript.GameStateScriptContainer, GameStateControllerScript.IGameStateScript>(() => list);

		// After Add, Insert(0, null) and Add, the order is null, intro, boss, and IndexOf(null)
		// finds the null entry at 0.
		scripts.Add(intro);
		scripts.Insert(0, null);
		scripts.Add(boss);
		Assert.Same(intro, list[1].Object);
		Assert.Equal(new[] { null, intro, boss }, scripts.ToArray());
		Assert.Equal(0, scripts.IndexOf(null));
		Assert.Contains(boss, scripts);
		// Setting index 1 swaps in a new container, and the old container still reports intro as
		// its Result. The list is now null, boss, boss, so IndexOf returns the first boss at 1.
		var old = list[1];
		scripts[1] = boss;
		Assert.Same(intro, old.Result);
		Assert.Equal(1, scripts.IndexOf(boss));
		// Remove takes out only the first boss, leaving null, boss, and returns false for intro,
		// which is no longer present. CopyTo at offset 1 then fills slots 1–2.
		Assert.True(scripts.Remove(boss));
		Assert.False(scripts.Remove(intro));
		var copy = new GameStateControllerScript.IGameStateScript[3];
		scripts.CopyTo(copy, 1);
		Assert.Equal(new[] { null, null, boss }, copy);

		// FirstIndexWhere gives -1 when nothing matches. ToContainerList maps a null source to
		// null and wraps each element of a non-null one.
		Assert.Equal(-1, new[] { 1, 2 }.FirstIndexWhere(i => i > 2));
		Assert.Null(((IEnumerable<GameStateControllerScript.IGameStateScript>)null).ToContainerList<GameStateControllerScript.GameStateScriptContainer, GameStateControllerScript.IGameStateScript>());
		var containers = new[] { boss }.ToContainerList<GameStateControllerScript.GameStateScriptContainer, GameStateControllerScript.IGameStateScript>();
		Assert.Same(boss, containers.Single().Object);
	}

	[Fact]
	public void TweetOpensTheEscapedIntent()
	{
		Play.Start(null);
		// The text is form-encoded: spaces become +, & becomes %26 and ! stays as it is. The open
		// request is the only printed line.
		SELDANOR.Network.SocialMedia.Tweet("I got 5 & more!");
		Assert.Equal("open: http://twitter.com/intent/tweet?text=I+got+5+%26+more!", Play.Printed.Single());
	}

	[Fact]
	public void WoobiSponsoredByParsesItsJsonAndVideo()
	{
		Play.Start(null);
		// A numeric campaignId of 7 comes back as the string "7", and the nested video object is
		// parsed into its own accessor. getServer throws because the JSON has no server entry.
		var sponsored = new WoobiSponsoredBy("{\"campaignId\": 7, \"name\": \"n\", \"accId\": \"client\", \"timestamp\": 1.5, \"video\": {\"mediaTypeOrientation\": \"portrait\", \"videoUrl\": \"v\"}}");
		Assert.Equal("7", sponsored.getCampaignId());
		Assert.Equal("client", sponsored.getAccId());
		Assert.Equal("portrait", sponsored.getVideo().getMediaTypeOrientation());
		Assert.Equal("v", sponsored.getVideo().getVideoUrl());
		Assert.Contains("Timestamp: 1.5\nDate: \naccId: client\n", sponsored.deflate());
		Assert.Throws<NullReferenceException>(() => sponsored.getServer());

		// Input that is not JSON yields an empty deflate string and prints a parsing error.
		var broken = new WoobiSponsoredBy("not json");
		Assert.Equal("", broken.deflate());
		Assert.Contains("error: Parsing Issues,", Play.Printed);

		// The Hashtable constructor reads the same keys, including a nested table for video.
		var fromTable = new WoobiSponsoredBy(new Hashtable { { "name", "t" }, { "video", new Hashtable { { "videoUrl", "u" } } } });
		Assert.Equal("t", fromTable.getName());
		Assert.Equal("u", fromTable.getVideo().getVideoUrl());
	}
}
