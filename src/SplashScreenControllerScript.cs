/*
 * Shows a splash sprite and, after splashScreenStart seconds, moves "SplashDisplayController" up
 * by splashScreenSpeed each frame. Once this renderer's centre reaches y 12, it loads "MainMenu"
 * once. A nonzero "unlockedCharacterSplash" pref instead shows that character's sprite, raised and
 * moving at 50 per frame, and clears the pref so this happens only once.
 */
using UnityEngine;

public class SplashScreenControllerScript : MonoBehaviour {

	public Sprite SplashScreenSprite;
	public float splashScreenStart;
	public float splashScreenSpeed;

	private bool IsLoading;

	public Sprite[] unlockedCharacters;
	private const string levelName = "MainMenu";
	private float TimeSinceStart;
	private SpriteRenderer sr;

	// Use this for initialization
	void Start () {
	
	}

	void Awake(){
		sr = GetComponent<SpriteRenderer>();
		if (PlayerPrefs.GetInt("unlockedCharacterSplash") > 0) {
			// The pref is 1-based: a value of 1 shows unlockedCharacters[0].
			sr.sprite = unlockedCharacters[PlayerPrefs.GetInt("unlockedCharacterSplash")-1];
			transform.Translate(0, 1.87f, 0);
			// Both branches overwrite the inspector speed. It is applied per frame, not scaled by
			// deltaTime.
			splashScreenSpeed = 50;
			PlayerPrefs.SetInt("unlockedCharacterSplash", 0);	
		} else {
			sr.sprite = SplashScreenSprite;
			splashScreenSpeed = 0.2f;
		}
	}

	// Update is called once per frame
	void Update () {
		TimeSinceStart += Time.deltaTime;

		if (TimeSinceStart >= splashScreenStart && GetComponent<SpriteRenderer>().bounds.center.y < 12f) {
			GameObject.Find("SplashDisplayController").GetComponent<SpriteRenderer>().transform.Translate(0, splashScreenSpeed, 0);
		}
		else if (GetComponent<SpriteRenderer>().bounds.center.y >= 12f && !IsLoading) {
			Application.LoadLevel(levelName);
			// IsLoading stops LoadLevel from being called again in the frames before the scene
			// changes.
			IsLoading = true;
		}

	}
}
