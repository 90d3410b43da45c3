/*
 * Menu button for the current character. While a touch is held, Update adds up time and calls
 * OnHold once secondsForHold is reached. OnHold either starts the game or, if the character is
 * locked and 100 coins are held, spends them and unlocks it. Starting the game tears down menu
 * objects, enables the player and score, and additively loads "MainScene". The component's own
 * enabled flag doubles as HoldActive, so the timer only runs while a finger is down.
 */
using UnityEngine;
using SELDANOR.Graphics.Sprite;

public class LockedOrPlayScript : MonoBehaviour {

	private Animator _animatorInstance;

	public float fps;
	public float secondsForHold;
	private float timeHeld;

	public Sprite[] lockedAnimation;
	public Sprite[] unlockAnimation;
	
	public Sprite[] holdToPlayAnimation;

	private SpriteRenderer sr;

	bool loading;
	
	CoinCountScript coinCount;

	private HoldToPlaySparklesScript _mrSparkles;
	private ZzzScript _mrSleepy;

	/// <summary>
	/// Found by object name on first use; the same lazy lookup is used for MrSleepy.
	/// </summary>
	private HoldToPlaySparklesScript MrSparkles{
		get{
			if (_mrSparkles == null){
				MrSparkles = GameObject.Find("MrSparkles").GetComponent<HoldToPlaySparklesScript>();
			}
			
			return _mrSparkles;
		}
		
		set{
			_mrSparkles = value;
		}
	}
		
	private ZzzScript MrSleepy{
		get{
			if (_mrSleepy == null){
				MrSleepy = GameObject.Find("MrSleepy").GetComponent<ZzzScript>();
			}
			
			return _mrSleepy;
		}
		
		set{
			_mrSleepy = value;
		}
	}
	
	private Animator AnimatorInstance{
		get{
			if (_animatorInstance == null){
				AnimatorInstance = GetComponent<Animator>();
			}
			return _animatorInstance;
		}
		
		set{
			_animatorInstance = value;
		}
	}
	
	private SpriteRenderer _spriteRenderer;
	
	private SpriteRenderer SpriteRenderer{
		get{
			if (_spriteRenderer == null)
			{
				SpriteRenderer = GetComponent<SpriteRenderer>();
			}
			return _spriteRenderer ;
		}
		
		set{
			_spriteRenderer = value;
		}
	}
	
	/// <summary>
	/// HoldActive is just the component's enabled flag, so clearing it stops Update and the hold
	/// timer.
	/// </summary>
	private bool HoldActive{
		get{
			return enabled;
		}
		set{
			enabled = value;
		}
	}
	
	bool _locked;
	
	public bool Locked{
		get{
			return _locked;
		}

		set{
			// Chooses the animation when Locked is set. A locked character shows the locked loop
			// below 100 coins and the unlock animation otherwise; unlocked shows hold-to-play.
			// Later coin changes take effect only when Locked is assigned again.
			if (value){
				if (CoinCountScript.Coins < 100){
					AnimatorInstance.Sprites = lockedAnimation;
				}
				else
				{
					AnimatorInstance.Sprites = unlockAnimation;
				}
			}
			else{
				AnimatorInstance.Sprites = holdToPlayAnimation;
			}
			
			_locked = value;
		}
	}
	
	public void OnTouchUp()
	{
		timeHeld = 0;
		HoldActive = false;

		// Nothing loads once the finger is up, so the loading display goes again.
		if (sr != null) {
			sr.enabled = false;
		}
	}
	
	public void OnTouchDown()
	{
		timeHeld = 0;
		HoldActive = true;

		// The "LevelLoading" renderer is kept in sr so OnTouchUp can hide it. If the object is
		// missing, sr keeps its earlier value.
		var loader = GameObject.Find("LevelLoading");
		if (loader != null) {
			sr = loader.GetComponent<SpriteRenderer>();
			sr.enabled = true;
		}
	}
	
	private void Loader(string levelName){
		LevelLoader.Load(levelName);
	}
	
