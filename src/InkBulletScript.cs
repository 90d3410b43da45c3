/*
 * A pooled projectile. Setting IsFree to false runs Startup, which resets sprites, speed, scale,
 * collider and sorting and rolls fresh eye offsets. Update then steps the flight animation every
 * 0.05 s and moves the bullet along local y at startingSpeed. Explode switches to the explosion
 * sprites, stops the flight so the bullet drifts down with the background, and may spawn DeathEyes
 * children. NextFrame returns the bullet to the pool by setting IsFree once the frames run out
 * while it is not visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class InkBulletScript : Pool.Poolable
{
    private float timeBetweenFrames = 0.05f;
    public float startingSpeed;
    private Vector3 currentVelocity;
    private float timeSinceFrameChange;
    private int currentFrame;
    private bool exploding = false;
    /// <summary>
    /// Three x/y offsets are rolled per launch. Only the first two are used unless the hit tag
    /// contains "Spider".
    /// </summary>
    private List<float[]> eyeCoordinates = new List<float[]>();
    private bool EyesGenerated;
    public float explosionScale;
    private readonly Vector3 explosionOffset = new Vector3(0.07f, 1, 0);
    private bool ShowExplosion;

    private Sprite[] currentSprites;
    public Sprite[] sprites;
    public Sprite[] explosion;

    private void NextFrame()
    {
        // When the frame index passes the last sprite, an off-screen bullet frees itself. An
        // exploding one returns here on every later call, holding its last frame. Otherwise the
        // flight loop wraps to 0.
        if ((++currentFrame) > currentSprites.Length - 1)
        {
            if (!renderer.isVisible) {
                IsFree = true;
                return;
            } else if (exploding) {
                return;
            } else {
                currentFrame = 0;
            }
        }

        // With ShowExplosion false the renderer shows nothing, so an explosion without eyes plays
        // out invisibly.
        if (ShowExplosion)
        {
            GetComponent<SpriteRenderer>().sprite = currentSprites[currentFrame];
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = null;
        }

    }

    bool free = false;
    public override bool IsFree
    {
        get
        {
            return free;
        }
        set
        {
            // Freeing hides the renderer and disables the collider. Taking the bullet from the
            // pool runs Startup before the flag is cleared.
            if (value)
            {
                this.renderer.enabled = false;
                this.collider2D.enabled = false;
            }
            else
            {
                Startup();
            }
            free = value;
        }
    }

    public void Startup()
    {
        // A zero explosionScale only logs; Explode would then scale the bullet to zero.
        if (explosionScale == 0)
        {
            Debug.LogError("Explosion scale not set!");
        }
        eyeCoordinates.Clear();
        eyeCoordinates.Add(new float[] {Random.Range(-0.5f, -0.1f), Random.Range(-1f, -0.7f)});
        eyeCoordinates.Add(new float[] { Random.Range(0f, 0.5f), Random.Range(-0.7f, -0.5f) });
        eyeCoordinates.Add(new float[] { Random.Range(-0.5f, 0.5f), Random.Range(-0.4f, 0f) });
        currentSprites = sprites;
        exploding = false;
        currentVelocity = new Vector3(0, startingSpeed, 0);
        // sprites must hold at least one frame.
        GetComponent<SpriteRenderer>().sprite = currentSprites[0];
        currentFrame = 0;
        this.renderer.enabled = true;
        ShowExplosion = true;
        this.gameObject.transform.localScale = new Vector3(1, 1, 1);
        collider2D.enabled = true;
        this.renderer.sortingLayerName = "Projectiles";
        this.renderer.sortingOrder = 0;
        EyesGenerated = false;
    }

    public void Explode(string colliderTag, bool ShowEyes)
    {
        currentVelocity = Vector3.zero;
        currentSprites = explosion;
        // With 5 explosion sprites this sets frame 4. NextFrame raises it to 5 and, because
        // exploding is still false, wraps to 0 and shows explosion[0].
        currentFrame = currentSprites.Length - 1;
        transform.Translate(explosionOffset);
        ShowExplosion = ShowEyes;
        NextFrame();
        // Set only after NextFrame so that call wraps to the first frame instead of holding.
        exploding = true;
        // EyesGenerated keeps a second Explode in the same launch from spawning more eyes.
        if (!EyesGenerated)
        {
            if(ShowEyes)
                GenerateDeathEyes(colliderTag);
        }
        // The eyes are already children here, so they scale up with the splat.
        this.gameObject.transform.localScale = new Vector3(explosionScale, explosionScale, 1);
        // With the collider off, the splat triggers nothing further.
        collider2D.enabled = false;
        this.renderer.sortingLayerName = "Background";
        this.renderer.sortingOrder = 2;
    }

    // Update is called once per frame
    public void Update()
    {
        if (!IsFree)
        {
            timeSinceFrameChange += Time.deltaTime;

            // The timer is zeroed rather than reduced, so time beyond 0.05 s in a long frame is
            // dropped.
            if (timeSinceFrameChange >= timeBetweenFrames)
            {
                timeSinceFrameChange = 0;
                NextFrame();
            }

            if (!exploding)
                transform.Translate(currentVelocity * Time.deltaTime);
            else
            {
                // An exploding bullet moves down at the background speed.
                transform.Translate(new Vector3(0, -BackgroundControllerScript.CurrentBackgroundSpeed *Time.deltaTime, 0));
            }
        }
            
    }

    private void GenerateDeathEyes(string colliderTag)
    {
        // Create death eyes and set them as child objects of the exploding bullet
        for (int i = 0; i < ((colliderTag.Contains("Spider"))?3:2); i++)
        {
            GameObject eye = (GameObject)Instantiate(Resources.Load("DeathEyes"), new Vector3(gameObject.transform.position.x + eyeCoordinates[i][0], gameObject.transform.position.y + eyeCoordinates[i][1], 0), Quaternion.identity);
            eye.transform.parent = this.gameObject.transform;
        }
        EyesGenerated = true;
    }

    /// <summary>
    /// Cleanup destroys the object outright instead of returning it to the pool.
    /// </summary>
    public override void Cleanup()
    {
        Destroy(gameObject);
    }
}
