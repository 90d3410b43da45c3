using System.Collections;
using UnityEngine;




public class GA_ExampleTarget : MonoBehaviour
{
	//--------------------------------------
	// PUBLIC VARIABLES
	//--------------------------------------
	
	public float	SpinSpeed = 0.5f;
	
	
	
	//--------------------------------------
	// PRIVATE VARIABLES
	//--------------------------------------
	
	// When the ball hits this target, we display the green target color for half a second before
	// returning to our original target color. This boolean marks the target as hit meanwhile.
	private bool _hit;
	
	
	
	//-----------------------------------------------------
	//
	// UNITY
	//
	//-----------------------------------------------------
	
	void Start()
	{
		GetComponent<Renderer>().material.color = Color.yellow;
	}
	
	void Update()
	{
		// Don't do anything if this target is currently flashing a color ( its been hit )
		if ( !_hit )
		{
			// No torque is added while flashing, though existing spin carries on.
			GetComponent<Rigidbody>().AddTorque( Vector3.forward * SpinSpeed );
		}
	}
	
	
	
	//--------------------------------------
	// EVENTS
	//--------------------------------------
	
	void OnCollisionEnter( Collision collision )
	{
		// Each hit scores 10 points. While a flash is running, further contacts score nothing.
		if ( collision.gameObject.name.Equals("Ball") && !_hit )
		{
			GA_ExampleHighScore.AddScore( 10, this.gameObject.name, collision.transform.position );
			StartCoroutine( FlashColor(0.5f) );
		}
	}
	
	
	
	//--------------------------------------
	// PRIVATE METHODS
	//--------------------------------------
	
	private IEnumerator FlashColor( float duration )
	{
		// The flag is set before the wait, so hits during the 0.5 s are ignored until it clears.
		_hit = true;
		GetComponent<Renderer>().material.color = Color.green;
		
		yield return new WaitForSeconds( duration );
		
		// Back to normal
		_hit = false;
		GetComponent<Renderer>().material.color = Color.yellow;
	}
}
