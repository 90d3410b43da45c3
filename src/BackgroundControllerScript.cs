using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class controls the scrolling background,
/// repositioning the background strips seamlessly as they leave the screen
/// and increasing the scrolling speed over time.
/// </summary>
public class BackgroundControllerScript : MonoBehaviour
{
    #region Settables in inspector
    /// <summary>
    /// The space in-between the background extents (in world units).
    /// </summary>
    public float backgroundGap = 0.2f;

    /// <summary>
    /// The starting speed of the background.
    /// </summary>
    public float backgroundStartingSpeed = 3.5f;

    /// <summary>
    /// The increase in speed, in world units per incrementIntervalInSeconds seconds.
    /// </summary>
    public float backgroundSpeedIncreasePerInterval = 0.05f;

    /// <summary>
    /// The interval between speed increases, in seconds.
    /// </summary>
    public float incrementIntervalInSeconds = 1.6180339887498948482045868343656f;
    #endregion

    #region Static Backing Cache
    /// <summary>
    /// The current speed at which the background is moving, in world units per second.
    /// </summary>
    private static float _currentSpeed;

    /// <summary>
    /// Applied both to the reported speed and to each strip's own movement in BackgroundScript.
    /// Readers of CurrentBackgroundSpeed therefore stay in step with the strips.
    /// </summary>
    public static float speedMultiplier = 1;

    /// <summary>
    /// Gets, or sets (internal only) the current background speed, in world units per second.
    /// </summary>
    public static float CurrentBackgroundSpeed
    {
        // While disabled this reports 0; OnDisable also disables the strips so they stop too.
        get { return disabled ? 0 : _currentSpeed * speedMultiplier; }
        private set { _currentSpeed = value; }
    }

    /// <summary>
    /// The cached size of the background, in world units.
    /// </summary>
    public static Vector3 backgroundSize;

    /// <summary>
    /// True if the background scrolling functionality is disabled.
    /// </summary>
    public static bool disabled;
    #endregion

    #region Cached references
    /// <summary>
    /// A cache of BackgroundScript components this controller is bound to.
    /// </summary>
    private static List<BackgroundScript> backgrounds;

    /// <summary>
    /// The screen dimensions in world units, x=horizontal (width), y=vertical (height).
    /// </summary>
    private static Vector3 screenSize;
    #endregion

    #region Public State
    /// <summary>
    /// Gets the current speed that the background is scrolling at, as an index of number of times incremented.
    /// </summary>
    public static int CurrentSpeedIndex { get; private set; }

    /// <summary>
    /// Gets the extents of the background, in world coordinates.
    /// </summary>
    public static float PlayAreaXExtents { get; private set; }

    /// <summary>
    /// Gets the page height (in world units) of the background.
    /// </summary>
    public static float PageHeight { get; private set; }

    /// <summary>
    /// Gets the current upper-bounds of the background page, in world coordinates.
    /// </summary>
    public static float NextPageYPosition
    {
        get
        {
            var position = 0.0f;
            // The highest strip; starts at 0, so 0 is returned when no strip is above world y 0.
            foreach (var bg in backgrounds)
            {
                if (bg.transform.position.y > position)
                {
                    position = bg.transform.position.y;
                }
            }

            return position;
        }
    }

