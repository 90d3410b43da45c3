using UnityEngine;
using System.Collections;
using MiniJSON;

/// <summary>
/// Wrapper class for video, Houses all the variables inside video,
/// This is accessed from Sponsored By object
/// </summary>
public class WoobiVideo
{
    private Hashtable jsonObject;
	
    // We are receiving Video  as Dictionary,  Below lines translates to putting items in dictionary to Structured Members  .
	public WoobiVideo(Hashtable hashtable) 
	{
		this.jsonObject = hashtable;
	}

	public string getMediaTypeOrientation() {
		return jsonObject["mediaTypeOrientation"].ToString();
	}

	public string getVideoUrl() {
		return jsonObject["videoUrl"].ToString();
	}
}
