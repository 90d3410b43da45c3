using UnityEngine;

/// <summary>
/// Movement and hit handling come entirely from the base enemy; only the idle animation is set
/// here.
/// </summary>
public class SharpenerProjectileScript : BaseEnemyScript {

	public Sprite[] blinkAnimation;
	
	// Use this for initialization
	protected override void Init () {
		SetIdleSpriteSheet(blinkAnimation);
	}
	
	// Update is called once per frame
	protected override void EnemyUpdate () {
		
	}
}
