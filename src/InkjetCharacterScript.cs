/*
 * Holds one character's inspector-assigned sprites and copies them into a new
 * AvailableCharactersControllerScript.CharacterInfo. The info gets references to the same arrays,
 * not copies. Animations are grouped by ink level (full, three, two, one, zero), each with a boost
 * variant, plus unlimited ammo, armour, death and a locked flag.
 */
using UnityEngine;

public class InkjetCharacterScript : MonoBehaviour {
	public AvailableCharactersControllerScript.CharacterInfo CreateCharacter(){
		return new AvailableCharactersControllerScript.CharacterInfo () {
			fullInk = fullInk,
			threeInk = threeInk,
			twoInk = twoInk,
			oneInk = oneInk,
			zeroInk = zeroInk,

			fullInkBoost = fullInkBoost,
			threeInkBoost = threeInkBoost,
			twoInkBoost = twoInkBoost,
			oneInkBoost = oneInkBoost,
			zeroInkBoost = zeroInkBoost,

			unlimitedAmmo = unlimitedAmmo,
			unlimitedAmmoArmour = unlimitedAmmoArmour,

			armour = armour,
			armourNoAmmo = armourNoInk,

			locked = locked,
			death = death,

			sprite = sprite,
			sleeping = sleeping
		};
	}
	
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

	
	public bool locked;
	
	// Use this for initialization
	void Start () {
	}
}
