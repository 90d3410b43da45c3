/*
 * Enemy that takes one of three colour sprite sets at random and steers its horizontal speed
 * toward the player's x position each frame.
 */
using UnityEngine;

public class RombieScript : BaseEnemyScript {

	private Transform playerTransform;
	public Sprite[] blinkAnimation;
	public Sprite[] whiteRombieSprites;
	public Sprite[] pinkRombieSprites;
	public Sprite[] greyRombieSprites;
	private float absoluteXSpeed;

	// Use this for initialization
	protected override void Init () {
		// Integer Range excludes the maximum, so rand is 0, 1 or 2, one per colour.
		var rand = Random.Range(0,3);

		if(rand == 0)
		{
			SetIdleSpriteSheet(whiteRombieSprites);
		}
		else if (rand == 1)
		{
			SetIdleSpriteSheet(pinkRombieSprites);
		}
		else
		{
			SetIdleSpriteSheet(greyRombieSprites);
		}

		playerTransform = GameObject.Find("CurrentCharacter").GetComponent<Transform>();

		// Keeps the inspector speed as the magnitude that EnemyUpdate signs toward the player; an
		// equal x gives zero speed.
		absoluteXSpeed = xBaseSpeed;
	}

	// Update is called once per frame
	protected override void EnemyUpdate () {
		if (playerTransform.position.x > transform.position.x)
		{
			xBaseSpeed = absoluteXSpeed; 
		}
		else if (playerTransform.position.x < transform.position.x)
		{
			xBaseSpeed = -absoluteXSpeed;
		}
		else
		{
			xBaseSpeed = 0f; 
		}
	}
}
