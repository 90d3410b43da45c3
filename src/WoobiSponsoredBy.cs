/*
 * Wraps a sponsored-by record, given either as JSON text or as a Hashtable, with a nested
 * WoobiVideo built from its video entry. Each getter reads the table on every call and calls
 * ToString on the stored value, so a missing key throws. deflate formats the same fields as a
 * multi-line block, or returns empty when no table is held.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System;

/// <summary>
/// Wrapper Class to wrap Everything that's inside SponsoredBy Object received from Android or iOS
/// </summary>
public class WoobiSponsoredBy {
	public string getCampaignId() {
		return jsonObject["campaignId"].ToString();
	}

	public string getName() {
		return jsonObject["name"].ToString();
	}

	public string getServer() {
		return jsonObject["server"].ToString();
	}

	public string getCampaign() {
		return jsonObject["campaign"].ToString();
	}

	public string getCallback() {
		return jsonObject["callback"].ToString();
	}

	public string getAccId() {
		return jsonObject["accId"].ToString();
	}

	public string getDate() {
		return jsonObject["date"].ToString();
	}

	public string getTimestamp() {
		return jsonObject["timestamp"].ToString();
	}

	public WoobiVideo getVideo() 
	{
		return video;
	}

	/// <summary>
	/// Concatenation turns a missing field into an empty value instead of throwing, unlike the
	/// getters.
	/// </summary>
	public string deflate() {
		if(jsonObject == null)
			return string.Empty;
		string json = string.Empty;
		json = "___________________" + WoobiBridge.NEW_LINE;
		json += "Timestamp: " + jsonObject["timestamp"] + WoobiBridge.NEW_LINE;
		json += "Date: " + jsonObject["date"] + WoobiBridge.NEW_LINE;
		json += "accId: " + jsonObject["accId"] + WoobiBridge.NEW_LINE;
		json += "callback: " + jsonObject["callback"] + WoobiBridge.NEW_LINE;
		json += "campaign: " + jsonObject["campaign"] + WoobiBridge.NEW_LINE;
		json += "server: " + jsonObject["server"] + WoobiBridge.NEW_LINE;
		json += "name: " + jsonObject["name"] + WoobiBridge.NEW_LINE;
		json += "campaignId: " + jsonObject["campaignId"] + WoobiBridge.NEW_LINE;			
		json += "___________________" + WoobiBridge.NEW_LINE;
		return json;
	}
	
	
	// We are receiving SponsoredBy object as string,
	// This method will convert the Json Formatted String to Dictionary Object
	//  We will get SponsoredBy details using Getters Above
	public WoobiSponsoredBy(string sponsoredByJson) 
	{	
		// If parsing or a cast fails, the error is logged and swallowed. If the table itself was
		// never set, jsonObject stays null, so deflate returns empty and every getter throws.
		try
		{
			
			jsonObject = (Hashtable)Json.Deserialize(sponsoredByJson);
			
			Hashtable jsonVideo = (Hashtable)jsonObject["video"];
			video = new WoobiVideo(jsonVideo);
		}
		catch(Exception e)
		{
			// parsing issues  
			Debug.LogError("Parsing Issues,");
		}
	}

	/// <summary>
	/// Nothing catches errors here, so a video entry that is not a Hashtable throws to the caller.
	/// A missing video entry yields a video with no table.
	/// </summary>
	public WoobiSponsoredBy(Hashtable sponsoredBy) 
	{
		this.jsonObject = sponsoredBy;
		Hashtable jsonVideo = (Hashtable)sponsoredBy["video"];
		this.video = new WoobiVideo(jsonVideo);
	}

	
	// ----------------------------------
	private Hashtable jsonObject;
    private WoobiVideo video;
}
