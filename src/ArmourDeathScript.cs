using UnityEngine;
using static Pool;

/// <summary>
/// The script that plays a bullet breaking armour.
/// </summary>
public class ArmourDeathScript : Poolable
{
	/// <summary>
	/// The sprites that play the armour shatter animation.
	/// Normally set in the inspector.
	/// </summary>
	public Sprite[] ArmourDeathSprites;
	
	/// <summary>
	/// The time, in seconds, that each frame of the animation is shown.
	/// Normally set in the inspector.
	/// </summary>
	public float ArmourDeathFramesPerSecond;
	
	/// <summary>
	/// An internal cache of the armour death sprites when started.
	/// </summary>
	private Sprite[] currentSprites;
	
	/// <summary>
	/// The index of the current sprite in the ArmourDeathSprites collection.
	/// </summary>
	private uint armourDeathCounter;
	
	/// <summary>
	/// The accumulating loss time.
	/// </summary>
	private float armourLossTime;
	
	/// <summary>
	/// The index of the current frame, reset on startup.
	/// </summary>
	private uint currentFrame;
	
	/// <summary>
	/// The cache of the local SpriteRenderer in memory.
	/// </summary>
	private SpriteRenderer spriteRenderer;

    private bool free;

	/// <summary>
	/// Setup the initial values for this object's instance prior to use.
	/// </summary>
	public void Startup() 
	{
		currentSprites = ArmourDeathSprites;
		// Requires at least one sprite, or indexing [0] throws.
		GetComponent<SpriteRenderer>().sprite = currentSprites[0];
		currentFrame = 0;
		// Startup runs every time IsFree is set to false. It re-shows the renderer that setting
		// IsFree to true hid.
		this.renderer.enabled = true;
		gameObject.transform.localScale = new Vector3(1, 1, 1);
	}
	
	// Use this for initialization
	void Start () 
	{
		// Cache the Sprite Renderer
		spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	// If the object is still active, prepare the next frame to render and
	// time it accordingly
	void Update() 
	{
		if (!this.IsFree)
		{
			armourLossTime += Time.deltaTime;
            // Once the counter passes the last sprite, the next Update frees the object. Resetting
            // the counter makes the next use start from sprite 0.
            if (armourDeathCounter < (uint)ArmourDeathSprites.Length)
            {
    			spriteRenderer.sprite = ArmourDeathSprites[armourDeathCounter];
    			
    			// Despite its name, the field is compared with elapsed seconds, so it is seconds
    			// per frame. For example, 0.05 with 6 sprites plays in about 0.3 s. A value of 0
    			// advances one sprite per Update.
    			if (armourLossTime >= ArmourDeathFramesPerSecond)
    			{
    				armourDeathCounter++;
    				armourLossTime = 0;
    			}
            }
            else
            {
                // Reset the internal counter once it passes the last index
                armourDeathCounter = 0;
                
                // Prompt for recycling
                this.IsFree = true;
            }
		}
	}

    public override void Cleanup()
    {
		// Cleanup destroys the GameObject rather than keeping it for reuse.
		Destroy(gameObject);
	}

    public override bool IsFree {
        get {
            return free;
        }
        set {
            // Setting false always restarts the animation through Startup, even if the object was
            // already in use.
            if(value)
            {
                this.renderer.enabled = false;
            }
            else
            {
                this.Startup();
            }
            
            // free is stored after Startup, so IsFree still reads the old value while Startup
            // runs.
            free = value;
        }
    }
}
