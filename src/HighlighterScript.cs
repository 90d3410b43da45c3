/*
 * An enemy that plays a blink animation and spawns a "HighlighterLine" prefab below itself as its
 * child. On its first update it snaps to x 2.25. An ink bullet hit explodes the bullet, detaches
 * the line so it scrolls on its own, and kills the enemy with points. Touching the player kills
 * the player.
 */
using UnityEngine;

public class HighlighterScript : BaseEnemyScript {

	public Sprite[] blinkAnimation;
	private GameObject HighlighterLine;

	public bool IsFirstPass;
	protected override void Init(){
		SetIdleSpriteSheet(blinkAnimation);
		HighlighterLine = (GameObject)Instantiate(Resources.Load("HighlighterLine"), new Vector3(gameObject.transform.localPosition.x - .02f , gameObject.transform.localPosition.y - 1.11f,0), Quaternion.identity);
		HighlighterLine.transform.parent = transform;
		IsFirstPass = true;
	}

	protected override void EnemyUpdate(){
		if (IsFirstPass) {
			gameObject.transform.position = new Vector3 (2.25f, gameObject.transform.position.y, 0);
			IsFirstPass = false;
		}
	}

	void OnTriggerEnter2D(Collider2D collider)
	{

		switch(collider.tag){
		case "Player" :
			collider.gameObject.GetComponent<PlayerScript>().Kill();
			break;
			
		case "InkBullet":
			collider.GetComponent<InkBulletScript>().Explode(collider.tag, true);
			DetachLine();
			KillAndAwardPoints();
			break;
		}
	}

	void DetachLine()
	{
		// GetComponentsInChildren includes this object's own Transform, so a count of 2 means
		// exactly one child, the line. With any other count nothing is detached.
		Transform[] children = GetComponentsInChildren<Transform>();
		
		if (children.Length == 2)
		{
			children[1].parent = null;
			
		}
	}

}
