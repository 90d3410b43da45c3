/*
 * Shows the last round's score once, with the text sized to the screen.
 */
using UnityEngine;

public class ScoreDisplayScript : MonoBehaviour {

    void Start() {
        guiText.fontSize = Mathf.Min(Screen.height, Screen.width) / 26;
        guiText.text = ScoreControllerScript.score.ToString();
    }
}
