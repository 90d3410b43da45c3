/*
 * Makes this object follow the assigned Player each frame, half a unit above it.
 */
using UnityEngine;




public class GA_ExampleMoveWithPlayer : MonoBehaviour
{
	//--------------------------------------
	// PUBLIC VARIABLES
	//--------------------------------------
	
	public GameObject	Player;
	
	
	
	//-----------------------------------------------------
	//
	// UNITY
	//
	//-----------------------------------------------------
	
	void Update()
	{
		// With no Player assigned, the object stays where it is.
		if ( Player != null )
		{
			transform.position = Player.transform.position + new Vector3( 0f, 0.5f, 0f );
		}
	}
}
