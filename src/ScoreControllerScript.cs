using UnityEngine;

public class ScoreControllerScript : MonoBehaviour {

	public Vector2 ratio = Vector2.zero;
	public Vector2 targetOffset = Vector2.zero;

	// Amount to increment the score by per the defined interval
	private float pointsPerInterval = .01f;            


	// The rate of increase based on the current speed multiplier
	public float rateOfIncrease;                     
	public float startingOffset;                      

	public static int score;
	private float leftoverPoints;
	private float timeAccumulated;

	// Use this for initialization
	void Awake () {
		// Font and offset scale with screen height against a 1080 pixel reference, e.g. 720 high
		// gives 42 * 0.667 = 28.
		guiText.fontSize = Mathf.FloorToInt((Screen.height / 1080f) * 42);

		score = 0;
		targetOffset.x = -150f;
		targetOffset.y = -35f;
		ratio.x = (Screen.height / 1080f);
		ratio.y = (Screen.height / 1080f);

		guiText.pixelOffset = new Vector2(ratio.x * targetOffset.x, ratio.y * targetOffset.y);
	}
	
	// Update is called once per frame
	void Update () {

		timeAccumulated += Time.deltaTime;

		// Score ticks at most once per 0.025 s; the accumulator is zeroed rather than reduced, so
		// leftover time is dropped and a slow frame yields a single tick.
		if (timeAccumulated >= .025f)
		{
			timeAccumulated = 0f;


			// Number of points to add right now, based on the rate of change and leftover points from last frame
			var backgroundSpeed = BackgroundControllerScript.CurrentSpeedIndex * BackgroundControllerScript.speedMultiplier;
			// Example: speed 2, rateOfIncrease 0.5, startingOffset 0.1 gives 1.1 points per tick.
			var addThisUpdate = (backgroundSpeed * rateOfIncrease) + startingOffset;

			// Accounting for frame-rate inegrity
			var newPoints = leftoverPoints + addThisUpdate;

			// Convert to whole number
			var toAdd = Mathf.FloorToInt(newPoints);

			ChangeScore(toAdd);

			// The fractional part carries over so small per-tick amounts still add up, e.g. 0.4
			// per tick adds a point every few ticks.
			leftoverPoints = newPoints - toAdd;
		}
	}

	/// <summary>
	/// Also used for bonus points from other states; the score is static and shared by all
	/// instances.
	/// </summary>
	public void ChangeScore(int amount)
	{
		score += amount;
		guiText.text = "SCORE: " + score;
	}
}
