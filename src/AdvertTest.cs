/*
 * Initializes Unity Ads in Awake when the platform supports it, then each OnGUI pass draws a
 * button labelled by whether the "pictureZone" zone is ready and shows that zone when clicked.
 */
using UnityEngine;

public class AdvertTest : MonoBehaviour {

	Rect AdsPlaceholder = new Rect(50, 10, 200, 200);
	
	// Use this for initialization
	void Awake () {
	
		if (UnityEngine.Advertisements.Advertisement.isSupported)
		{
			UnityEngine.Advertisements.Advertisement.allowPrecache = true;
			UnityEngine.Advertisements.Advertisement.Initialize("YOUR_GAME_ID", true);
			Debug.Log("Advertisement initialized");
		}
		else
		{
			Debug.Log("Platform not supported");
		}
	}


	void OnGUI()
	{
		// The label reads Showing only while the zone reports ready, but a click calls Show in
		// either state.
		if (GUI.Button(new Rect(10, 10, 200, 200), UnityEngine.Advertisements.Advertisement.isReady("pictureZone") ? "Showing" : "Waiting"))
		{
			Debug.Log(UnityEngine.Advertisements.Advertisement.isReady("pictureZone") ? "Showing" : "Waiting");
			UnityEngine.Advertisements.Advertisement.Show("pictureZone");
		}
	}
}
