/*
 * Runs a timed intro stage as a game state. Init loads the countdown from lengthInSeconds and
 * looks up the scene object named "VS". Invoke is called each frame: it counts down, spawns a
 * "RombieSurvive" banner, then spawns three "RombieIntro" sprites placed left to right. IsFinished
 * reports when the countdown has reached zero.
 */
using UnityEngine;

public class IntroScript : MonoBehaviour, GameStateControllerScript.IGameStateScript {

	public string ScriptName {
		get { return "Intro"; }
	}

	public float lengthInSeconds;		// How long stage should last
	public float secondsBetweenSpawns;	// Spawn interval
	private float spawnSecondsAccumulator;
	private float timeLeft;
	
	private bool SurviveDisplayed = false;
	private int IntroSpritesDisplayed = 0;
	private GameObject VS;

	public bool IsFinished {
		get {
			// Reading IsFinished after time runs out is what removes the VS object; if Init found
			// no object named "VS", nothing is destroyed.
			if (VS != null && timeLeft <= 0f) {
				Destroy(VS);
			}
			return timeLeft <= 0f;
		}
	}

	public void Init ()
	{
		timeLeft = lengthInSeconds;
		SurviveDisplayed = false;
		IntroSpritesDisplayed = 0;
		VS = GameObject.Find("VS");
	}

	public void Invoke ()
	{
		timeLeft -= Time.deltaTime;

		// The banner only appears if the stage starts with at least 3 seconds left; with
		// lengthInSeconds of 2.5 it is skipped and the first sprite appears in the [2, 3) window.
		if (!SurviveDisplayed && timeLeft >= 3f)
		{
			var survive = Instantiate(Resources.Load("RombieSurvive")) as GameObject;
			survive.transform.position = new Vector3 (0f, 0f, 0f);
			SurviveDisplayed = true;
		}

		// Each intro sprite is shown once, on the first frame of its second.
		else if (timeLeft < 3f && timeLeft >= 2f && IntroSpritesDisplayed < 1)
		{
			IntroSpritesDisplayed = 1;
			var rombieIntro = Instantiate(Resources.Load("RombieIntro")) as GameObject;
			rombieIntro.transform.position = new Vector3 (-1.4f, 4.1f, 0f);
			rombieIntro.GetComponent<RombieIntroScript>().SetSprite(0);
		}

		else if (timeLeft < 2f && timeLeft >= 1f && IntroSpritesDisplayed < 2)
		{
			IntroSpritesDisplayed = 2;
			var rombieIntro = Instantiate(Resources.Load("RombieIntro")) as GameObject;
			rombieIntro.transform.position = new Vector3 (0.3f, 4.1f, 0f);
			rombieIntro.GetComponent<RombieIntroScript>().SetSprite(1);
		}

		else if (timeLeft < 1f && IntroSpritesDisplayed < 3)
		{
			IntroSpritesDisplayed = 3;
			var rombieIntro = Instantiate(Resources.Load("RombieIntro")) as GameObject;
			rombieIntro.transform.position = new Vector3 (1.7f, 4.1f, 0f);
			rombieIntro.GetComponent<RombieIntroScript>().SetSprite(2);
		}

	}

	public void Reset ()
	{}



}
