/*
 * Draws a full-width GUI button centred vertically on screen, one tenth of the screen tall, and
 * loads levelToLoad when it is clicked.
 */
using UnityEngine;
 
public class CentredButtonScript : MonoBehaviour
{
    public string buttonText;
    public string levelToLoad;
     
    void OnGUI()
    {
        float buttonHeight = Screen.height / 10f;
         
        float buttonY = (Screen.height / 2f) - (buttonHeight / 2f);
         
        if (GUI.Button(new Rect( 0, buttonY, Screen.width, buttonHeight ), buttonText))
        {
            Application.LoadLevel(levelToLoad);
        }
    }
}
