using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts one of the host's levels and drives it with the host's typed commands.</summary>
public static class Play
{
	public static readonly List<string> Printed = new List<string>();

	/// <summary>A fresh world with the host's levels; storage may be filled before the level loads.</summary>
	public static void Start(string level, int seed = 1, params (string key, int value)[] prefs)
	{
		Engine.Reset();
		Printed.Clear();
		Engine.Output = Printed.Add;
		UnityEngine.Random.InitState(seed);
		Levels.Register();
		foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
		if (level != null) Engine.LoadLevel(level);
	}

	public static void Do(params string[] commands)
	{
		foreach (var command in commands) Commands.Run(command);
	}

	/// <summary>Drops a prefab at a point, as the spawners do.</summary>
	public static GameObject Drop(string prefab, float x, float y)
	{
		return (GameObject)Object.Instantiate(Resources.Load(prefab), new Vector3(x, y, 0), Quaternion.identity);
	}

	/// <summary>The line of show that starts with the given text, or null.</summary>
	public static string Seen(string start) { return Engine.Show().FirstOrDefault(l => l.StartsWith(start)); }

	public static int Count(string start) { return Engine.Show().Count(l => l.StartsWith(start)); }

	/// <summary>
	/// Plays like a careful player, one typed command a frame, for the given seconds or until
	/// done: the finger stays down and steers the character clear of what comes down toward it,
	/// else under a pickup, else under the aim, where it lifts the finger to fire.
	/// </summary>
	public static void Bot(float seconds, Func<bool> done = null, Func<GameObject> aim = null)
	{
		for (int frame = 0; frame < seconds * 60 && !Engine.QuitRequested && !(done != null && done()); frame++)
		{
			var player = Object.FindObjectOfType<PlayerScript>();
			if (player == null || !player.enabled || player.IsContinueDisplayed) { Engine.Frame(); continue; }
			var at = player.transform.position;
			var threats = Object.FindObjectsOfType(typeof(Collider2D)).Cast<Collider2D>()
				.Where(c => c.enabled && !(player.unlimitedAmmoActive && c.GetComponent<RombieScript>() != null) && (c.GetComponent<BaseEnemyScript>() != null || c.GetComponent<EnemyScript>() != null || c.GetComponent<BossHandScript>() != null || c.GetComponent<HighlighterLineScript>() != null))
				.Select(c => c.bounds).Where(b => b.min.y < at.y + 4f && b.max.y > at.y - 0.8f).ToList();
			var pickup = Object.FindObjectsOfType(typeof(PowerUpScript)).Cast<PowerUpScript>().Where(p => !p.name.StartsWith("Boost")).OrderBy(p => p.transform.position.y).FirstOrDefault();
			var rombie = player.unlimitedAmmoActive ? Object.FindObjectsOfType(typeof(RombieScript)).Cast<RombieScript>().Where(r => r.health > 0).OrderBy(r => r.transform.position.y).FirstOrDefault() : null;
			var target = aim == null ? null : aim();
			var goal = rombie != null ? rombie.transform.position.x : pickup != null ? pickup.transform.position.x : target != null ? target.transform.position.x : at.x;
			var xs = Enumerable.Range(0, 93).Select(i => -2.3f + i * 0.05f).ToList();
			Func<float, float> clearance = x => threats.Count == 0 ? 10 : threats.Min(b => Math.Abs(x - b.center.x) - b.extents.x - 0.45f);
			int here = xs.IndexOf(xs.OrderBy(x => Math.Abs(x - at.x)).First()), low = here, high = here;
			while (low > 0 && clearance(xs[low - 1]) > 0.3f) low--;
			while (high < xs.Count - 1 && clearance(xs[high + 1]) > 0.3f) high++;
			var reachable = clearance(xs[here]) > 0.3f ? xs.GetRange(low, high - low + 1) : xs;
			var best = reachable.OrderByDescending(x => Math.Min(clearance(x), 0.3f)).ThenBy(x => Math.Abs(x - goal)).First();
			var screenX = Camera.main.WorldToScreenPoint(new Vector3(best, 0, 0)).x.ToString(CultureInfo.InvariantCulture);
			bool targetAbove = target != null && Math.Abs(at.x - goal) < 0.4f
				|| Object.FindObjectsOfType(typeof(BaseEnemyScript)).Cast<BaseEnemyScript>().Any(e => e.health > 0 && e.WasEverVisible && Math.Abs(e.transform.position.x - at.x) < 0.3f);
			bool fire = targetAbove && player.InkAvailable > 0 && frame % 10 == 0;
			Do(fire ? "release" : Input.touchCount == 0 ? "touch " + screenX + " 300" : "move " + screenX + " 300");
		}
	}

	/// <summary>From the MainMenu, holds the play button until MainScene loads on top.</summary>
	public static PlayerScript StartGame(int seed = 1, params (string key, int value)[] prefs)
	{
		Start("MainMenu", seed, prefs);
		Do("wait 0.2", "touch 360 90", "wait 1.1", "release");
		return Object.FindObjectOfType<PlayerScript>();
	}
}
