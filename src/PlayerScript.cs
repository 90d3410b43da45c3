/*
 * Drives the player character. Touch input moves it sideways within the play area, and releasing a
 * touch fires one of four inks. Trigger contacts collect pickups that start boost, unlimited ammo
 * or armour. InkAvailable (0 to 4) is the shared state: it picks the bullet pool, the enabled
 * trails and the sprite set. SetCurrentSprite resolves the visual state by priority: dying, then
 * boost, then unlimited ammo, then armour, then normal. Awake must run before Start, because Start
 * enables the trails that Awake finds. After death, Update waits for the animation and sound to
 * finish, then saves the high score and loads the end menu.
 */
using UnityEngine;
using System;
using System.Collections;
using SELDANOR.Graphics.Sprite;

public class PlayerScript : MonoBehaviour
{
	public float fps;
	public float outOfAmmoFps;
	public float deathAnimationFps;
	public float blinkFps;
	public float blinkDelayer; //upper bound blink timer, the animator will only use the value to assign a random subset
	/// <summary>
	/// NaN means a new random threshold is rolled on the next blink check. It starts at 0 instead,
	/// so the first frame with ink blinks at once.
	/// </summary>
	private float blinkThreshold;
	private float blinkAccumulator;
	private bool dying = false;
	private Touch touchInput;
	private CoinCountScript coinCount;
	public bool unlimitedAmmoActive = false;
	/// <summary>
	/// Seconds of unlimited ammo per pickup. Each pickup restarts the timer at this value rather
	/// than adding to it.
	/// </summary>
	private readonly float unlimitedAmmoDuration = 10.0f;
	private float unlimitedAmmoRemaining = 0.0f;
	private float timeSincePointsAwarded;
	public float playerXMoveSpeed;
	private bool skipCurrentTap = false;
	private Pool keyBullets;
	private Pool cyanBullets;
	private Pool yellowBullets;
	private Pool magentaBullets;
	public bool armorActive = false;
	public bool armorHit = false;
	private Pool armourDeathAnimation;
	public bool boostActive = false;
	public float boostEndTime;
	/// <summary>
	/// Elapsed boost seconds, compared against boostEndTime in Update and zeroed by StopBoost.
	/// </summary>
	private float boostDuration = 0.0f;
	public float boostMultiplier;
	private ParticleSystem cyanPS;
	private ParticleSystem magentaPS;
	private ParticleSystem yellowPS;
	private ParticleSystem keyPS;
	public AudioClip firingEmptyAudioClip;
	public AudioClip firingNormalAudioClip;
	public AudioClip outOfAmmoAudioClip;
	public AudioClip reloadAudioClip;
	public AudioClip deathAudioClip;
	public AudioClip unlimitedAmmoAudioClip;
	public AudioClip armourActiveAudioClip;
	private AudioSource firingEmptyAudioSource;
	private AudioSource firingNormalAudioSource;
	private AudioSource outOfAmmoAudioSource;
	private AudioSource reloadAudioSource;
	private AudioSource deathAudioSource;
	private AudioSource unlimitedAmmoSource;
	private AudioSource armourActiveAudioSource;
	/// <summary>
	/// When true, Update does not count unlimited ammo down, so only StopUnlimitedAmmo ends it.
	/// </summary>
	private bool stickyUnlimitedAmmo = false;
	public Sprite[] FullInk;
	public Sprite[] ThreeInk;
	public Sprite[] TwoInk;
	public Sprite[] OneInk;
	public Sprite[] ZeroInk;
	public Sprite[] UnlimitedAmmo;
	public Sprite[] Armor;
	public Sprite[] BoostFullInk;
	public Sprite[] BoostThreeInk;
	public Sprite[] BoostTwoInk;
	public Sprite[] BoostOneInk;
	public Sprite[] BoostZeroInk;
	public Sprite[] ArmorNoInk;
	public Sprite[] ArmorUnlimitedAmmo;
	public Sprite[] PlayerDeathSprites;
	public Sprite[] ArmourDeathSprites;

	/*
	 * Will be set by Platform code
	 */
	public bool IsContinueDisplayed {get; set;}
	public GameObject MusicController {get; set;}
	public int Revive {get; set;}

