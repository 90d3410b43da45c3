/*
 * Game-state entry for the boss fight. Invoke spawns the boss at y 7.35 and lowers it 0.05 on each
 * later call until it reaches 3.55. IsFinished reports the boss's death and Reset destroys it.
 * Update re-finds a boss by tag whenever the field is empty.
 */
using UnityEngine;

public class BossEventScript : MonoBehaviour, GameStateControllerScript.IGameStateScript {
	private GameObject Boss;
	private BossBrainScript bossBrain;	

	public string ScriptName { 
		get {
			return "Boss";
		}
	}
		
	public void Init() {
	}
	
	public void Invoke() {
		if (Boss==null) {
			Boss=Instantiate(Resources.Load("Boss"),new Vector3(0,7.35f,0),Quaternion.identity) as GameObject;
			bossBrain=Boss.GetComponent<BossBrainScript>();
		} else if (Boss.transform.position.y>3.55) {
			bossBrain.MoveDown();
		}
	}
	
	public void Reset() {
		Destroy(Boss);
		Boss=null;
		bossBrain=null;
	}
	
	public bool IsFinished { 
		get {
			if (bossBrain!=null) {
				return bossBrain.IsDead();
			}
			return false;
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Boss==null) {
			Boss=GameObject.FindGameObjectWithTag("Boss");
		}
		if (Boss!=null) {
			bossBrain=Boss.GetComponent<BossBrainScript>();
		}
	}
}
