/*
 * Drives a fountain-pen enemy on BaseEnemyScript through three states in EnemyUpdate. ENTERING
 * descends until the top of the sprite is within 95% of the view height, then stops and waits
 * until 5 s after it appeared. TENSING steps through tensingSprites every 0.08 s. CHARGING sets
 * ySpeedMultiplier to 2.5, loops chargingSprites and drops one ink cloud. Init points the Animator
 * at the ink cloud sprites, set to play once and hide, and turns autoanimate off so this class
 * sets spriteRenderer.sprite itself.
 */
using UnityEngine;

public class FountainPenScript : BaseEnemyScript {

    public Sprite[] idleSprites;

    public Sprite[] tensingSprites;

    public Sprite[] chargingSprites;

    public Sprite[] fountainPenSprites;

    public Sprite[] inkCloudSprites;

    private SELDANOR.Graphics.Sprite.Animator animator;

    private uint spriteIndex;

    private float timeActive;

    private FountainPenState fountainPenState;

    private float loopTime;

    private enum FountainPenState
    {
        ENTERING,
        TENSING,
        CHARGING
    }

    private SpriteRenderer sr;

    protected override void Init()
    {
        animator = GetComponent<SELDANOR.Graphics.Sprite.Animator>();
        animator.Loop = false;
        animator.HideOnFinish = true;
        animator.Sprites = inkCloudSprites;

        autoanimate = false;
    }
    protected override void EnemyUpdate()
    {
        timeActive += Time.deltaTime;
        loopTime += Time.deltaTime;

        switch (fountainPenState)
        {
            case FountainPenState.ENTERING:
        
                // Viewport y of 1 is the top of the view, so the pen stops once its top edge is at
                // or below 95% of the height.
                if (Camera.main.WorldToViewportPoint(renderer.bounds.max).y <= 0.95f)
                {
                    ySpeedMultiplier = 0;
                    // timeActive counts from the first update, descent included. A pen that took 6
                    // s to arrive starts tensing right after it stops.
                    if (timeActive >= 5)
                    {
                        fountainPenState = FountainPenState.TENSING;
                        timeActive = 0;
                    }
                }
                break;
            case FountainPenState.TENSING:
                if (timeActive > 0.1f)
                {
                    if (loopTime >= 0.08f)
                    {
                        spriteIndex++;
                        loopTime = 0;
                    }

                    // Moves on after the last tensing frame. Four frames at 0.08 s each take about
                    // 0.32 s after the 0.1 s delay.
                    if (spriteIndex >= tensingSprites.Length)
                    {
                        fountainPenState = FountainPenState.CHARGING;
                        timeActive = 0;
                        loopTime = 0;
                        ySpeedMultiplier = 2.5f;
                        // Resets the frame and both timers, so charging starts at its first sprite
                        // and the 0.2 s wait restarts.
                        spriteIndex = 0;
                        spriteRenderer.sprite = chargingSprites[spriteIndex];
                    }

                    else
                    {
                        spriteRenderer.sprite = tensingSprites[spriteIndex];
                    }
                }
                break;
            case FountainPenState.CHARGING:
                if (timeActive > 0.2f)
                {
                    if (loopTime > 0.08f)
                    {
                        spriteIndex++;
                        loopTime = 0;
                    }

                    if (spriteIndex >= chargingSprites.Length)
                        spriteIndex = 0;

                    spriteRenderer.sprite = chargingSprites[spriteIndex];
                }
                // Only the frame that reaches 0.2 s leaves the ink cloud, at any frame rate.
                else if (timeActive > 0.2f - Time.deltaTime)
                {
                    // The cloud appears 0.2 units to the left of the pen's local position.
                    Instantiate(Resources.Load("InkCloud"), new Vector3(transform.localPosition.x - 0.2f, transform.localPosition.y, 0f), Quaternion.identity);
                }
                break;
        }
    }
}
