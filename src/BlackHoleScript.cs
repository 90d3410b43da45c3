/*
 * Supplies the blink frames as the idle sheet in Init, before the base class installs the idle
 * animation.
 */
using UnityEngine;

public class BlackHoleScript : BaseEnemyScript {
    public Sprite[] blinkAnimation;

    protected override void Init()
    {
        SetIdleSpriteSheet(blinkAnimation);
    }

    protected override void EnemyUpdate()
    {
        base.EnemyUpdate();
    }
}
