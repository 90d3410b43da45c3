/*
 * Turns this sprite into a tappable ad button. On a tap it asks WoobiBridge to show a sponsored
 * offer, and when the app resumes from pause it fetches earned points and adds them to the coins
 * in PlayerPrefs. A per-player client id is generated once and saved in PlayerPrefs so that later
 * sessions reuse it. Awake has to run before taps or resumes, because it sets that id, wires the
 * tap callback and calls WoobiBridge.Init.
 */
using UnityEngine;
using System;
using System.Text;

public class WoobiAdsScript : MonoBehaviour {
	
	private string ClientID = string.Empty;
	private SpriteRenderer sr;
	private CoinCountScript coinCount;
	private bool IsPausedNow;
	private bool IsPausedPrev;
	private bool HasCounted;
	
	private string RandomClientID()
	{
		StringBuilder randomString = new StringBuilder();
		string alpha = "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890";
		
		
		int index;
		for (int i=0; i<8; i++)
		{
			index = UnityEngine.Random.Range(0, alpha.Length);
			// At even positions, indexes up to 26 are lowercased. Index 26 is the digit 1, which
			// ToLower leaves unchanged, and odd positions stay uppercase.
			if (index <= 26 && i % 2 == 0)
				randomString.Append(alpha[index].ToString().ToLower());
			else
				randomString.Append(alpha[index]);
		}
		
		
		return randomString.ToString();
	}
	
	void Awake()
	{
		// The scene needs an object named CoinCount with a CoinCountScript and a GUIText. Its text
		// is hidden here.
		coinCount = GameObject.Find ("CoinCount").GetComponent<CoinCountScript>();
		coinCount.GetComponent<GUIText>().enabled = false;
		
		BoxCollider2D boxCollider = this.GetComponent<BoxCollider2D>();
		boxCollider.transform.parent = this.transform;
		// The collider is sized to the sprite's rendered bounds so that the whole visible image
		// can be tapped.
		boxCollider.size = this.GetComponent<SpriteRenderer>().bounds.size;
		
		TappableCollider2DScript tappable = this.GetComponent<TappableCollider2DScript>();
		tappable.transform.parent = this.transform;
		tappable.OnTouchDownCallback = this.TapWoobiAd;
		
		
		// GetString returns an empty string for a missing key, so only the first run generates and
		// saves an id.
		if (PlayerPrefs.GetString ("PlayerClientID") == string.Empty)
		{
			ClientID = RandomClientID();
			PlayerPrefs.SetString("PlayerClientID", ClientID);
		}
		else
		{
			ClientID = PlayerPrefs.GetString("PlayerClientID");
		}
		
		IsPausedNow = false;
		IsPausedPrev = false;
		HasCounted = false;
		
		WoobiBridge.Init ();
	}
	
	
	public void TapWoobiAd()
	{
		try 
		{
			WoobiBridge.GetAndShowSponsoredBy("YOUR_WOOBI_APP_ID", ClientID);
		}
		
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}
	
	void OnApplicationPause(bool pause)
	{
		Debug.Log ("Paused: "+pause);
		try
		{
			
			// Points are fetched only on resume (pause is false), not when the app goes to the
			// background.
			if (pause == false)
			{
				WoobiBridge.getPoints("YOUR_WOOBI_APP_ID", ClientID, "YOUR_WOOBI_SECRET_KEY",
				                      delegate(String error)
				                      {
					Debug.Log (error);
				}, delegate(double points)
				                      {
					// Convert.ToInt32 rounds the double points to the nearest integer, so 7.6
					// becomes 8 before it is added to the stored coins.
					PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+Convert.ToInt32(points));
				});
			}
			
		}
		
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}
	
}
