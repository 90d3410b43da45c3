/*
 * Attack drops a PaperBall at a random on-screen position. Update keeps the head upright and
 * returns it to y 3.5 if it sinks to -1.55 or lower. Ink bullet hits count as shots on the brain
 * once the boss has been found by tag.
 */
using UnityEngine;

public class BossHeadScript : MonoBehaviour {
	private GameObject Boss;
	private BossBrainScript BossBrain;
	private Vector3 StartingPosition;
	
	public void Attack() {
		GameObject spawn = (GameObject) Instantiate (Resources.Load ("PaperBall"));
		PositionHelpers.SetRandom2DPositionWithinScreenBounds(spawn);
	}
	
	// Use this for initialization
	void Start () {
		Boss=GameObject.FindGameObjectWithTag("Boss");
		if (Boss!=null) {
			BossBrain = Boss.GetComponent<BossBrainScript>();
		}
		StartingPosition=this.transform.position;
		StartingPosition.y=3.5f;		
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
		if(this.transform.position.y<=-1.55f) {
			this.transform.position=StartingPosition;
		}
	}
	
	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.tag.Contains("InkBullet")) {
			if (BossBrain!=null) {
				BossBrain.GotShot();
			}			
			collider.GetComponent<InkBulletScript>().Explode(this.gameObject.tag,false);	
		}
	}
}
