/*
 * Enemy set to one health that blinks while idle and adds no per-frame behaviour.
 */
using UnityEngine;

public class PaperPlaneScript : BaseEnemyScript
{
	public Sprite[] blinkAnimation;
	
	protected override void Init ()
	{
		health = 1;
		SetIdleSpriteSheet(blinkAnimation);
	}
	
	protected override void EnemyUpdate ()
	{
		
	}
}
