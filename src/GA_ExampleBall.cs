/*
 * Keeps a ball moving at a constant speed: it launches mostly downward with a small random
 * sideways drift, then each frame rescales its velocity back to Speed.
 */
using UnityEngine;




public class GA_ExampleBall : MonoBehaviour
{
	//--------------------------------------
	// PUBLIC VARIABLES
	//--------------------------------------
	
	public float	Speed = 1f;
	
	
	
	//-----------------------------------------------------
	//
	// UNITY
	//
	//-----------------------------------------------------
	
	void Start()
    {
        // The x part lies in -0.1..0.1, so the start is nearly straight down; with Speed 1, a
        // random value of 0.75 gives (0.05, -1, 0).
        this.GetComponent<Rigidbody>().velocity = new Vector3( Random.value * 0.2f - 0.1f, -1f, 0f ) * Speed;
	}
	
	void Update()
	{
		this.GetComponent<Rigidbody>().AddForce( Vector3.down * 0.0001f );
		// Normalizing and then scaling keeps the magnitude at Speed, whatever collisions or the
		// force above changed.
		this.GetComponent<Rigidbody>().velocity = this.GetComponent<Rigidbody>().velocity.normalized * Speed;
	}
}
