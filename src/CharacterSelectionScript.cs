/*
 * Runs a sliding character-selection carousel. A horizontal drag on the attached tappable collider
 * picks a slide direction, and Update moves the sprite until it leaves the view. It then moves the
 * sprite to the opposite edge, steps to the previous or next character, and snaps back to its
 * starting position once it crosses x = 0. The Animating property turns this component on only
 * while a slide runs and hides the LockedOrPlay control meanwhile. Every change of
 * CurrentSpriteIndex applies that character and saves it in PlayerPrefs, so Awake must look up its
 * scene objects before it sets the index.
 */
using UnityEngine;
// ReSharper disable StringLiteralTypo

public class CharacterSelectionScript : MonoBehaviour
{
    public float xMoveSpeed;

    /// <summary>
    /// Signed step applied by Update on each frame. OnDrag sets it to -1 or 1, and it keeps that
    /// value after the slide stops.
    /// </summary>
    private float realXMoveSpeed;

    private LockedOrPlayScript lockedOrPlayScript;
    private AvailableCharactersControllerScript availableCharactersControllerScript;
    private SpriteRenderer spriteRenderer;

    private Vector3 startingPosition;

    /// <summary>
    /// True from the moment the sprite is repositioned off-screen until it comes back past x = 0.
    /// It stops a second wrap while the sprite is still invisible at the far edge.
    /// </summary>
    private bool hasWrapped;


    public AudioClip MainMenuAudioClip;
    private AudioSource MainMenuAudioSource;

    private bool _animating;


    private int _currentSpriteIndex;

    public Sprite lockedSprite;

    private AvailableCharactersControllerScript.CharacterInfo[] possibleCharacters;

    private PlayerScript character;

    /// <summary>
    /// Setting this also sets enabled, so Update runs only during a slide, and the lock/play
    /// control is hidden for that time.
    /// </summary>
    private bool Animating
    {
        get { return _animating; }
        set
        {
            enabled = value;
            if (value)
            {
                lockedOrPlayScript.Hide();
            }
            else
            {
                lockedOrPlayScript.Show();
            }
            _animating = value;
        }
    }
    /// <summary>
    /// The setter applies and saves the character before storing the index, so the ++ and -- in the
    /// wrap helpers also update the sprites and PlayerPrefs.
    /// </summary>
    private int CurrentSpriteIndex
    {
        get { return _currentSpriteIndex; }
        set
        {
            SetCharacter(value);
            _currentSpriteIndex = value;
        }
    }

    /// <summary>
    /// Adds a new AudioSource component on each call, with autoplay off and effects, listener
    /// effects and reverb zones bypassed.
    /// </summary>
    private void CreateAudioSource(out AudioSource target, AudioClip clip, bool loop)
    {
        target = gameObject.AddComponent<AudioSource>();
        target.clip = clip;
        target.loop = loop;
        target.playOnAwake = false;
        target.bypassEffects = true;
        target.bypassListenerEffects = true;
        target.bypassReverbZones = true;
    }

    private void SetupAudio()
    {
        CreateAudioSource(out MainMenuAudioSource, MainMenuAudioClip, true);
    }

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        SetupAudio();
        // The main menu clip loops from the moment the selection screen wakes.
        MainMenuAudioSource.Play();
        var cc = GetComponent<TappableCollider2DScript>();
        // Drags start a slide. A touch-up does nothing because OnTouchUp is empty.
        cc.OnDragCallback = OnDrag;
        cc.OnTouchUpCallback = OnTouchUp;

        // The rest position that a finished slide snaps back to. Its y and z are also kept when
        // the sprite wraps.
        startingPosition = transform.position;
        lockedOrPlayScript = GameObject.Find("LockedOrPlay").GetComponent<LockedOrPlayScript>();
        availableCharactersControllerScript =
            GameObject.Find("AvailableCharactersController").GetComponent<AvailableCharactersControllerScript>();
        possibleCharacters = availableCharactersControllerScript.GetAvailableCharacters();

        character = GameObject.Find("CurrentCharacter").GetComponent<PlayerScript>();

        var blockingBounds = GetComponent<BoxCollider2D>();
        blockingBounds.transform.parent = transform;
        // Raises the drag area by 1.5 units and makes it as wide as the PlayerCharacterBar sprite
        // and 3 units tall, so a drag anywhere along the bar is caught.
        blockingBounds.center = new Vector2(blockingBounds.center.x, blockingBounds.center.y + 1.5f);
        blockingBounds.size = new Vector2( GameObject.Find("PlayerCharacterBar").GetComponent<SpriteRenderer>().bounds.size.x,
            3f);