    /// <summary>
    /// Places the background strips above the top of the screen, each one a page height
    /// (plus gap) above the previous, offset by indexIncrease pages.
    /// </summary>
    /// <param name="indexIncrease">The number of background page heights to offset the background strip positions by.</param>
    public void ResetBackgroundPositions(float indexIncrease)
    {
        // Assumes exactly three strips, all the same size as strip 0.
        backgroundSize = backgrounds[0].GetComponent<Renderer>().bounds.size;
        screenSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

        var top = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1f, 1f));
        // With page height 10, gap 0.2 and indexIncrease 0, the strips end at screen top +10,
        // +20.2 and +30.4.
        top.y += backgroundSize.y;

        // Resetting positions
        backgrounds[0].transform.position = top;
        backgrounds[1].transform.position = top;
        backgrounds[2].transform.position = top;

        for (var i = 0; i < backgrounds.Count; i++)
        {
            // Each strip is offset one more page plus gap than the one before, so consecutive
            // strips never overlap.
            backgrounds[i].transform.Translate(new Vector3(0,
                backgroundSize.y*(i + indexIncrease) + (i + indexIncrease)*backgroundGap, 0));
        }
    }
    #endregion

    #region Monobehavior overrides
    /// <summary>
    /// When the background controller is enabled, clears the disabled
    /// flag and enables the background strips.
    /// </summary>
    public void OnEnable()
    {
        disabled = false;

        foreach (var backgroundScript in backgrounds)
        {
            backgroundScript.enabled = true;
        }
    }

    /// <summary>
    /// Disables the background scrolling.
    /// </summary>
    public void OnDisable()
    {
        // The static flag makes CurrentBackgroundSpeed read 0 for every reader, not just this
        // controller.
        disabled = true;

        // We pre-instantiate 3 backdrops (3 prefab'd GameObject instances in memory)
        foreach (var backgroundScript in backgrounds)
        {
            // Strips may already be destroyed when this runs, for example on scene unload. Unity's
            // null check skips them.
            if (backgroundScript != null)
            {
                backgroundScript.enabled = false;
            }
        }
    }

    // Use this for initialization
    private void Awake()
    {
        // Instantiates three background prefabs and caches their BackgroundScript components.
        backgrounds = new List<BackgroundScript>();

        // All three strips must exist before ResetBackgroundPositions, which indexes 0 to 2.
        // OnEnable, which runs after Awake, also relies on this list.
        backgrounds.Add(
            (Instantiate(Resources.Load<GameObject>("Background")) as GameObject).GetComponent<BackgroundScript>());
        backgrounds.Add(
            (Instantiate(Resources.Load<GameObject>("Background")) as GameObject).GetComponent<BackgroundScript>());
        backgrounds.Add(
            (Instantiate(Resources.Load<GameObject>("Background")) as GameObject).GetComponent<BackgroundScript>());

        ResetBackgroundPositions(0);

        // The shared static speed is reset to the starting value without the multiplier.
        // BackgroundScript applies the multiplier itself.
        BackgroundScript.scrollingSpeed = backgroundStartingSpeed;
        CurrentBackgroundSpeed = backgroundStartingSpeed;
        CurrentSpeedIndex = 0;

        // extents is half the sprite width, so the play area spans plus and minus this value.
        PlayAreaXExtents = ((SpriteRenderer) (backgrounds[0].GetComponent("SpriteRenderer"))).bounds.extents.x;
        PageHeight = ((SpriteRenderer) (backgrounds[0].GetComponent("SpriteRenderer"))).bounds.size.y;
    }

    /// <summary>
    /// Increments the current background speed gradually and repositions the backgrounds
    /// when they leave the screen to seamlessly continue the background page.
    /// </summary>
    private void Update()
    {
        timeSinceIncrement += Time.deltaTime;

        // Starting at 3.5 with +0.05 about every 1.62 s, the speed is roughly 6.5 after 100 s.
        if (timeSinceIncrement > incrementIntervalInSeconds)
        {
            BackgroundScript.scrollingSpeed += backgroundSpeedIncreasePerInterval;
            CurrentBackgroundSpeed = BackgroundScript.scrollingSpeed;
            CurrentSpeedIndex++;
            // Resetting to 0 drops the frame's leftover time, so increments come slightly later
            // than the interval.
            timeSinceIncrement = 0;
        }


        // A strip recycled in this loop is already at its new height when later strips look for
        // the highest one.
        for (var i = 0; i != backgrounds.Count; i++)
        {
            var back = backgrounds[i];

            // Recycles only a strip whose position is below world y 0 and that no camera renders.
            // Either condition alone leaves it in place.
            if (!(back.transform.position.y < 0) || back.renderer.isVisible) continue;

            // Starting from the strip's own position keeps its x and z; only y changes.
            var maxY = back.transform.position;
            foreach (var background in backgrounds)
            {
                if (background.transform.position.y > maxY.y) maxY.y = background.transform.position.y;
            }
            // For example, with the highest strip at 25, size 10 and gap 0.2, the recycled strip
            // moves to 35.2.
            maxY.y += backgroundSize.y;
            maxY.y += backgroundGap;

            back.transform.position = maxY;
        }
    }

    #endregion

    #region Private variables not yet moved to private region

    //How long the seconds elapsed till we increased the speed?
    private float timeSinceIncrement;

    #endregion
}
