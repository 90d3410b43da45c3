/*
 * Shared behaviour for falling enemies. Each frame it moves the enemy with the background speed,
 * detects the play-area side edges to trigger a subclass Bounce, and steps sprite animations
 * through the Normal, Idle and Firing states. Subclasses plug in through Init, EnemyUpdate and
 * Bounce; Init is called during Awake, before the idle sheet is installed. Ink bullet hits lower
 * health until KillAndAwardPoints hides the enemy and floats a score label. After that, Update
 * only runs ContinueDying until DestroySelf adds the points to the score controller held in a
 * static field. Player contact either kills the player or pauses the game behind a continue
 * prompt.
 */
using UnityEngine;

public class BaseEnemyScript : AutoDestroyOffScreenScript {
	/// <summary>
	/// Seconds each frame stays on screen before processFrame advances; 0.05 gives 20 frames per
	/// second.
	/// </summary>
	private static readonly float animationRate = 0.05f;
	/// <summary>
	/// Seconds an enemy must stay in Normal before Animate may randomly start an idle cycle.
	/// </summary>
	private readonly float minimumIdleAnimationWait = 1.0f;
	
	/// <summary>
	/// Stays true unless KillAndAwardPoints runs, so the death clip in Update plays only for
	/// enemies killed in play.
	/// </summary>
	private bool diedOffScreen = true;
	
	public AudioClip EnemyDeathAudioClip;
	private AudioSource EnemyDeathAudioSource;
	
	public bool startIdleAnimationOnCreation;
	public bool loopIdleAnimation;
	public int health;
	protected Sprite[] currentAnimation;
	/// <summary>
	/// defaultSpriteIndex is never reassigned here, so every sheet restarts at frame 0.
	/// </summary>
	private uint currentSpriteIndex = 0, defaultSpriteIndex = 0;
	private Sprite[] idleAnimation, fireAnimation;
	public float ySpeedMultiplier, xSpeedMultiplier;
	public bool xSpeedShouldScale;
	public float xBaseSpeed;
	public enum State {Normal, Idle, Firing};
	/// <summary>
	/// Normal shows a still frame. Idle plays the idle sheet once, or repeatedly with
	/// loopIdleAnimation. Firing plays the fire sheet once and then falls back to Normal.
	/// </summary>
	public State currentState {get;private set;}
	protected SpriteRenderer spriteRenderer;
	
	public int pointValue;
    private float   timeSinceLastFrameChange,
                    timeSinceLastIdleAnimation,
                    scoreTimeUntilDeath = 0.2f,
                    scoreDisplayTime,
                    scoreTargetY;
    private bool bouncing, dying;
    private GameObject scoreText;

    /// <summary>
    /// Static, so every enemy uses the same score controller handle.
    /// </summary>
    private static bool scoreControllerInitialised = false;
    private static ScoreControllerScript scoreController; // this is a handle to the object responsible for updating the score when we kill an enemy

    /// <summary>
    /// When false the subclass owns its sprites: Update skips Animate and Awake skips the setup
    /// checks.
    /// </summary>
    protected bool autoanimate = true; //DANGER ZONE: ONLY FOR SUBCLASSES THAT CAN'T REALLY HANDLE ANIMATING ON THEIR OWN!

    private BackgroundControllerScript BackgroundController;

    protected virtual void Init() {}
	protected virtual void Bounce() {}
    
