/*
 * Holds one character's sprites as inspector fields and packs them into a CharacterInfo record,
 * along with a locked flag derived from a string.
 */
using UnityEngine;

public class ScarlettCharacter : MonoBehaviour {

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
	public Sprite[] armourNoInk;
	public Sprite[] death;





	// Use this for initialization
	void Start () {
	
	}

	public AvailableCharactersControllerScript.CharacterInfo CreateCharacter(string locked)
	{
		// The arrays are assigned by reference, so the record shares the same array objects as
		// this component.
		AvailableCharactersControllerScript.CharacterInfo info = new AvailableCharactersControllerScript.CharacterInfo();

		info.fullInk = this.fullInk;
		info.threeInk = this.threeInk;
		info.twoInk = this.twoInk;
		info.oneInk = this.oneInk;
		info.zeroInk = this.zeroInk;

		info.fullInkBoost = this.fullInkBoost;
		info.threeInkBoost = this.threeInkBoost;
		info.twoInkBoost = this.twoInkBoost;
		info.oneInkBoost = this.oneInkBoost;
		info.zeroInkBoost = this.zeroInkBoost;
	
		info.unlimitedAmmo = this.unlimitedAmmo;
		info.unlimitedAmmoArmour = this.unlimitedAmmoArmour;
		info.armour = this.armour;
		// The armourNoInk set is stored under the record's armourNoAmmo field.
		info.armourNoAmmo = this.armourNoInk;

		info.sprite = this.sprite;
		info.sleeping = this.sleeping;

		// Only the exact, case-sensitive string "Unlocked" unlocks; "unlocked", an empty string or
		// null all yield a locked character.
		if (locked == "Unlocked")
		{
			info.locked = false;				
		}
		else
		{
			info.locked = true;
		}


		return info;
	}
}
