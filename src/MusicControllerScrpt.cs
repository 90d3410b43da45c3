/*
 * On start, sets this object as the MusicController of the PlayerScript on "CurrentCharacter".
 */
using UnityEngine;

public class MusicControllerScrpt : MonoBehaviour {
	// Use this for initialization
	void Start () {
        GameObject.Find("CurrentCharacter").GetComponent<PlayerScript>().MusicController = gameObject;
	}
}
