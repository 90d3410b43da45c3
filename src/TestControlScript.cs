/*
 * Shows the saved Location preference in this object's GUIText, refreshed each frame.
 */
using UnityEngine;

public class TestControlScript : MonoBehaviour
{
	void Start()
	{
		guiText.text = PlayerPrefs.GetString("Location");
	}

	void Update()
	{
		guiText.text = PlayerPrefs.GetString("Location");
	}
}
