/*
 * A line that grows while it has a parent, widening its collider and scale and shifting its local
 * x each frame. Once detached, it scrolls down with the background and is destroyed below y -5.1
 * or after touching the player. An ink bullet hit reattaches it to the parent it had at Start.
 */
using UnityEngine;

public class HighlighterLineScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	// Remembers the starting parent so that an ink bullet hit can reattach the line.
	Parent = transform.parent;
	}
	public float LineScaleRate;
	public float ColliderScaleRate;
	public float LinePositionAdjust;

	bool Stop;

	Transform Parent;
	float SpeedIncrease;

	// Update is called once per frame
	void Update () 
	{
		if (gameObject.transform.parent != null) 
			{
			// Growth is a fixed amount per frame, not scaled by deltaTime.
			gameObject.GetComponent<BoxCollider2D>().size = new Vector2 (GetComponent<BoxCollider2D>().size.x + ColliderScaleRate, GetComponent<BoxCollider2D>().size.y);
			gameObject.transform.localScale += new Vector3 (LineScaleRate, 0, 0); 
			gameObject.transform.localPosition += new Vector3 (LinePositionAdjust, 0, 0);
			} 
		else if (gameObject.transform.localPosition.y > -5.1f && !Stop)
			
				{
		
				Vector3 Direction;
				
				Direction = new Vector3 ();
				
				Direction.x = 0;
				// A detached line falls at the background speed, so it moves with the scrolling
				// scenery.
				Direction.y = -BackgroundControllerScript.CurrentBackgroundSpeed;
				Direction.z = 0;
				
				Direction *= Time.deltaTime;
				
				transform.Translate(Direction);
				}
		
		
		else	
			{
			// Reached once the line is at or below y -5.1, or on the frame after it hit the player
			// (Stop set).
			Destroy(gameObject);
			}
	}
	

	void OnTriggerEnter2D(Collider2D collider)
	{

		switch(collider.tag){
		case "Player" :
			collider.gameObject.GetComponent<PlayerScript>().Kill();
			Stop = true;
			break;
			
		case "InkBullet":
			// Putting the line back under its remembered parent sends it down the growing branch
			// again.
			transform.parent = Parent;
			break;
		}
	}
}