	/// <summary>
	/// Order matters here: Init runs before currentAnimation is taken from idleAnimation, so a
	/// sheet set by SetIdleSpriteSheet in Init is the one that plays.
	/// </summary>
	void Awake() {
		currentState=State.Normal;
		
		BackgroundController = GameObject.Find("BackgroundController").GetComponent<BackgroundControllerScript>();
        if (!scoreControllerInitialised)    {
            scoreController = GameObject.Find("ScoreController").GetComponent<ScoreControllerScript>();
        }
        spriteRenderer = GetComponent<SpriteRenderer>();
		Init();
		
		CreateAudioSource(out EnemyDeathAudioSource,EnemyDeathAudioClip,false);
		
		// The Normal state starts on the idle sheet, so ForceIdleAnim only has to change the
		// state.
		currentAnimation=idleAnimation;
		if (startIdleAnimationOnCreation) ForceIdleAnim();
		
		// Zero health, zero speed multipliers and a null idle sheet are treated as setup mistakes
		// and only logged; the enemy still runs.
		if (autoanimate) {
			string s = this.GetType().ToString();
			
			if (health==0) Debug.LogError("You forgot to set the health for: "+s);
			if (idleAnimation==null) Debug.LogError("You forgot to set the idle animation for: "+s);
			if (ySpeedMultiplier==0) Debug.LogError("You forgot to set the Y speed multiplier for: "+s);
			if (xSpeedMultiplier==0 && xSpeedShouldScale) Debug.LogError("You forgot to set the X speed multiplier for: "+s);		
		}
	}
	
	protected virtual void EnemyUpdate() {}
	
	/// <summary>
	/// Resets the frame timer so the new frame shows for a full animationRate before processFrame
	/// advances again. The index must be within currentAnimation.
	/// </summary>
	protected void SetFrame(uint index) {
		spriteRenderer.sprite=currentAnimation[index];
		currentSpriteIndex=index;
		timeSinceLastFrameChange=0.0f;
	}
	
	/// <summary>
	/// If the idle sheet is the one playing, currentAnimation is repointed too; otherwise the old
	/// array would keep playing until the next state change. During Awake both are still null, so
	/// the first call also sets currentAnimation.
	/// </summary>
	protected void SetIdleSpriteSheet(Sprite[] newAnimationData) {
		if (currentAnimation==idleAnimation) {
			idleAnimation=newAnimationData;
			currentAnimation=idleAnimation;
		} else {
			idleAnimation=newAnimationData;
		}
	}
	
	/// <summary>
	/// Same rule as SetIdleSpriteSheet for the fire sheet: an active firing cycle switches to the
	/// new frames at once.
	/// </summary>
	protected void SetFiringSpriteSheet(Sprite[] newAnimationData) {
		if (currentAnimation==fireAnimation) {
			fireAnimation=newAnimationData;
			currentAnimation=fireAnimation;
		} else {
			fireAnimation=newAnimationData;
		}
	}
	
	protected override void Update() {
		// Once dying, none of the movement, bounce or animation code runs, only the score label
		// animation and the final destruction.
		if (!dying) {
			base.Update();
            if (!IsDead())
            {
                timeSinceLastFrameChange += Time.deltaTime;
                // Movement and subclass logic pause while the background controller is disabled,
                // which the continue prompt in OnTriggerEnter2D does. If no controller was found,
                // they always run.
                if (BackgroundController==null || (BackgroundController!=null && BackgroundController.enabled)) {
                    EnemyUpdate();
                    Move();
                }

                // Bounce fires on the frame the collider's edge reaches ±PlayAreaXExtents. The
                // next frame clears bouncing unconditionally, so Bounce cannot run on two frames
                // in a row even while the enemy still touches the edge.
                if (!bouncing)
                {
                    if (transform.position.x + collider2D.bounds.extents.x >= BackgroundControllerScript.PlayAreaXExtents ||
                        transform.position.x - collider2D.bounds.extents.x <= -BackgroundControllerScript.PlayAreaXExtents)
                    {
                        bouncing = true;
                        Bounce();
                    }
                }
                else
                {
                    bouncing = false;
                }

                if (autoanimate) {
                    Animate();
                }
            }
            else if (!diedOffScreen)
            {
                EnemyDeathAudioSource.Play();
            }
		} else {
			ContinueDying();
		}
	}
	
	/// <summary>
	/// Adds a separate AudioSource component that does not play on awake and bypasses effects,
	/// listener effects and reverb zones.
	/// </summary>
	void CreateAudioSource(out AudioSource target, AudioClip clip, bool loop) {
		target=gameObject.AddComponent<AudioSource>();
		target.clip=clip;
		target.loop=loop;
		target.playOnAwake=false;	
		target.bypassEffects=true;
		target.bypassListenerEffects=true;
		target.bypassReverbZones=true;
	}
	
