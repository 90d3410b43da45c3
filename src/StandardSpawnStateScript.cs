/*
 * Runs a timed spawning stage. Each outcome set keeps its own interval timer. When that timer
 * fills, a weighted pick is made among the set's outcomes plus a shared dummy object whose pick
 * means nothing is spawned. Real picks are cloned and placed at a random point on screen. The
 * stage ends once lengthInSeconds has passed and stays finished until Reset clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class StandardSpawnStateScript : MonoBehaviour, GameStateControllerScript.IGameStateScript {

	[System.Serializable]
	public class OutcomeSet {
		public float secondsBetweenSpawns;
		
		[HideInInspector]
		public float secondsAccumulator;

		[Range(0.0f, 1.0f)]
		public float nothingChance;

		public Outcome[] outcomes;

		public void Reset()
		{
			secondsAccumulator = 0f;
		}

		public Dictionary<GameObject, float> ToDictionary()
		{
			var dic = new Dictionary<GameObject, float>();
			// The dummy object carries weight nothingChance. A duplicate or null objectToSpawn
			// makes Add throw; the error is logged and that entry skipped, so the first weight
			// given for an object stands.
			dic.Add(dummyObj, nothingChance);

			foreach(var outcome in outcomes)
			{
				try
				{
					dic.Add(outcome.objectToSpawn, outcome.chance);
				}
				catch (System.Exception e)
				{
					Debug.Log(e.ToString());
					Debug.LogError(outcome.ToString());
				}
			}

			return dic;
		}
	}

	[System.Serializable]
	public class Outcome {
		public GameObject objectToSpawn;
		[Range(0.0f, 1.0f)]
		public float chance;
	}

	public float lengthInSeconds;		// How long stage should last
	public OutcomeSet[] outcomeSets;

	[HideInInspector]
	private static GameObject dummyObj;

	private float overallTimeAccumulated;

	public bool IsFinished { get; protected set; }


	public string ScriptName {
		get { return "StandardSpawnScript"; }
	}

	public void Init ()
	{
		overallTimeAccumulated = 0f;
		if (!dummyObj)
		{
			// Static, so it is shared by all instances and created once; the implicit bool test
			// also recreates it after it has been destroyed.
			dummyObj = Instantiate(Resources.Load("DummyObject")) as GameObject;
		}
	}

	public void Invoke ()
	{
		if (!IsFinished)
		{
			overallTimeAccumulated += Time.deltaTime;
			
			if (overallTimeAccumulated > lengthInSeconds)
			{
				IsFinished = true;
				return;
			}
			
			// Iterate over spawn info
			foreach (var outcomeSet in outcomeSets)
			{
				outcomeSet.secondsAccumulator += Time.deltaTime;
				
				// Spawn interval reached?
				if (outcomeSet.secondsAccumulator >= outcomeSet.secondsBetweenSpawns) {
					// Zeroed rather than decremented, so overshoot is dropped: with a 2-second
					// interval reached at 2.03, the extra 0.03 seconds is lost.
					outcomeSet.secondsAccumulator = 0;

					var result = GenericSelector<GameObject>.Select(outcomeSet.ToDictionary());
					if (result != dummyObj)
					{					
						var enemy = GameObject.Instantiate(result) as GameObject;
						PositionHelpers.SetRandom2DPositionWithinScreenBounds(enemy);
					}
				}
			}
		}
	}

	public void Reset ()
	{
		IsFinished = false;
		overallTimeAccumulated = 0f;

		// Reset accumulators
		foreach (var outcomeSet in outcomeSets)
		{
			outcomeSet.Reset();
		}
	}
}
