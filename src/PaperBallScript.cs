/*
 * An enemy with one health point that plays its blink idle animation and has no per-frame
 * behaviour.
 */
using UnityEngine;

public class PaperBallScript : BaseEnemyScript {
	public Sprite[] blinkAnimation;

	protected override void Init(){
        health = 1;
        SetIdleSpriteSheet(blinkAnimation);
	}

    protected override void EnemyUpdate()
    {
    }
}