	private SELDANOR.Graphics.Sprite.Animator animator;

	/// <summary>
	/// Drives unlimited-ammo auto-fire, which shoots every 0.25 seconds.
	/// </summary>
	private float timeSinceLastShot;

	public Action<GameObject> OnMove, OnShoot;

	/// <summary>
	/// 4 means full. Each shot lowers it by one, and 0 means empty.
	/// </summary>
	public int InkAvailable { get; set; }

	public void SetCharacterSprites (Sprite[] sFullInk, Sprite[] sThreeInk, Sprite[] sTwoInk, Sprite[] sOneInk, Sprite[] sZeroInk)
	{
		FullInk = sFullInk;
		ThreeInk = sThreeInk;
		TwoInk = sTwoInk;
		OneInk = sOneInk;
		ZeroInk = sZeroInk;
	}

	/// <summary>
	/// Resets the animator flags on every call, so each branch starts from non-looping, non-hiding
	/// playback. Only the dying, boost and out-of-ink paths call Animate; the other branches just
	/// swap the sprite array.
	/// </summary>
	private void SetCurrentSprite()
	{
		animator.HideOnFinish = false;
		animator.Loop = false;
		animator.LoopbackOnFinish = true;

		if (dying)
		{
			animator.Sprites = PlayerDeathSprites;
			animator.HideOnFinish = true;
			animator.Animate(deathAnimationFps, false);
		}
		else if (boostActive)
		{
			animator.Loop = true;
			// These are reference comparisons. The boost sprite set is chosen once when boost
			// starts, and ink changes during boost keep it.
			if (animator.Sprites != BoostFullInk && 
				animator.Sprites != BoostThreeInk && 
				animator.Sprites != BoostTwoInk && 
				animator.Sprites != BoostOneInk && 
				animator.Sprites != BoostZeroInk)
			{
				switch (InkAvailable)
				{
				case (4):
					{
						animator.Sprites = BoostFullInk;
						break;
					}
				case (3):
					{
						animator.Sprites = BoostThreeInk;
						break;
					}
				case (2):
					{
						animator.Sprites = BoostTwoInk;
						break;
					}
				case (1):
					{
						animator.Sprites = BoostOneInk;
						break;
					}
				case (0):
					{
						animator.Sprites = BoostZeroInk;
						break;
					}
				}
				animator.Animate(fps, true);
			}
		}
		else if (unlimitedAmmoActive)
		{
			if (armorActive)
			{
				animator.Sprites = ArmorUnlimitedAmmo;
			}
			else
			{
				animator.Sprites = UnlimitedAmmo;
			}
			if (MusicController != null)
			{
				MusicController.GetComponent<AudioSource>().mute = true;
			}
		}
		else if (armorActive)
		{
			armourActiveAudioSource.pitch = 1.3f;
			if (!armourActiveAudioSource.isPlaying)
			{
				armourActiveAudioSource.Play();
			}
			if (InkAvailable == 0)
			{
				animator.Loop = true;
				// The out-of-ink loop restarts only when switching to it, so repeated calls do not
				// reset the loop.
				if (animator.Sprites != ArmorNoInk)
				{
					animator.Sprites = ArmorNoInk;
					animator.Animate(outOfAmmoFps, true);
				}
			}
			else
			{
				animator.Sprites = Armor;
			}
			if (MusicController != null)
			{
				MusicController.GetComponent<AudioSource>().mute = true;
			}
		}
		else
		{
			// Leaving armour silences its looping sound here. Kill also stops it on the armour
			// hit.
			armourActiveAudioSource.Stop();

			switch (InkAvailable)
			{
			case(4):
			{
				animator.Sprites = FullInk;
				break;
			}
			case(3):
			{
				animator.Sprites = ThreeInk;
				break;
			}
			case(2):
			{
				animator.Sprites = TwoInk;
				break;
			}
			case(1):
			{
				animator.Sprites = OneInk;
				break;
			}
			// Covers 0 and any value outside 1 to 4.
			default:
			{
				animator.Loop = true;
				if (animator.Sprites != ZeroInk)
				{
					animator.Sprites = ZeroInk;
					animator.Animate(outOfAmmoFps, true);
				}
				break;
			}
			}
			if (MusicController != null)
			{
				MusicController.GetComponent<AudioSource>().mute = false;
			}
		}
	}
	/// <summary>
	/// Adds a new AudioSource component per call, so SetupAudio is meant to run once, from Awake.
	/// </summary>
	private void CreateAudioSource(out AudioSource target, AudioClip clip, bool loop)
	{
		target = this.gameObject.AddComponent<AudioSource>();
		target.clip = clip;
		target.loop = loop;
		target.playOnAwake = false;
		target.bypassEffects = true;
		target.bypassListenerEffects = true;
		target.bypassReverbZones = true;
	}
	private void SetupAudio()
	{
		CreateAudioSource(out firingEmptyAudioSource, firingEmptyAudioClip, false);
		CreateAudioSource(out firingNormalAudioSource, firingNormalAudioClip, false);
		// Loops until FillAllInk stops it.
		CreateAudioSource(out outOfAmmoAudioSource, outOfAmmoAudioClip, true);
		CreateAudioSource(out reloadAudioSource, reloadAudioClip, false);
		CreateAudioSource(out deathAudioSource, deathAudioClip, false);
		CreateAudioSource(out unlimitedAmmoSource, unlimitedAmmoAudioClip, false);
		CreateAudioSource(out armourActiveAudioSource, armourActiveAudioClip, true);
	}
	/// <summary>
	/// StartCoroutine runs this synchronously up to the yield, so all four pools exist once the
	/// call in Awake returns. Each pool starts with four instances of its prefab from Resources.
	/// </summary>
	private IEnumerator CreateBullets()
	{
		Func<string, Pool.Poolable> bulletCreator = (x) => Instantiate(Resources.Load<Pool.Poolable>(x)) as Pool.Poolable;
		keyBullets = new Pool(4, () => bulletCreator("KeyInkBullet"));
		yellowBullets = new Pool(4, () => bulletCreator("YellowInkBullet"));
		cyanBullets = new Pool(4, () => bulletCreator("CyanInkBullet"));
		magentaBullets = new Pool(4, () => bulletCreator("MagentaInkBullet"));
		yield return null;
	}

