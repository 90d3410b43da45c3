/*
 * Enemy that idles on its blink animation and adds no per-frame behavior.
 */
using UnityEngine;

public class ThumbTackScript : BaseEnemyScript
{
	public Sprite[] blinkAnimation;

	protected override void Init()
	{
		SetIdleSpriteSheet(blinkAnimation);
	}

	protected override void EnemyUpdate()
	{
	}
}
