using UnityEngine;
using System;

public class SpiderScript : BaseEnemyScript {

	public Sprite[] blinkAnimation;
	
	// Use this for initialization
	protected override void Init () {
		SetIdleSpriteSheet(blinkAnimation);
		// Random.Range(0, 2) is 0 or 1, giving an even chance of starting left or right.
		xBaseSpeed = UnityEngine.Random.Range(0, 2) == 1 ? xBaseSpeed : -xBaseSpeed;
	}
	
	protected override void Bounce ()
	{
		xBaseSpeed = -xBaseSpeed;
	}
	
	// Update is called once per frame
	protected override void EnemyUpdate () {
		
	}
}
