/*
 * Periodically spawns one random pickup. The chance fields act as weights for GenericSelector,
 * keyed by names that are also Resources prefab paths. The chosen prefab is placed just above the
 * screen at a random x.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerUpSpawnerScript : MonoBehaviour 
{
	[Range(0.0f, 1.0f)]
	public float unlimitedAmmoChance;
	[Range(0.0f, 1.0f)]
	public float reloadAmmoChance;
	[Range(0.0f, 1.0f)]
	public float coinChance;
	[Range(0.0f, 1.0f)]
	public float boostChance;
	public float secondsBetweenSpawnChances;
	private float secondsAccumulated;
	Dictionary<string, float> powerupChances = new Dictionary<string, float>();

	private void Spawn()
	{
		var currentPick = GenericSelector<string>.Select(this.powerupChances);
		PositionHelpers.SetRandom2DPositionWithinScreenBounds(Instantiate(Resources.Load(currentPick)) as GameObject);		
	}

	void Awake () 
	{
		// The weights are copied once here, so changing a chance field after Awake has no effect.
		this.powerupChances.Add("UnlimitedAmmo", this.unlimitedAmmoChance);
		this.powerupChances.Add("Ammo", this.reloadAmmoChance);
		this.powerupChances.Add("Coin", this.coinChance);
		this.powerupChances.Add("Boost", this.boostChance);
	}

	void Update () 
	{
		this.secondsAccumulated += Time.deltaTime;
		if (this.secondsAccumulated > this.secondsBetweenSpawnChances)
		{
			// Resetting to zero drops any excess time, so at most one spawn happens per frame.
			this.secondsAccumulated = 0.0f;
			this.Spawn();
		}
	}
}
