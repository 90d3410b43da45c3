/*
 * Drives one boss hand through WAITING, PREPARING and ATTACKING. The brain's InitiateAttack starts
 * a 2 second wind-up. The hand then falls at ySpeedMultiplier times the background speed until its
 * renderer is no longer visible, and ReturnHand puts it back at y 2.5. Player contact is handled
 * the same way as an enemy hit. An ink bullet resets the hand and reports the hit to the brain.
 */
using UnityEngine;

public class BossHandScript : MonoBehaviour {
	public enum BossHandStatus {WAITING, PREPARING, ATTACKING};
	
	private BossBrainScript BossBrain;
	private GameObject Boss;
	
	public float ySpeedMultiplier;
	private Vector3 StartingPoint;
	private BossHandStatus bossHandStatus;
	
	private float TimePreparing;
	
	public BossHandStatus HandStatus {
		get {
			return bossHandStatus;
		}
		set {
			bossHandStatus=value;
		}
	}
	
	
	/// <summary>
	/// Calls while preparing or attacking are ignored, so an attack cannot restart mid-swing.
	/// </summary>
	public void InitiateAttack() {
		if (bossHandStatus == BossHandStatus.WAITING) {
			bossHandStatus=BossHandStatus.PREPARING;
		}
	}
	
	public void ReturnHand() {
		this.transform.position=StartingPoint;
		TimePreparing=0;
		bossHandStatus = BossHandStatus.WAITING;
	}
	
	private void Attack() {
		Vector3 shift = new Vector3();            
		shift.x = 0;
		shift.y = - ( ySpeedMultiplier * BackgroundControllerScript.CurrentBackgroundSpeed);
		shift.z = 0.0f;
		shift *= Time.deltaTime;
		transform.Translate(shift);			
	}
	
	// Use this for initialization
	void Start () {
		StartingPoint=this.transform.position;
		// Keeps the scene x and z but returns the hand to y 2.5.
		StartingPoint.y=2.5f;
		bossHandStatus=BossHandStatus.WAITING;
		TimePreparing=0;
		Boss=GameObject.FindGameObjectWithTag("Boss");
		if (Boss!=null) {
			BossBrain = Boss.GetComponent<BossBrainScript>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Boss==null) {
			Boss=GameObject.FindGameObjectWithTag("Boss");
		}
		if (BossBrain==null && Boss!=null) {
			BossBrain = Boss.GetComponent<BossBrainScript>();
		}
		this.transform.rotation=Quaternion.identity;
		if (bossHandStatus==BossHandStatus.WAITING || bossHandStatus == BossHandStatus.PREPARING) {
			// A waiting or preparing hand found at or below -1.1 is put back at its start.
			if(this.transform.position.y<=-1.1f) {
				this.transform.position=StartingPoint;
			}
		}
		
		if (bossHandStatus==BossHandStatus.PREPARING) {
			TimePreparing+=Time.deltaTime;
			if (TimePreparing>=2) {
				bossHandStatus=BossHandStatus.ATTACKING;
			}
		}else if (bossHandStatus==BossHandStatus.ATTACKING) {
			Attack();
			// The hand returns once no camera renders it.
			if (!this.renderer.isVisible) {
				ReturnHand();
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.tag.Contains("Player")) {
			if (collider.GetComponent<PlayerScript>().armorActive) {
				collider.gameObject.GetComponent<PlayerScript>().Kill();
			} else {
				// Same rule as enemy contact: 5 coins and no earlier revive open the continue
				// prompt with the game controllers disabled; otherwise Revive becomes 2 and the
				// player is killed.
				if(PlayerPrefs.GetInt("coins") >= 5 & PlayerPrefs.GetInt("Revived") == 0) {
				GameObject.Find("BackgroundController").GetComponent<BackgroundControllerScript>().enabled = false;
				GameObject.Find("ScoreController").GetComponent<ScoreControllerScript>().enabled = false;
				GameObject.Find("GameStateController").GetComponent<GameStateControllerScript>().enabled = false;
				GameObject spriteObject = (GameObject)Instantiate (Resources.Load ("ContinueGame"), new Vector3 (0, 0, 0), Quaternion.identity);
				spriteObject.GetComponent<ContinueGameScript>().Player = collider.gameObject;
				spriteObject.GetComponent<ContinueGameScript>().CollidingObject = this.gameObject;
				} else {
					collider.gameObject.GetComponent<PlayerScript>().Revive = 2;
					collider.gameObject.GetComponent<PlayerScript>().Kill();
				}
			}
		} else if (collider.tag.Contains("InkBullet")) {
			// The hit resets the hand to WAITING at its start point before the check below, so
			// each bullet hit counts as one shot whenever a brain is present.
			this.transform.position=StartingPoint;
			TimePreparing=0;
			bossHandStatus=BossHandStatus.WAITING;
			if (bossHandStatus!=BossHandStatus.ATTACKING && BossBrain!=null) {
				BossBrain.GotShot();
			}			
			collider.GetComponent<InkBulletScript>().Explode(this.gameObject.tag,false);
		}
	}	
}
