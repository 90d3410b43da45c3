using UnityEngine;

/// <summary>
/// Self-destroys once it has been alive longer than totalDisplayTime seconds.
/// </summary>
public class RombieSurviveScript : MonoBehaviour {

	public float totalDisplayTime;
	private float displayTime;

	// Use this for initialization
	void Start () {
		displayTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		displayTime += Time.deltaTime;

		// Strictly greater, so a totalDisplayTime of zero still lasts one frame.
		if (displayTime > totalDisplayTime)
		{
			Destroy (this.gameObject);
		}
	}
}
