/*
 * Shows one of several sprites at a fixed height and destroys itself after totalDisplayTime
 * seconds.
 */
using UnityEngine;

public class RombieIntroScript : MonoBehaviour 
{
	public Sprite[] possibleSprites;
	private SpriteRenderer sr;
	public float totalDisplayTime;
	private float displayTime;

	public void SetSprite(int index)
	{
		this.sr = GetComponent<SpriteRenderer>();
		// Any index at or past the array length falls back to the first sprite.
		if (this.sr != null && index < this.possibleSprites.Length)
		{
			this.sr.sprite = this.possibleSprites[index];
		}
		else
		{
			this.sr.sprite = this.possibleSprites[0];
		}
	}

	void Start () 
	{	
		//Gameobject spawn location 4.1f over Camera (z position is 0 in scene)
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, 4.1f, 0);
		// Counts up from here, so display time starts with Start, not with SetSprite.
		this.displayTime = 0;
	}

	void Update () 
	{
		this.displayTime += Time.deltaTime;
		if (displayTime > totalDisplayTime)
		{
			Destroy(gameObject);
		}
	}
}