	/// <summary>
	/// The score label first eases toward scoreTargetY, covering 6×deltaTime of the remaining gap
	/// per frame, and returns early until it is within 0.05 units. A 0.2 second countdown then runs
	/// before DestroySelf. Example at 60 fps: each frame covers a tenth of the gap, so the 2 unit
	/// rise takes about 35 frames.
	/// </summary>
	void ContinueDying() {
		scoreDisplayTime+=Time.deltaTime;
		if (scoreText.transform.position.y<scoreTargetY) {
			if (Mathf.Abs(scoreText.transform.position.y-scoreTargetY)>=0.05f) {
				scoreText.transform.position=Vector3.Lerp(scoreText.transform.position,new Vector3(scoreText.transform.position.x,scoreTargetY,1.0f),Time.deltaTime*6.0f);
				return;
			}
		}
		
		scoreTimeUntilDeath-=Time.deltaTime;
		if (scoreTimeUntilDeath<=0.0f) {
			DestroySelf();
		}
	}
	
	protected void ForceIdleAnim() {
		currentState=State.Idle;
	}
	
	/// <summary>
	/// Restarts the fire sheet from frame 0; Animate returns to the idle sheet and Normal once it
	/// wraps.
	/// </summary>
	protected void SetFireState() {
		currentState=State.Firing;
		currentAnimation=fireAnimation;
		SetFrame(defaultSpriteIndex);
	}
	
	/// <summary>
	/// Sideways speed is xBaseSpeed, multiplied by xSpeedMultiplier×(CurrentSpeedIndex+1) when
	/// xSpeedShouldScale is set. Downward speed is ySpeedMultiplier×CurrentBackgroundSpeed.
	/// Example: xBaseSpeed 1, multiplier 0.5 and speed index 2 give 1.5 units per second sideways.
	/// </summary>
	void Move() {
        Vector3 shift = new Vector3();
        shift.x = xBaseSpeed * (xSpeedShouldScale ? xSpeedMultiplier * ((float)BackgroundControllerScript.CurrentSpeedIndex+1) : 1.0f);          
        shift.y = -(ySpeedMultiplier * BackgroundControllerScript.CurrentBackgroundSpeed);
        shift.z = 0.0f;
        shift *= Time.deltaTime;
        transform.Translate(shift);
	}
	
	/// <summary>
	/// Returns true when the sheet wraps back to the default frame, which Animate treats as the end
	/// of a cycle. A null sheet is logged and also returns true, which ends the state.
	/// </summary>
	bool processFrame() {
		if (currentAnimation==null) {
			Debug.LogError("Current animation null!");
			Debug.LogError(this.GetType().ToString());
			Debug.LogError("Idle "+(idleAnimation==null?"null":"valid"));
			Debug.LogError("Fire "+(fireAnimation==null?"null":"valid"));
			return true;
		}
		// Advances at most one frame per call, so a long frame time never skips frames.
		if (timeSinceLastFrameChange>animationRate) {
			
			uint newSpriteIndex=currentSpriteIndex+1;
			if (newSpriteIndex>=currentAnimation.Length) {
				newSpriteIndex=defaultSpriteIndex;
				SetFrame(newSpriteIndex);				
				return true;
			} else {
				SetFrame(newSpriteIndex);				
			}
		}
		return false;		
	}
	
	protected void Animate() {
		if (currentState==State.Normal) {
			
			timeSinceLastIdleAnimation+=Time.deltaTime;
			
			// Random.Range(0, 1/deltaTime) ≤ 1 succeeds with a chance of about deltaTime per
			// frame, so roughly one idle cycle starts per second after the wait. At 50 fps the
			// range is 0 to 50, giving a 1 in 50 chance each frame.
			if (timeSinceLastIdleAnimation>minimumIdleAnimationWait && Random.Range(0f,1f/Time.deltaTime)<=1) {
				timeSinceLastIdleAnimation=0.0f;
				currentState=State.Idle;
			}
			
		}
		
		switch(currentState) {
		// Firing ends after one pass and restores the idle sheet at frame 0.
		case State.Firing: if (processFrame()) {
				currentAnimation=idleAnimation;
				SetFrame(defaultSpriteIndex);								
				currentState=State.Normal;
			}
			break;
		// Idle keeps cycling while loopIdleAnimation is set; otherwise one pass returns to Normal,
		// which plays no frames.
		case State.Idle: if (processFrame() && !loopIdleAnimation) {
				currentState=State.Normal;
			}
			break;
		}
	}
	
