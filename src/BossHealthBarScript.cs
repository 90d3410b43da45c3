using UnityEngine;

/// <summary>
/// Each shot slides the green bar by GreenBarMovement, so its size should be the bar length divided
/// by the boss's 12 health.
/// </summary>
public class BossHealthBarScript : MonoBehaviour {
	private GameObject GreenBackground;
	private GameObject RedBackground;
	
	public Vector3 GreenBarMovement;

	// Use this for initialization
	void Start () {
		// Looked up by scene name, so only one object of each name should exist.
		GreenBackground=GameObject.Find("GreenBackground");
		RedBackground=GameObject.Find("RedBackground");
	}
	
	public void GotShot() {
		if (GreenBackground!=null){
			GreenBackground.transform.Translate(GreenBarMovement);
		}	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
