/*
 * Plays one of three eye-blink sprite sequences, chosen at random on start. It advances one frame
 * per BlinkTime seconds, holds the last frame, and starts over after RestartTime. The object
 * removes itself once it drops below y = -5, loses its parent or has no SpriteRenderer.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class DeathEyesScript : MonoBehaviour {

    public Sprite[] DeathEyesVersion1;

    public Sprite[] DeathEyesVersion2;

    public Sprite[] DeathEyesVersion3;

    public float BlinkTime;

    public float RestartTime;

    private SpriteRenderer sr;

    private Sprite[] activeSprite;

    private float timeSinceChange;

    private int currentSprite;

	// Use this for initialization
	void Start () {
        sr = gameObject.GetComponent<SpriteRenderer>();
        // The integer overload excludes the maximum, so this yields 0, 1 or 2, one per version.
        var randVersion = Random.Range(0, 3);
	    if (randVersion == 0)
	    {
	        activeSprite = DeathEyesVersion1;
	    }
	    else if (randVersion == 1)
	    {
	        activeSprite = DeathEyesVersion2;
	    }
	    else
	    {
	        activeSprite = DeathEyesVersion3;
	    }
	}
	
	// Update is called once per frame
	void Update () {
        timeSinceChange += Time.deltaTime;

        if (sr != null)
        {
            if (currentSprite < activeSprite.Length)
            {
                sr.sprite = activeSprite[currentSprite];
            }
        }

        // After the last step currentSprite equals Length, so no sprite is assigned and the final
        // frame stays until RestartTime has passed since that step.
        if (timeSinceChange >= BlinkTime && currentSprite < activeSprite.Length)
        {
            currentSprite++;
            timeSinceChange = 0;
        }
        else if (currentSprite >= activeSprite.Length && timeSinceChange >= RestartTime)
        {
            timeSinceChange = 0;
            currentSprite = 0;
        }

        if (gameObject.transform.position.y < -5 || gameObject.transform.parent == null || sr == null)
            Destroy(gameObject);
	}
}
