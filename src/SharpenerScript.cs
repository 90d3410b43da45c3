using UnityEngine;

public class SharpenerScript : BaseEnemyScript {

	float timeSinceShot = 0f;
	/// <summary>
	/// Fires every 1.25 seconds unconditionally; there is no random chance.
	/// </summary>
	const float shootInterval = 1.25f;

	public Sprite[] blinkAnimation;
	public Sprite[] firingAnimation;

	// Use this for initialization
	protected override void Init () {
		SetIdleSpriteSheet(blinkAnimation);
		SetFiringSpriteSheet(firingAnimation);
	}

	private void Fire()
	{
		// Spawns a projectile from the Resources prefab at the sharpener's position and rotation.
		Instantiate(Resources.Load("SharpenerProjectile"), transform.position, transform.rotation);
		SetFireState();
	}

	
	// Update is called once per frame
	protected override void EnemyUpdate () {
		timeSinceShot += Time.deltaTime;
		
		if (timeSinceShot >= shootInterval)
		{
			timeSinceShot = 0;
			Fire();				
		}
	}
}
