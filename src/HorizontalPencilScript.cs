/*
 * An enemy that plays a blink idle animation and, on its first update, jumps to one of two x
 * positions picked at random, keeping its y.
 */
using UnityEngine;

public class HorizontalPencilScript : BaseEnemyScript {

	public Sprite[] blinkAnimation;
	private bool IsFirstPass;
	protected override void Init(){
		SetIdleSpriteSheet(blinkAnimation);
		IsFirstPass = true;
	}
	protected override void EnemyUpdate(){
		if (IsFirstPass) {
			int roll = Random.Range(0,100);

			// An even roll from 0 to 99 picks -0.68 and an odd roll picks 0.64, 50 values each.
			if (roll%2 == 0) {
				gameObject.transform.position = new Vector3 (-0.68f, gameObject.transform.position.y, 0);
			} else {
				gameObject.transform.position = new Vector3 (0.64f, gameObject.transform.position.y, 0);
			}


			IsFirstPass = false;
		}
	}

}
