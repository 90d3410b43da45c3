/*
 * Hides this object's sprite renderer at start, so it stays invisible until other code enables it.
 */
using UnityEngine;

public class LoaderDisplayScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
        SpriteRenderer loaderDisplay = gameObject.GetComponent<SpriteRenderer>();
        loaderDisplay.enabled = false;
	}
}
