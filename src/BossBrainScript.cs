/*
 * Runs the boss fight. The boss holds 12 health, which the hands and head lower through GotShot,
 * and the health is sorted into three stages that set the attack interval. Every AttackTime
 * seconds Attack picks a random move for the current stage and counts it; every third attack drops
 * an Ammo pickup at a random screen position. Start wires up the head, hands and health bar from
 * child order. Update pins the boss at y 3.5 and cancels the player's unlimited ammo.
 */
using UnityEngine;

public class BossBrainScript : MonoBehaviour {
	private GameObject LeftHand;
	private GameObject RightHand;
	private GameObject Head;
	private GameObject HealthBar;
	
	private BossHandScript LeftHandScript;
	private BossHandScript RightHandScript;
	private BossHeadScript HeadScript;
	private BossHealthBarScript HealthBarScript;
	private PlayerScript playerScript;
	
	private int Health;
	private float TimeSinceAttack;
	private float AttackTime;
	private int NumberOfAttacks;
	
	private Vector3 StartingPoint;
	
	private enum BossHealthState {GREEN,YELLOW,RED};
	private BossHealthState BossHealth;
	
	public void MoveDown() {
		this.transform.position=new Vector3(0,this.transform.position.y-0.05f,0);
	}
	
	public void GotShot() {
		if(HealthBarScript!=null) {
			HealthBarScript.GotShot();
		}
		Health--;
		AdjustHealthStage();
	}
	
	/// <summary>
	/// Health above 7 is GREEN with 3 s between attacks, 4 to 7 is YELLOW with 2.5 s, and 3 or less
	/// is RED with 2 s. Example: the fifth hit takes health from 12 to 7 and switches the stage to
	/// YELLOW.
	/// </summary>
	private void AdjustHealthStage() {
		if (Health>7) {
			BossHealth=BossHealthState.GREEN;
			AttackTime=3; //Let's say 3 seconds?
		}
		if (Health<=7 && Health>3) {
			BossHealth=BossHealthState.YELLOW;
			AttackTime=2.5f; //Let's say 2.5 seconds?
		}
		if (Health<=3) {
			BossHealth=BossHealthState.RED;
			AttackTime=2; //2 seconds?
		}
	}
	
	/// <summary>
	/// rand%3 picks the left hand, the right hand or both; rand 50 gives 2, so both hands prepare.
	/// </summary>
	private void PerformGreenAttack(int rand) {
		switch(rand%3) {
		case 0:
			LeftHandScript.InitiateAttack();
			break;
		case 1:
			RightHandScript.InitiateAttack();
			break;
		case 2:
			LeftHandScript.InitiateAttack();
			RightHandScript.InitiateAttack();
			break;
		}
	}
	
	/// <summary>
	/// rand%4 adds case 3, the head's paper ball attack, to the three hand moves.
	/// </summary>
	private void PerformYellowAttack(int rand) {
		switch(rand%4) {
		case 0:
			LeftHandScript.InitiateAttack();
			break;
		case 1:
			RightHandScript.InitiateAttack();
			break;
		case 2:
			LeftHandScript.InitiateAttack();
			RightHandScript.InitiateAttack();
			break;
		case 3:
			HeadScript.Attack();
			break;
		}
	}
	
	public bool IsDead() {
		return Health<=0;
	}
	
	private void Attack() {
		// The int overload excludes the upper bound, giving 1 to 99. RED reuses the YELLOW moves;
		// only its shorter AttackTime differs.
		int rand=Random.Range(1,100);
		NumberOfAttacks++;
		switch (BossHealth) {
		case BossHealthState.GREEN:
			PerformGreenAttack(rand);			
			break;
		case BossHealthState.YELLOW:
			PerformYellowAttack(rand);
			break;
		case BossHealthState.RED:
			PerformYellowAttack(rand);
			break;
		}		
	}
	
	// Use this for initialization
	void Start () {
		StartingPoint=this.transform.position;
		StartingPoint.y=3.5f;
		BossHealth=BossHealthState.GREEN;
		AttackTime=3;
		Health=12;
		// GetComponentsInChildren lists the boss's own transform first, so children 1 to 4 are
		// taken in hierarchy order as head, left hand, right hand and health bar.
		Transform[] children =  this.gameObject.GetComponentsInChildren<Transform>();
		if (children!=null && children.Length>0) {
			Head = children[1].gameObject;
			LeftHand = children[2].gameObject;
			RightHand = children[3].gameObject;
			HealthBar = children[4].gameObject;
			
			HeadScript = Head.GetComponent<BossHeadScript>();
			LeftHandScript = LeftHand.GetComponent<BossHandScript>();
			RightHandScript = RightHand.GetComponent<BossHandScript>();
			HealthBarScript = HealthBar.GetComponent<BossHealthBarScript>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Any position at or below 3.5 snaps back to StartingPoint, so MoveDown cannot lower the
		// boss past y 3.5.
		if (this.transform.position.y <= 3.5f) {
			this.transform.position=StartingPoint;
		}
		TimeSinceAttack+=Time.deltaTime;
		
		// The player is looked up until found; after that, unlimited ammo is cancelled on every
		// frame while the boss runs.
		if(playerScript==null) {
			playerScript=GameObject.FindObjectOfType(typeof(PlayerScript)) as PlayerScript;
		} else if (playerScript.unlimitedAmmoActive) {
			playerScript.StopUnlimitedAmmo();
		}
		
		if (TimeSinceAttack>=AttackTime) {
			Attack();
			TimeSinceAttack=0;
		}		
		
		if(NumberOfAttacks>=3) {
			GameObject spawn = Instantiate(Resources.Load("Ammo")) as GameObject;
			PositionHelpers.SetRandom2DPositionWithinScreenBounds(spawn);
			NumberOfAttacks=0;
		}
	}
}
