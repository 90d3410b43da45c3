/*
 * Draws a string of digits as a row of sprite objects. SetText destroys the previous digits, then
 * instantiates a "TransformableSprite" child per character. Each child gets its digit sprite and
 * is placed right after the one before, using the rendered width.
 */
using UnityEngine;
using System.Collections.Generic;

public class NumericSpriteTextScript : MonoBehaviour {
	public Sprite[] digits;
	private List<GameObject> letters;

	public void Awake(){
		// digits is indexed by digit value, so it needs exactly 10 entries; a wrong count is only
		// logged.
		if (digits.Length != 10)
		{
			Debug.LogError("Number of digits available does not equal 10");
		}

		letters = new List<GameObject>();
	}

	public void SetText(string text)
	{
		float xOffset = 0;

		// The digits of the last text make way for the new ones.
		foreach (var oldLetter in letters)
		{
			Destroy(oldLetter);
		}
		letters.Clear();

        foreach (var letter in text)
        {
			var guiLetter = Instantiate(Resources.Load("TransformableSprite")) as GameObject;
			if (guiLetter == null)
			{
				Debug.LogError("guiLetter is null!");
			}
		
			guiLetter.transform.parent = transform;
			guiLetter.transform.localPosition = new Vector3(0,0,1);
			// For "42", the 4 sits at x 0 and the 2 is shifted by the 4's rendered width.
			guiLetter.transform.Translate(new Vector3(xOffset, 0, 0));

			(guiLetter.renderer as SpriteRenderer).sprite = digits[int.Parse(letter.ToString())];
			guiLetter.renderer.sortingLayerName = "GUI";
			
			letters.Add(guiLetter);
			
			xOffset += guiLetter.renderer.bounds.size.x;
		}
	}
}