	/// <summary>
	/// Hides and disables the enemy instead of destroying it, so Update switches to ContinueDying.
	/// The label is parented to the enemy at local z 1 and rises toward a point 2 units above its
	/// spawn height. Layer 2 is Unity's built-in Ignore Raycast layer.
	/// </summary>
	protected void KillAndAwardPoints() {
        renderer.enabled = false;
        collider2D.enabled = false;
        dying = true;

        scoreText = Instantiate(Resources.Load("NumericSpriteText")) as GameObject;
        scoreText.transform.parent = transform;
        scoreText.transform.localPosition = new Vector3(0, 0, 1.0f);            
 
        scoreText.layer = 2;

        scoreText.GetComponent<NumericSpriteTextScript>().SetText(pointValue.ToString());
        scoreTargetY = scoreText.transform.position.y + 2.0f;
        diedOffScreen = false;
	}
	
	/// <summary>
	/// Points are added only when a score label exists, so only enemies that went through
	/// KillAndAwardPoints raise the score.
	/// </summary>
	void DestroySelf() {
        if (scoreText!=null ){
        	AwardPoints();
			Destroy(scoreText);
		}
        
        Destroy(gameObject);	
	}
	
	void AwardPoints() {
        scoreController.ChangeScore(pointValue);
    }
	
	void OnTriggerEnter2D(Collider2D collider) {
		// Ignored once IsDead reports true or while the enemy has never been visible, so enemies
		// that have not yet been on screen cannot hit or be hit.
		if (!IsDead() && WasEverVisible) {
			switch (collider.tag) {
			case "Player": 
				if (collider.GetComponent<PlayerScript>().armorActive) {
					collider.gameObject.GetComponent<PlayerScript>().Kill();
				} else {
					// With at least 5 coins and no earlier revive, the game controllers are
					// disabled and a ContinueGame prompt is spawned holding the player and this
					// enemy. Otherwise Revive is set to 2 and the player is killed. The single &
					// evaluates both PlayerPrefs reads.
					if(PlayerPrefs.GetInt("coins") >= 5 & PlayerPrefs.GetInt("Revived") == 0) {
					GameObject.Find("BackgroundController").GetComponent<BackgroundControllerScript>().enabled = false;
					GameObject.Find("ScoreController").GetComponent<ScoreControllerScript>().enabled = false;
					GameObject.Find("GameStateController").GetComponent<GameStateControllerScript>().enabled = false;
					GameObject spriteObject = (GameObject)Instantiate (Resources.Load ("ContinueGame"), new Vector3 (0, 0, 0), Quaternion.identity);
					spriteObject.GetComponent<ContinueGameScript>().Player = collider.gameObject;
					spriteObject.GetComponent<ContinueGameScript>().CollidingObject = this.gameObject;
					} else {
						collider.gameObject.GetComponent<PlayerScript>().Revive = 2;
						collider.gameObject.GetComponent<PlayerScript>().Kill();
					}				
				}
				break;
			case "InkBullet": 
					// A health of -1 marks an invulnerable enemy: the bullet explodes with false
					// and health is unchanged.
					if (health != (-1)) {
						collider.GetComponent<InkBulletScript>().Explode(this.gameObject.tag,true);
						health--;
						if (health==0) {
							// Children are destroyed before the score label is created, so the
							// label parented in KillAndAwardPoints is not among them.
							foreach (Transform child in this.gameObject.transform) {
								Destroy(child.gameObject);
							}
							KillAndAwardPoints();
						}
					} else {
						collider.GetComponent<InkBulletScript>().Explode(this.gameObject.tag,false);
					}
				break;
			}
		}
	}
}