	void Awake()
	{
		this.animator = GetComponent<SELDANOR.Graphics.Sprite.Animator>();
		
		// Requires a scene object named CoinCount with a CoinCountScript.
		this.coinCount = GameObject.Find ("CoinCount").GetComponent<CoinCountScript>();
		
		SetupAudio();

		this.animator.SpriteRenderer = GetComponent<SpriteRenderer>();
		this.animator.LoopbackOnFinish = true;

		this.StartCoroutine(CreateBullets());
		Func<string, Pool.Poolable> armourDeath = (x) => Instantiate(Resources.Load<Pool.Poolable>(x)) as Pool.Poolable;
		// A single pooled explosion. Pool.GetItem adds another if it is still in use.
		this.armourDeathAnimation = new Pool(1, () => armourDeath("ArmourDeathAnimation"));

		// Trails are matched by child name. Every trail starts with emission off until Start calls
		// SetCurrentTrails.
		ParticleSystem[] trails = this.gameObject.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < trails.Length; i++)
		{
			if (trails[i].name == "Key Trail")
			{
				keyPS = trails[i];
			}
			else if (trails[i].name == "Yellow Trail")
			{
				yellowPS = trails[i];
			}
			else if (trails[i].name == "Magenta Trail")
			{
				magentaPS = trails[i];
			}
			else if (trails[i].name == "Cyan Trail")
			{
				cyanPS = trails[i];
			}
			trails[i].enableEmission = false;
		}
	}

	void Start()
	{
		// A new run starts with full ink, no revive, and the Revived preference cleared.
		this.InkAvailable = 4;
		this.Revive = 0;
		this.IsContinueDisplayed = false;
		PlayerPrefs.SetInt("Revived", 0);
		SetCurrentTrails();
		SetCurrentSprite();
	}

	/// <summary>
	/// Moves toward the touch only along x. Lerp covers playerXMoveSpeed times deltaTime of the gap
	/// per frame: with a speed of 10 at 0.016 seconds, that is 16% of the gap. The move is then
	/// clamped so the sprite's bounds stay within plus or minus PlayAreaXExtents. OnMove must be
	/// assigned, because it is invoked on every move.
	/// </summary>
	private void FollowTouch()
	{
		if (IsContinueDisplayed == false)
		{
			Vector3 touchPos = Camera.main.ScreenToWorldPoint(touchInput.position);
			touchPos.y = this.transform.position.y;
			touchPos.z = 0.0f;
			float play_min_x = - BackgroundControllerScript.PlayAreaXExtents;
			float play_max_x = BackgroundControllerScript.PlayAreaXExtents;
			this.transform.position = Vector3.Lerp(this.transform.position, touchPos, this.playerXMoveSpeed * Time.deltaTime);
			Vector3 extents = this.animator.SpriteRenderer.bounds.extents;
			if (this.transform.position.x - extents.x < play_min_x)
			{
				Vector3 pos = this.transform.position;
				pos.x = play_min_x + extents.x;
				this.transform.position = pos;
			}
			else if (this.transform.position.x + extents.x > play_max_x)
			{
				Vector3 pos = this.transform.position;
				pos.x = play_max_x - extents.x;
				this.transform.position = pos;
			}
			OnMove(this.gameObject);
		}
	}
	
	public void StartArmor()
	{
		this.armorActive = true;
		this.SetCurrentSprite();
	}
	
	/// <summary>
	/// Boost raises the background speed, disables the collider so nothing hits or is collected,
	/// disables the game state controller, and destroys the pickup.
	/// </summary>
	public void StartBoost(Transform boost)
	{
		this.boostActive = true;
		BackgroundControllerScript.speedMultiplier = boostMultiplier;
		this.SetCurrentSprite();
		this.collider2D.enabled = false;
		GameObject.Find("GameStateController").GetComponent <GameStateControllerScript> ().enabled = false;
		
		if(boost != null)
		{
			Destroy(boost.gameObject);
		}
	}
	
	/// <summary>
	/// Reverses every effect of StartBoost and clears the elapsed time for the next boost.
	/// </summary>
	public void StopBoost()
	{
		this.boostActive = false;
		BackgroundControllerScript.speedMultiplier = 1.0f;
		this.boostDuration = 0.0f;
		this.SetCurrentSprite();
		this.collider2D.enabled = true;
		GameObject.Find("GameStateController").GetComponent <GameStateControllerScript> ().enabled =true;
	}
	
	/// <summary>
	/// While dying, only the timer and sound change. Otherwise the ink refills at once.
	/// </summary>
	public void StartUnlimitedAmmo(bool sticky = false)
	{
		this.stickyUnlimitedAmmo = sticky;
		this.unlimitedAmmoActive = true;
		this.unlimitedAmmoRemaining = this.unlimitedAmmoDuration;
		if (!this.dying)
		{
			this.SetCurrentSprite();
			this.FillAllInk();
		}
		this.unlimitedAmmoSource.Play();
	}
	/// <summary>
	/// Because unlimitedAmmoActive is already false, FillAllInk plays the reload sound here.
	/// </summary>
	public void StopUnlimitedAmmo()
	{
		this.stickyUnlimitedAmmo = false;
		this.unlimitedAmmoActive = false;
		this.unlimitedAmmoRemaining = 0.0f;
		if (!this.dying)
		{
			this.FillAllInk();
			this.SetCurrentSprite();
		}
	}

	/// <summary>
	/// Each shot switches off one trail in firing order: key, yellow, magenta, then cyan. This
	/// matches the bullet colour that TryFireInk picks for each ink level.
	/// </summary>
	private void SetCurrentTrails()
	{
		switch(this.InkAvailable)
		{
		case (4):
		{
			keyPS.enableEmission = true;
			yellowPS.enableEmission = true;
			magentaPS.enableEmission = true;
			cyanPS.enableEmission = true;
			break;
		}
		case (3):
		{
			keyPS.enableEmission = false;
			yellowPS.enableEmission = true;
			magentaPS.enableEmission = true;
			cyanPS.enableEmission = true;
			break;
		}
		case (2):
		{
			keyPS.enableEmission = false;
			yellowPS.enableEmission = false;
			magentaPS.enableEmission = true;
			cyanPS.enableEmission = true;
			break;
		}
		case (1):
		{
			keyPS.enableEmission = false;
			yellowPS.enableEmission = false;
			magentaPS.enableEmission = false;
			cyanPS.enableEmission = true;
			break;
		}
		default:
		{
			keyPS.enableEmission = false;
			yellowPS.enableEmission = false;
			magentaPS.enableEmission = false;
			cyanPS.enableEmission = false;
			break;
		}
		}
	}

	/// <summary>
	/// The ink level picks the bullet pool: 4 uses key, 3 yellow, 2 magenta, 1 cyan. At 0 it only
	/// plays the empty click. Pool.GetItem grows its pool instead of returning null, so any level
	/// from 1 to 4 yields a bullet.
	/// </summary>
	private void TryFireInk()
	{
		Pool.Poolable bullet = null;
		switch(InkAvailable)
		{
		case (4):
		{
			bullet = this.keyBullets.GetItem();
			break;
		}
		case (3):
		{
			bullet = this.yellowBullets.GetItem();
			break;
		}
		case (2):
		{
			bullet = this.magentaBullets.GetItem();
			break;
		}
		case (1):
		{
			bullet = this.cyanBullets.GetItem();
			break;
		}
		default:
		{
			this.firingEmptyAudioSource.Play();
			break;
		}
		}
		if (bullet != null)
		{
			// With 1 ink, a cyan bullet fires and ink drops to 0. Unlimited ammo then refills to 4
			// at once, so auto-fire cycles through all four colours. Otherwise the looping
			// out-of-ammo sound starts.
			if (--this.InkAvailable == 0)
			{
				if (this.unlimitedAmmoActive)
				{
					this.FillAllInk();
				}
				else
				{
					this.outOfAmmoAudioSource.Play();
				}
			}
			// Shots fired during unlimited ammo are not reported to OnShoot.
			if (!this.unlimitedAmmoActive)
			{
				this.OnShoot(this.gameObject);
			}
			if (bullet != null)
			{
				bullet.transform.position = this.transform.position;
				firingNormalAudioSource.Play();
			}
			this.SetCurrentTrails();
			this.SetCurrentSprite();
		}
	}

	public void FillAllInk()
	{
		if (this.outOfAmmoAudioSource.isPlaying)
		{
			this.outOfAmmoAudioSource.Stop();
		}
		if (!this.unlimitedAmmoActive)
		{
			this.reloadAudioSource.Play();
		}
		this.InkAvailable = 4;
		this.SetCurrentTrails();
		this.SetCurrentSprite();
	}

	/// <summary>
	/// Pickups are ignored while dying or boosting.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (!this.dying && !this.boostActive)
		{
			if (collider.gameObject.CompareTag("Coin"))
			{
				// The coin count is refreshed even when adding the coin fails.
				SELDANOR.Compatibility.Platform.IAP.Result result = SELDANOR.Compatibility.Platform.IAP.AddItem("coins", 1);
				if(result != SELDANOR.Compatibility.Platform.IAP.Result.SUCCESS)
				{
					Debug.LogError("Could not add coin, error -> "+result.ToString());
				}
				coinCount.ForceUpdate();
			}
			else if (collider.gameObject.CompareTag("Ammo"))
			{
				this.FillAllInk();
			}
			else if (collider.gameObject.CompareTag("UnlimitedAmmo"))
			{
				this.StartUnlimitedAmmo();
			}
			else if (collider.gameObject.CompareTag("Armor"))
			{
				// A second armour pickup while armoured has no effect.
				if (!this.armorActive)
				{
					this.StartArmor();
				}
			}
			else if (collider.gameObject.CompareTag("Boost"))
			{
				this.StartBoost(collider.gameObject.transform);
			}
		}
	}

	/// <summary>
	/// Priority is boost immunity, then armour absorbing the hit, then death or revive. With Revive
	/// at 0, or while dying, a hit does nothing here.
	/// </summary>
	public void Kill()
	{
		if (this.boostActive)
		{
			return;
		}
		else if (this.armorActive)
		{
			Pool.Poolable explosion = this.armourDeathAnimation.GetItem();
			explosion.transform.position = this.transform.position;
			this.armorActive = false;
			this.armorHit = true;
			// The armour loop ends with the armour, whichever sprite state follows.
			this.armourActiveAudioSource.Stop();
			this.SetCurrentSprite();
			explosion.IsFree = false;
			return ;
		}
		else if (this.Revive == 2 && !this.dying)
		{
			this.dying = true;
			this.SetCurrentSprite();
			this.deathAudioSource.Play();
			GameObject.Find("MusicController").GetComponent <AudioSource>().Stop();
		}
		else if (this.Revive == 1)
		{
			GameObject.Find("BackgroundController").GetComponent<BackgroundControllerScript>().enabled = true;
			GameObject.Find("ScoreController").GetComponent<ScoreControllerScript>().enabled = true;
			GameObject.Find("GameStateController").GetComponent<GameStateControllerScript>().enabled = true;
			this.Revive = 0;
		}
	}

	/// <summary>
	/// Clearing the accumulator and the threshold makes Update roll a new random delay for the next
	/// blink.
	/// </summary>
	private void Blink()
	{
		this.animator.Animate(blinkFps, false, 0, 0);
		this.blinkAccumulator = 0;
		this.blinkThreshold = float.NaN;
	}

	/// <summary>
	/// While alive, each frame runs in this order: auto-fire, touch input, the unlimited-ammo
	/// countdown, then the boost countdown or blinking.
	/// </summary>
	void Update()
	{
		if (!this.dying)
		{
			if (this.unlimitedAmmoActive && !this.boostActive)
			{
				try{
					this.timeSinceLastShot += Time.deltaTime;
					if (this.timeSinceLastShot >= .25f)
					{
						this.TryFireInk();
						timeSinceLastShot = 0.0f;
					}
				}
				catch (Exception ex){
					Debug.Log(ex.Message);
				}
			}

			if (Input.touchCount > 0 && IsContinueDisplayed == false)
			{
				this.touchInput = Input.GetTouch(0);
				// Manual fire triggers on touch release and is blocked during boost and unlimited
				// ammo, when auto-fire is used instead.
				if (this.touchInput.phase == TouchPhase.Ended && !this.boostActive && !this.unlimitedAmmoActive)
				{
					this.TryFireInk();
				}

				this.FollowTouch();

			}

			if (this.unlimitedAmmoActive && !this.stickyUnlimitedAmmo)
			{
				// The countdown stops only on the first frame after the time goes below 0, so the
				// effect lasts slightly longer than 10 seconds.
				if (this.unlimitedAmmoRemaining >= 0)
				{
					this.unlimitedAmmoRemaining -= Time.deltaTime;
				}
				else
				{
					this.StopUnlimitedAmmo();
				}
			}

			if (this.boostActive)
			{
				this.boostDuration += Time.deltaTime;
				if (this.boostDuration >= this.boostEndTime)
				{
					this.StopBoost();
				}
			}
			else
			{
				// Blinking is skipped at 0 ink, where the out-of-ink loop plays instead.
				if (this.InkAvailable > 0)
				{
					if (float.IsNaN(blinkThreshold))
					{
						this.blinkThreshold = UnityEngine.Random.Range(0, this.blinkDelayer);
					}
					this.blinkAccumulator += Time.deltaTime;
					if (this.blinkAccumulator > this.blinkThreshold)
					{
						this.Blink();
					}
				}
			}
		}
		else
		{
			// Waits for at least one full run of the death animation and for the death sound to
			// end.
			if (this.animator.Iterations >= 1 && !this.deathAudioSource.isPlaying)
			{
				if (PlayerPrefs.GetInt("highScore") < ScoreControllerScript.score)
				{
					PlayerPrefs.SetInt("highScore", ScoreControllerScript.score);
				}
				Application.LoadLevel("EndOfGameMenu");
			}
		}
	}
}
