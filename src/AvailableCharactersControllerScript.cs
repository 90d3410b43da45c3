/*
 * Holds the playable character roster. Each CharacterInfo bundles one character's sprite sets and
 * locked flag. GetAvailableCharacters fills AvailableCharacters from the sibling
 * InkjetCharacterScript and ScarlettCharacter components. UnlockCharacter stores the Scarlett
 * unlock in PlayerPrefs and reloads the SplashScreen level.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvailableCharactersControllerScript : MonoBehaviour
{
	public struct CharacterInfo
	{
		public Sprite sprite;
		public Sprite sleeping;
		public Sprite[] fullInk;
		public Sprite[] threeInk;
		public Sprite[] twoInk;
		public Sprite[] oneInk;
		public Sprite[] zeroInk;
		public Sprite[] fullInkBoost;
		public Sprite[] threeInkBoost;
		public Sprite[] twoInkBoost;
		public Sprite[] oneInkBoost;
		public Sprite[] zeroInkBoost;
		public Sprite[] unlimitedAmmo;
		public Sprite[] unlimitedAmmoArmour;
		public Sprite[] armour;
		public Sprite[] armourNoAmmo;
		public Sprite[] death;
		public bool locked;
	}
	
    [SerializeField]
	public CharacterInfo[] Characters{ get; set; }
	
	public List<CharacterInfo> AvailableCharacters = new List<CharacterInfo>();
	public Sprite[] characters;

    public void UnlockCharacter()
    {
		PlayerPrefs.SetString("scarlettState", "Unlocked");
		// The state is written first, so the character created here is built from the Unlocked
		// value read back from PlayerPrefs.
		AvailableCharacters.Add(this.GetComponent<ScarlettCharacter>().CreateCharacter(PlayerPrefs.GetString("scarlettState")));
		PlayerPrefs.SetInt("unlockedCharacterSplash", 1);
		PlayerPrefs.SetInt("SelectedCharacter", 1);
		Application.LoadLevel("SplashScreen");
    }
	
	/// <summary>
	/// Each call appends Inkjet and then Scarlett again, so repeated calls keep growing
	/// AvailableCharacters before it is copied to an array.
	/// </summary>
	public CharacterInfo[] GetAvailableCharacters()
	{
		//Add Inkjet
		AvailableCharacters.Add(this.GetComponent<InkjetCharacterScript>().CreateCharacter());
		
		//Add Scarlett
		AvailableCharacters.Add(this.GetComponent<ScarlettCharacter>().CreateCharacter(PlayerPrefs.GetString("scarlettState")));
		
		return AvailableCharacters.ToArray();
	}
}