        // PlayerPrefs.GetInt gives 0 when the key is absent, so a first run shows the first
        // character. The stored index must lie within possibleCharacters.
        CurrentSpriteIndex = PlayerPrefs.GetInt("SelectedCharacter");
        // Starts at rest: the component is disabled and the lock/play control is shown until the
        // first drag.
        Animating = false;
    }

    private void OnDrag(TappableCollider2DScript.DragDirection direction)
    {
        // Calling this during a slide only sets the direction again. Any direction other than LEFT
        // or RIGHT keeps the previous speed.
        Animating = true;
        switch (direction)
        {
            case TappableCollider2DScript.DragDirection.LEFT:
                realXMoveSpeed = -1;
                break;
            case TappableCollider2DScript.DragDirection.RIGHT:
                realXMoveSpeed = 1;
                break;
        }
    }

    private void OnTouchUp()
    {
    }

    /// <summary>
    /// Copies every ink and boost sprite set and the armour variants of the chosen entry to the
    /// PlayerScript on CurrentCharacter.
    /// </summary>
    public void SetCharacterSprites(int index)
    {
        character.FullInk = possibleCharacters[index].fullInk;
        character.ThreeInk = possibleCharacters[index].threeInk;
        character.TwoInk = possibleCharacters[index].twoInk;
        character.OneInk = possibleCharacters[index].oneInk;
        character.ZeroInk = possibleCharacters[index].zeroInk;
        character.BoostFullInk = possibleCharacters[index].fullInkBoost;
        character.BoostThreeInk = possibleCharacters[index].threeInkBoost;
        character.BoostTwoInk = possibleCharacters[index].twoInkBoost;
        character.BoostOneInk = possibleCharacters[index].oneInkBoost;
        character.BoostZeroInk = possibleCharacters[index].zeroInkBoost;
        character.Armor = possibleCharacters[index].armour;
        character.ArmorUnlimitedAmmo = possibleCharacters[index].unlimitedAmmoArmour;
        character.UnlimitedAmmo = possibleCharacters[index].unlimitedAmmo;
        character.ArmorNoInk = possibleCharacters[index].armourNoAmmo;
    }

    private void SetCharacter(int index)
    {
        // A locked entry shows lockedSprite and leaves the player's sprites unchanged. Its index
        // is still saved, and its locked flag is still passed to LockedOrPlay.
        if (possibleCharacters[index].locked)
        {
            spriteRenderer.sprite = lockedSprite;
        }
        else
        {
            spriteRenderer.sprite = possibleCharacters[index].sleeping;
            SetCharacterSprites(index);
        }

        lockedOrPlayScript.Locked = possibleCharacters[index].locked;

        PlayerPrefs.SetInt("SelectedCharacter", index);
    }

    private void SetPreviousCharacter()
    {
        // Wraps around: with 4 characters, the one before index 0 is index 3.
        if (CurrentSpriteIndex == 0)
        {
            CurrentSpriteIndex = possibleCharacters.Length - 1;
        }
        else
        {
            CurrentSpriteIndex--;
        }
    }

    private void SetNextCharacter()
    {
        // Wraps around: with 4 characters, the one after index 3 is index 0.
        if (CurrentSpriteIndex == possibleCharacters.Length - 1)
        {
            CurrentSpriteIndex = 0;
        }
        else
        {
            CurrentSpriteIndex++;
        }
    }

    private void Update()
    {
        // Moves one world unit per frame with no deltaTime scaling, so the slide speed follows the
        // frame rate.
        transform.Translate(new Vector3(realXMoveSpeed, 0.0f, 0.0f));

        if (!renderer.isVisible && !hasWrapped)
        {
            hasWrapped = true;
            // Puts the sprite half its width beyond the right edge of the view. For example, an
            // edge at x = 5 and a width of 2 give x = 6. A rightward slide negates this to -6 and
            // enters from the left with the previous character. A leftward slide enters from the
            // right with the next character.
            var newX = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0)).x + (renderer.bounds.size.x / 2.0f);
            if (realXMoveSpeed > 0)
            {
                SetPreviousCharacter();
                newX = -newX;
            }
            else
            {
                SetNextCharacter();
            }
            transform.position = new Vector3(newX, startingPosition.y, startingPosition.z);

            SetCharacter(CurrentSpriteIndex);
        }
        else
        {
            // After a wrap, the slide ends when the sprite crosses x = 0 in its direction of
            // travel. It then snaps to startingPosition, disables the component and clears
            // hasWrapped for the next drag.
            if (hasWrapped)
            {
                if (realXMoveSpeed > 0)
                {
                    if (transform.position.x > 0.0f)
                    {
                        Animating = false;
                        transform.position = startingPosition;
                        hasWrapped = false;
                    }
                }
                else
                {
                    if (transform.position.x < 0.0f)
                    {
                        Animating = false;
                        transform.position = startingPosition;
                        hasWrapped = false;
                    }
                }
            }
        }
    }
}
