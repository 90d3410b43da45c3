/*
 * Moves a paddle sideways from the horizontal input axis by pushing its rigidbody each frame
 * toward a target x velocity, with the change in one frame capped.
 */
using UnityEngine;




public class GA_ExampleController : MonoBehaviour
{
	//--------------------------------------
	// PUBLIC VARIABLES
	//--------------------------------------
	
	public float	Speed = 1f;
	
	public float	MaxVelocityChange = 10f;
	
	
	
	//-----------------------------------------------------
	//
	// UNITY
	//
	//-----------------------------------------------------
	
	void Update()
	{
		
		// Only the horizontal axis feeds the target, and y and z are zeroed below as well.
		Vector3	targetVelocity = new Vector3( Input.GetAxis( "Horizontal" ),
		                                0f,
		                                0f );
		targetVelocity *= Speed;
		
		Vector3	velocity = GetComponent<Rigidbody>().velocity;
		Vector3	velocityChange = ( targetVelocity - velocity );
		
		// This caps the correction in one frame: with Speed 1 and a current x velocity of -20, the
		// change of 21 is cut to 10.
		velocityChange.x = Mathf.Clamp( velocityChange.x, -MaxVelocityChange, MaxVelocityChange );
		velocityChange.y = 0f;
		velocityChange.z = 0f;
		// VelocityChange applies the vector straight to the velocity and ignores the rigidbody's
		// mass.
		GetComponent<Rigidbody>().AddForce( velocityChange, ForceMode.VelocityChange );
	}
}
