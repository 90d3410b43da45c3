/*
 * Runs the continue prompt shown after the player dies. It plays ContinueGameSprites one per
 * frame, then counts down once per second in its GUIText. A touch that begins on its collider, or
 * the Submit button, continues the run. Continuing sets the player's Revive to 1, takes 5 from
 * PlayerPrefs "coins", refreshes the coin display, sets "Revived", removes the colliding object
 * unless it is tagged Boss, and kills the player. A timeout sets Revive to 2 instead. Player must
 * be assigned before Start, which dereferences it; CollidingObject may stay null.
 */
using System;
using UnityEngine;

public class ContinueGameScript : MonoBehaviour
{
    public Sprite[] ContinueGameSprites;

    private int spriteCounter;

    public GameObject CollidingObject { get; set; }

    public GameObject Player { get; set; }

    /// <summary>
    /// Shown value, lowered once per second. The timeout runs when it drops below zero, so 5, 4, 3,
    /// 2, 1 and 0 each show for about a second.
    /// </summary>
    private int counter = 5;

    private GUIText txtCountdown;

    private float timeSinceTick;

    private SpriteRenderer sr;

    private Touch touchInput;

    private Matrix4x4 matrix;

    float virtualWidth = 1600;
    float virtualHeight = 900;

    private CoinCountScript coinCount;

    private void Start()
    {
        coinCount = GameObject.Find("CoinCount").GetComponent<CoinCountScript>();
        sr = gameObject.GetComponent<SpriteRenderer>();
        timeSinceTick = 0;
        txtCountdown = gameObject.GetComponent<GUIText>();
        if (txtCountdown != null)
        {
            // Centres the countdown horizontally and raises it one tenth of the screen height
            // above the middle.
            txtCountdown.pixelOffset = new Vector2(Screen.width/2, (Screen.height/2) + (Screen.height/10));
        }

        // Maps a 1600x900 virtual layout to the screen, with its origin at the same point as the
        // countdown text.
        matrix = Matrix4x4.TRS(new Vector2(Screen.width / 2, Screen.height / 2 + (Screen.height / 10)), Quaternion.identity,
               new Vector3(Screen.width / virtualWidth, Screen.height / virtualHeight, 1));

        GUI.matrix = matrix;

        // Integer division: a 1920x1080 screen gives 1080 / 25 = 43.
        guiText.fontSize = Mathf.Min(Screen.height, Screen.width) / 25;
        Player.GetComponent<PlayerScript>().IsContinueDisplayed = true;
    }

    private void ContinueGame()
    {
        Player.GetComponent<PlayerScript>().Revive = 1;
        var coins = PlayerPrefs.GetInt("coins");
        // Takes 5 from the stored balance. ForceUpdate then refreshes the display from IAP.
        PlayerPrefs.SetInt("coins", coins - 5);
        coinCount.ForceUpdate();

        PlayerPrefs.SetInt("Revived", 1);
        // Objects tagged Boss are never destroyed here.
        if (CollidingObject != null && !CollidingObject.tag.Contains("Boss"))
            Destroy(CollidingObject);
        Player.GetComponent<PlayerScript>().IsContinueDisplayed = false;

        // Both outcomes call Kill. Only the Revive value set beforehand differs: 1 for continue, 2
        // for timeout.
        Player.GetComponent<PlayerScript>().Kill();
        Destroy(gameObject);
    }

    private void Update()
    {
        if (sr != null)
        {
            // The intro plays one sprite per rendered frame, and the collider is resized to each
            // sprite so the tap area matches the final frame.
            if (spriteCounter < ContinueGameSprites.Length)
            {
                sr.sprite = ContinueGameSprites[spriteCounter];
                spriteCounter++;
                gameObject.GetComponent<BoxCollider2D>().size = sr.bounds.size;
            }
            else
            {
                if (txtCountdown != null)
                {
                    if (Input.touchCount > 0)
                    {
                        touchInput = Input.GetTouch(0);
                        //Create a vector with finger positions
                        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                        Vector2 touchPos = new Vector2(worldPoint.x, worldPoint.y);

                        //Perform the mouse action             
                        if (gameObject.GetComponent<BoxCollider2D>() == Physics2D.OverlapPoint(touchPos))
                        {
                            if (Input.GetTouch(0).phase == TouchPhase.Began)
                            {
                                ContinueGame();
                                return;
                            }
                        }
                    }

                    if (Input.GetButton("Submit"))
                    {
                        ContinueGame();
                    }

                    txtCountdown.text = counter.ToString();

                    timeSinceTick += Time.deltaTime;
                    // The timer resets to zero instead of carrying the remainder, so each tick
                    // lasts at least one second.
                    if (timeSinceTick >= 1)
                    {
                        counter--;
                        timeSinceTick = 0;

                        if (counter < 0)
                        {
                            var ps = Player.GetComponent<PlayerScript>();
                            if (ps != null)
                            {
                                ps.Revive = 2;
                                ps.IsContinueDisplayed = false;
                                ps.Kill();
                            }

                            Destroy(gameObject);
                        }
                    }
                }
            }
        }
    }
}
