/*
 * Shows the stored high score. If the last round's score is higher, it first replaces the stored
 * value. The text size follows the screen.
 */
using UnityEngine;

public class HighScoreDisplayScript : MonoBehaviour {

	void Start () {
        guiText.fontSize = Mathf.Min(Screen.height, Screen.width) / 28;
	    
	    int highScore = PlayerPrefs.GetInt("highScore");
        if(highScore < ScoreControllerScript.score) {
            highScore = ScoreControllerScript.score;
            PlayerPrefs.SetInt("highScore", highScore);
        }
        guiText.text = highScore.ToString();
	}
}
