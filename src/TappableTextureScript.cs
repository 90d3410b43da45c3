using UnityEngine;

public abstract class TappableTextureScript : MonoBehaviour {

    //image to be drawn
    public Texture2D normalImage;
    public Texture2D depressedImage;

    //Style of the button to be drawn 
    public GUIStyle guiStyle;

    //How many seconds to ignore double checking
    public float secondsDelayOnTap;

    float timeLeft;
    bool tapped;

    protected Texture2D currentImage;

    // Use this for initialization
    void Awake()
    {
        currentImage = normalImage;
    }

    abstract protected Vector2 GetSize();

    abstract protected Rect GetRect();

    void PreOnTap()
    {
        timeLeft = secondsDelayOnTap;
        currentImage = depressedImage;
    }

    abstract protected void OnTap();

    void OnGUI()
    {
        // While timeLeft is positive the button counts as tapped every frame, so OnTap repeats;
        // timeLeft is never reduced in this class.
        tapped = GUI.Button(GetRect(), currentImage, guiStyle) || timeLeft > 0;
        if (tapped)
        {
            PreOnTap();
            OnTap();
        }
    }
}
