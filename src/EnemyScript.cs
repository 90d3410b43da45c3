/*
 * Runs a basic enemy that falls 0.075 units per frame. It is destroyed once it leaves view after
 * having been visible, or when an ink bullet hits it, which adds 10 points. Touching the Player
 * kills the player and reloads the current level.
 */
using UnityEngine;
public class EnemyScript : MonoBehaviour
{
    private ScoreControllerScript scoreController;

    private Vector3 currentVelocity;

    private readonly Vector3 startingVelocity = new Vector3(0.0f, -0.075f, 0.0f);

    private bool dead;

    private bool wasEverVisible;

    void Awake()
    {
        scoreController = GameObject.Find("ScoreController").GetComponent<ScoreControllerScript>() ;

        currentVelocity = startingVelocity;

        dead = false;
        wasEverVisible = false;
    }

    void Update()
    {
        if (!IsDead())
        {
            // The dead flag set here is acted on next frame, when IsDead reports it and the object
            // is destroyed.
            if (!renderer.isVisible && wasEverVisible)
            {
                dead = true;
            }
            else
            {
                transform.Translate(currentVelocity);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<PlayerScript>().Kill();
            Destroy(gameObject);
            Application.LoadLevel(Application.loadedLevelName);
        }
    }

    public void OnHitByInkBullet()
    {
        scoreController.ChangeScore(10);

        dead = true;
        wasEverVisible = true;
        Destroy(gameObject);
    }

    /// <summary>
    /// Stays false until the enemy has appeared on screen once, so enemies spawned outside the view
    /// are not culled before they enter.
    /// </summary>
    public bool IsDead()
    {
        if (wasEverVisible)
            return dead;
        else
            return false;
    }

    void OnBecameVisible()
    {
        dead = false;
        wasEverVisible = true;
    }
}
