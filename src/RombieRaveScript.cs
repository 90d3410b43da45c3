/*
 * Game-state script named RombieRave. Each Invoke spends the frame's time and spawns Rombie
 * prefabs just above the screen at a fixed interval. IsFinished reports true once lengthInSeconds
 * has elapsed. Init sets only the remaining time, while Reset also clears the spawn accumulator.
 */
using UnityEngine;

public class RombieRaveScript : MonoBehaviour, GameStateControllerScript.IGameStateScript
{
	public float lengthInSeconds;
	public float secondsBetweenRombieSpawns;
	private float spawnSecondsAccumulator;
	private float timeLeft;
	private Sprite[] oldSprites;
	public Sprite[] rombieBackgroundSprites;

	public void Init()
	{
		this.timeLeft = this.lengthInSeconds;
	}
	
	public Sprite[] RombieRaveBackground
	{
		get
		{
			return this.rombieBackgroundSprites;
		}
	}
	
	public string ScriptName {
		get
		{
			return "RombieRave";
		}
	}
	
	public void Invoke()
	{
		this.timeLeft -= Time.deltaTime;
		this.spawnSecondsAccumulator += Time.deltaTime;
		// The leftover time is kept, so a long frame spawns several at once. For example, with 0.5
		// seconds accumulated and a 0.2 second interval, it spawns twice and keeps 0.1.
		while (this.spawnSecondsAccumulator > this.secondsBetweenRombieSpawns)
		{
			this.spawnSecondsAccumulator -= this.secondsBetweenRombieSpawns;
			GameObject rombie = Instantiate(Resources.Load("Rombie")) as GameObject;
			PositionHelpers.SetRandom2DPositionWithinScreenBounds(rombie);
		}	
	}
	
	public void Reset()
	{
		this.timeLeft = this.lengthInSeconds;
		this.spawnSecondsAccumulator = 0;
	}
	
	public bool IsFinished
	{
		get {
			return this.timeLeft <= 0.0f; }
	}
}
