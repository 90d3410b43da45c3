/*
 * Moves one background strip down every frame by the static scrollingSpeed times the controller's
 * speedMultiplier, and shows a randomly chosen sprite from whichever sprite set it is given.
 */
using UnityEngine;

public class BackgroundScript : MonoBehaviour
{
    private SpriteRenderer sr;
    public static float scrollingSpeed;

    public Sprite[] backgroundSprites;
	public Sprite[] rombieRaveSprites;
	private Sprite[] currentSpritesGlobal;
	
    public void SetSprite(Sprite[] currentSprites){
		//If we are trying to set a different set of sprites
		if(currentSpritesGlobal != currentSprites){
	        sr = GetComponent<SpriteRenderer>();
			if (currentSprites != null)
			{
				int randomIndex = Random.Range(0, currentSprites.Length);
				sr.sprite = currentSprites[randomIndex];
			}
			else
			{
				sr.sprite = null;
			}
			
			currentSpritesGlobal = currentSprites;
		}
    }

    private string previousEvent = string.Empty;

    private void Start()
    {
		SetSprite(currentSpritesGlobal);
    }

    // Update is called once per frame
    private void Update()
    {
        transform.Translate(new Vector3(0, -(scrollingSpeed * BackgroundControllerScript.speedMultiplier) * Time.deltaTime, 0));
    }
}
