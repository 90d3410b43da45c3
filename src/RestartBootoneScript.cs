/*
 * Shows a restart button with animated eyes. Start adds a child TransformableSprite for the eyes,
 * points the Animator at its renderer and sizes the collider to the button sprite. Update cycles
 * the eyes: the first part up to 0.2 s, the second until 0.3 s, then the first again until 1.5 s,
 * when the cycle repeats. A touch-down or Submit plays the click sound and loads MainMenu, while
 * Escape or Cancel quits. Awake wires the callback and creates the sound before Start.
 */
using UnityEngine;

public class RestartBootoneScript : MonoBehaviour {

    private SELDANOR.Graphics.Sprite.Animator animator;

    public Sprite[] EyesSpriteFirstPart;

    public Sprite[] EyesSpriteSecondPart;

    public float fpsFirstPart;

    public float fpsSecondPart;

    private float TimePassed;

    private float LocX;

    private float LocY;

    public Sprite RestartButtonSprite;

    public AudioClip RestartButtonAudioClip;
    private AudioSource RestartButtonAudioSource;

    /// <summary>
    /// Scales the button sprite's pixel size by screen height / 1080.
    /// </summary>
    private Vector2 GetSize()
    {
        return new Vector2(RestartButtonSprite.rect.width * (Screen.height / 1080f), RestartButtonSprite.rect.height * (Screen.height / 1080f));
    }

    
    /// <summary>
    /// Adds a new AudioSource component on each call, with autoplay off and effects, listener
    /// effects and reverb zones bypassed.
    /// </summary>
    private void CreateAudioSource(out AudioSource target, AudioClip clip, bool loop)
    {
        target = gameObject.AddComponent<AudioSource>();
        target.clip = clip;
        target.loop = loop;
        target.playOnAwake = false;
        target.bypassEffects = true;
        target.bypassListenerEffects = true;
        target.bypassReverbZones = true;
    }

    public void TapRestartButton()
    {
        RestartButtonAudioSource.Play();
        Application.LoadLevel("MainMenu");
    }

	// Use this for initialization
	void Start ()
	{
	    var newGameObject = Instantiate(Resources.Load("TransformableSprite")) as GameObject;
	    newGameObject.transform.parent = transform;
	    // Slightly offsets the eyes from the button, and the GUI sorting layer at order 2 draws
	    // them over other sprites in that layer.
	    newGameObject.transform.localPosition = new Vector3(0.05f, -0.02f, 1);
	    newGameObject.GetComponent<SpriteRenderer>().sortingLayerName = "GUI";
	    newGameObject.GetComponent<SpriteRenderer>().sortingOrder = 2;

	    var tappableCollider = GetComponent<BoxCollider2D>();
	    tappableCollider.transform.parent = transform;
        // Makes the tap area match the bounds of the button's own sprite.
        tappableCollider.size = GetComponent<SpriteRenderer>().bounds.size;

	    animator = GetComponent<SELDANOR.Graphics.Sprite.Animator>();
	    animator.SpriteRenderer = newGameObject.GetComponent<SpriteRenderer>();
        animator.enabled = true;
	    animator.Sprites = EyesSpriteFirstPart;
        animator.Animate(fpsFirstPart);

    }

    void Awake()
    {
        TappableCollider2DScript tc = GetComponent<TappableCollider2DScript>();
        tc.OnTouchDownCallback = TapRestartButton;
        // Creates the click sound in Awake so it already exists when a tap or Submit plays it.
        CreateAudioSource(out RestartButtonAudioSource, RestartButtonAudioClip, false);
    }
	// Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButton("Cancel"))
        {
            Application.Quit();
        }

        if (Input.GetButton("Submit"))
        {
            RestartButtonAudioSource.Play();
            Application.LoadLevel("MainMenu");
        }

        // Sprites and Animate are set again on every frame. For example, TimePassed = 0.25 shows
        // the second part and 0.9 shows the first.
        if (TimePassed <= 0.2f)
        {
            animator.Sprites = EyesSpriteFirstPart;
            animator.Animate(fpsFirstPart);
            TimePassed += Time.deltaTime;
        }
        else if (TimePassed > 0.2f && TimePassed < 0.3f)
        {
            animator.Sprites = EyesSpriteSecondPart;
            animator.Animate(fpsSecondPart);
            TimePassed += Time.deltaTime;
        }
        else
        {
            animator.Sprites = EyesSpriteFirstPart;
            animator.Animate(fpsFirstPart);
            TimePassed += Time.deltaTime;
            // Restarting at 0 gives a 1.5 s cycle, of which only 0.2 s to 0.3 s uses the second
            // part.
            if (TimePassed > 1.5f)
            {
                TimePassed = 0;
            }
        }
    }
}
