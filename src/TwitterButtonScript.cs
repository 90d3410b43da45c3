/*
 * Sizes this button's collider to its sprite bounds. Then it tweets the current score whenever the
 * tappable collider reports a touch down.
 */
using UnityEngine;

public class TwitterButtonScript : MonoBehaviour
{
	void Start()
	{
		BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
		boxCollider.transform.parent = transform;
		boxCollider.size = GetComponent<SpriteRenderer>().bounds.size;

		GetComponent<TappableCollider2DScript>().OnTouchDownCallback = () =>
		{
			SELDANOR.Network.SocialMedia.Tweet("@DrataTix I just got " + ScoreControllerScript.score.ToString() + "! #canyoubeatthejam");
		};
	}
}
