/*
 * A tappable texture that loads MainScene on tap. It is drawn at half its size scaled to a 1080
 * height, centred horizontally and shifted down by height / 7.75, about 139 px at 1080.
 */
using UnityEngine;

public class PlayButtonScript : TappableTextureScript
{
    protected override Vector2 GetSize()
    {
        return new Vector2(currentImage.width * (Screen.height / 1080f), currentImage.height * (Screen.height/1080f));
    }

    protected override Rect GetRect()
    {
        var width = GetSize().x * 0.5f;
        var height = GetSize().y *0.5f;
        return new Rect(Screen.width / 2f - width / 2, (Screen.height / 2f) - height / 2 + (Screen.height / 7.75f),
            width, height);
    }

    protected override void OnTap()
    {
        Application.LoadLevel("MainScene");
    }
}
