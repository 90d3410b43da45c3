/*
 * Sets the wall's material color to gray when the scene starts.
 */
using UnityEngine;




public class GA_ExampleWall : MonoBehaviour
{
	//--------------------------------------
	// INITIALIZE
	//--------------------------------------
	
	void Start()
	{
        GetComponent<Renderer>().material.color = Color.gray;
	}
}
