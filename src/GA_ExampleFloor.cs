/*
 * Colors the floor red and ends the game when an object named Ball touches it.
 */
using UnityEngine;




public class GA_ExampleFloor : MonoBehaviour
{
	//--------------------------------------
	// INITIALIZE
	//--------------------------------------
	
	void Start()
	{
		GetComponent<Renderer>().material.color = Color.red;
	}
	
	
	
	//--------------------------------------
	// EVENTS
	//--------------------------------------
	
	void OnCollisionEnter( Collision collision )
	{
		// Matching uses the exact GameObject name. Game over is reported before the ball is
		// destroyed, while its position can still be read.
		if ( collision.gameObject.name.Equals("Ball") )
		{
			GA_ExampleHighScore.GameOver( collision.transform.position );
			Destroy(collision.gameObject);
		}
	}
}
