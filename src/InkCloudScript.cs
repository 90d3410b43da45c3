/*
 * Plays inkCloudSprites once, at one frame per 0.1 s, and then destroys its object.
 */
using UnityEngine;

public class InkCloudScript : MonoBehaviour
{
    public Sprite[] inkCloudSprites;
    private int spriteIndex = 0;
    private SpriteRenderer sr;
    private Vector3 bounds;

    void Start()
    {
        sr = gameObject.GetComponent<SpriteRenderer>();
        bounds = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0));
    }

    private float timePassed;

    void Update()
    {
        if (sr != null)
        {
            // Each sprite stays for at least 0.1 s of accumulated time. After the last one, the
            // next Update destroys the object; an empty array destroys it on the first Update.
            if (spriteIndex < inkCloudSprites.Length)
            {
                sr.sprite = inkCloudSprites[spriteIndex];
                timePassed += Time.deltaTime;
                if (timePassed >= 0.1f)
                {
                    spriteIndex++;
                    timePassed = 0;
                }
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
