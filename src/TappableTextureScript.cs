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

    void Update()
    {
        // The depressed image shows until the delay has run out.
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            currentImage = normalImage;
        }
    }

    void OnGUI()
    {
        // A tap while the delay of the last one runs is ignored.
        tapped = GUI.Button(GetRect(), currentImage, guiStyle) && timeLeft <= 0;
        if (tapped)
        {
            PreOnTap();
            OnTap();
        }
    }
}