	public void OnHold()
	{
		// Play game
		if (!Locked && !loading){
			// loading, together with disabling the component, stops the start path from running
			// twice.
			loading = true;

			this.enabled = false;

			Destroy(MrSparkles.gameObject);
			Destroy(MrSleepy.gameObject);
			Destroy(GameObject.Find("AvailableCharactersController"));
			// Removing the selection and tap scripts leaves CurrentCharacter acting as the player
			// once its collider is resized and PlayerScript enabled.
			Destroy(GameObject.Find("CurrentCharacter").GetComponent<CharacterSelectionScript>());
			Destroy(GameObject.Find("CurrentCharacter").GetComponent<TappableCollider2DScript>());

			GameObject.Find("CurrentCharacter").GetComponent<BoxCollider2D>().size = new Vector2(0.85f, 0.9f);
			GameObject.Find("CurrentCharacter").GetComponent<BoxCollider2D>().center = new Vector2(0f, 0.05f);
			GameObject.Find("CurrentCharacter").GetComponent<PlayerScript>().enabled = true;
			GameObject.Find("ScoreController").GetComponent<ScoreControllerScript>().enabled = true;

			Destroy(GameObject.Find("Main_Menu_Logo"));
			GameObject.Find("CurrentCharacter").audio.mute = true;

			// The load is additive, so CurrentCharacter and ScoreController from the menu carry
			// into MainScene.
			Application.LoadLevelAdditive("MainScene");


			enabled = false;

			Destroy(gameObject);
		}
		// Unlock character
		else if (Locked && !loading && CoinCountScript.Coins >= 100)
		{
			// The check reads CoinCountScript.Coins while the spend goes through the "coins" pref;
			// for example 130 becomes 30. ForceUpdate then refreshes the counter.
			PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 100);
			coinCount.ForceUpdate();

			GameObject.Find("AvailableCharactersController").GetComponent<AvailableCharactersControllerScript>().UnlockCharacter();
			
			// The selectable characters are replaced by exactly two sprites, Inkjet's and
			// Scarlett's.
			GameObject.Find("AvailableCharactersController").GetComponent<AvailableCharactersControllerScript>().characters = new Sprite[] {
                    GameObject.Find("AvailableCharactersController").GetComponent<InkjetCharacterScript>().sprite,
                    GameObject.Find("AvailableCharactersController").GetComponent<ScarlettCharacter>().sprite};

			Locked = false;
			// The hold that unlocked does not go on to start the game.
			HoldActive = false;
		}
	}
	
	public void Show(){
		// Sparkles and sleep only appear for an unlocked character, but Hide hides both in every
		// case.
		if (!Locked){
			MrSparkles.Show();
			MrSleepy.Show();
		}

		AnimatorInstance.SpriteRenderer = SpriteRenderer;

		SpriteRenderer.enabled = true;
		AnimatorInstance.Animate(fps, true, 0, 0);
	}
	public void Hide(){
		
		MrSparkles.Hide();
		MrSleepy.Hide();

		SpriteRenderer.enabled = false;
		AnimatorInstance.Stop();
	}

	
	void Awake () {
		AnimatorInstance = GetComponent<Animator>();
		coinCount = GameObject.Find("CoinCount").GetComponent<CoinCountScript>();
		
		TappableCollider2DScript collider = GetComponent<TappableCollider2DScript>();
		collider.OnTouchUpCallback = OnTouchUp;
		collider.OnTouchDownCallback = OnTouchDown;
		
		// Setting Locked here also sets the hold-to-play frames. Clearing HoldActive keeps Update
		// idle until the first touch.
		Locked = false;
		HoldActive = false;

		AnimatorInstance.AllowNegativeFps = true;
	}

	void Update () {
		// Once past the threshold, OnHold is called every frame until the touch ends or OnHold
		// disables the component. For a locked character without coins it does nothing each time.
		timeHeld += Time.deltaTime;

		if (timeHeld >= secondsForHold)
			OnHold();
	}
}
