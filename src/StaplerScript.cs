/*
 * Enemy that walks horizontally in a random starting direction. On each Bounce it reverses and
 * swaps between its left and right sprite sheets. It counts as off screen only when its sprite's
 * bottom edge drops below the viewport.
 */
using UnityEngine;

public class StaplerScript : BaseEnemyScript {

	public Sprite[] leftAnim;
	public Sprite[] rightAnim;

	private readonly float horizontalSpeed = 1f;
	
	private bool bouncing = false;
	
	// Use this for initialization
	protected override void Init () {
		xBaseSpeed = UnityEngine.Random.Range(0, 2) == 1 ? xBaseSpeed : -xBaseSpeed;
		// Positive speed uses the right sheet; zero or negative speed uses the left one.
		SetIdleSpriteSheet(xBaseSpeed > 0 ? rightAnim : leftAnim);
	}
	
	
	protected override void Bounce ()
	{
		this.bouncing = true;
		
		xBaseSpeed = -xBaseSpeed;
		SetIdleSpriteSheet(xBaseSpeed > 0 ? rightAnim : leftAnim);
	}
	
	protected override bool OnDestroyOffScreen ()
	{
		var pos = Camera.main.WorldToViewportPoint(spriteRenderer.bounds.min);
		return pos.y < 0f;
	}
	
	// Update is called once per frame
	protected override void EnemyUpdate () {
		
	}
}
