// Stand-in for the Woobi SDK's Android side: an ad network with no offers and no points to give.
// Init raises onInitialized; offers and popups raise show then close; counts and points are 0; a
// fetched ad is not successful; GetSponsoredBy answers a campaign record built from the request;
// the other calls print what they were asked. Events and answers arrive on the next frame.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static class WoobiAndroidAccess
{
	private static void Asked(string call, params object[] args) { Debug.Log("Woobi: " + call + "(" + string.Join(", ", args) + ")"); }

	public static void Init() { WoobiEventListener.Initialized(); }
	public static void Init(string parent) { WoobiEventListener.Initialized(); }
	public static void Init(string functionName, GameObject listener) { WoobiEventListener.Initialized(); }

	public static WoobiAd FetchAd(string appId, string clientId) { return new WoobiAd(false); }
	public static string GetClientId() { return string.Empty; }
	public static string GetSdkVersion() { return "stand-in"; }
	public static bool IsAlertViewAvailable() { return false; }

	public static void GetOffersCount(string appId, string clientId, string errorFunctionName, string offersCountFunctionName) { Asked("GetOffersCount", appId, clientId, errorFunctionName, offersCountFunctionName); }
	public static void GetOffersCount(string appId, string clientId, WoobiCountListener.OnErrorDelegate errorListener, WoobiCountListener.OnOffersCountDelegate offersCountListener) { Engine.NextFrame(() => offersCountListener(0)); }
	public static void GetPopupCount(string appId, string clientId, string errorFunctionName, string popupCountFunctionName) { Asked("GetPopupCount", appId, clientId, errorFunctionName, popupCountFunctionName); }
	public static void GetPopupCount(string appId, string clientId, WoobiCountListener.OnErrorDelegate errorListener, WoobiCountListener.OnPopupCountDelegate popupCountListener) { Engine.NextFrame(() => popupCountListener(0)); }

	public static void SetStaging(bool enabled) { Asked("SetStaging", enabled); }
	public static void SetVerbose(bool verbose) { Asked("SetVerbose", verbose); }

	public static void ShowOffers(string appId, string clientId)
	{
		WoobiEventListener.ShowOffers();
		WoobiEventListener.CloseOffers();
	}

	public static void ShowPopup(string appId, string clientId)
	{
		WoobiEventListener.ShowPopup();
		WoobiEventListener.ClosePopup();
	}

	public static void ShowNonIncentivisedPopup(string appId, string clientId, string itemId, string publicKey, string customParams, WoobiBridge.AD_TYPE adType) { ShowPopup(appId, clientId); }
	public static void CallXPopup(string appId, string clientId, string actionName, int pointType, string publicKey, string customParams, int adType) { ShowPopup(appId, clientId); }

	public static void UploadByTagId(bool condition, string appId, string clientId, string itemId, int value, string customParams, string errorFunctionName, string publishPointsFunctionName) { Asked("UploadByTagId", condition, appId, clientId, itemId, value, customParams); }
	public static void PublishPoints(string appId, string clientId, string publicKey, string itemName, string itemValue, string customParams, string errorFunctionName, string publishPointsFunctionName) { Asked("PublishPoints", appId, clientId, itemName, itemValue, customParams); }

	public static void getPoints(string appId, string clientId, string publicKey, string errorFunctionName, string pointsFunctionName) { Asked("getPoints", appId, clientId, errorFunctionName, pointsFunctionName); }
	public static void getPoints(string appId, string clientId, string publicKey, WoobiGetPointsListener.OnErrorDelegate errorListener, WoobiGetPointsListener.onPointsRetrievedDelegate pointsListener) { Engine.NextFrame(() => pointsListener(0)); }

	/// <summary>Answers a campaign record for this app and client, stamped with the time of the call.</summary>
	public static void GetSponsoredBy(string appId, string clientId, WoobiSponsoredByListener.OnErrorDelegate errorListener, WoobiSponsoredByListener.OnReadyDelegate readyListener)
	{
		var now = DateTimeOffset.UtcNow;
		var record = new Dictionary<string, object>
		{
			{ "campaignId", appId + "-" + now.ToUnixTimeSeconds() },
			{ "name", "Sponsored by " + appId },
			{ "server", "stand-in" },
			{ "campaign", appId },
			{ "callback", "" },
			{ "accId", clientId },
			{ "date", now.ToString("yyyy-MM-dd HH:mm:ss") },
			{ "timestamp", now.ToUnixTimeMilliseconds() },
			{ "video", new Dictionary<string, object> { { "mediaTypeOrientation", "none" }, { "videoUrl", "" } } }
		};
		Engine.NextFrame(() => readyListener(new WoobiSponsoredBy(JsonSerializer.Serialize(record))));
	}

	public static void GetSponsoredBy(string appId, string clientId, string errorFunctionName, string readyFunctionName) { Asked("GetSponsoredBy", appId, clientId, errorFunctionName, readyFunctionName); }
	public static void GetAndShowSponsoredBy(string appId, string clientId) { Asked("GetAndShowSponsoredBy", appId, clientId); }
	public static void ShowSponsoredBy(string appId, string clientId, WoobiSponsoredBy sponsoredBy) { Asked("ShowSponsoredBy", appId, clientId, sponsoredBy.getCampaignId()); }

	public static void TileSetVisibility(WoobiBridge.VISIBILITY visibility) { Asked("TileSetVisibility", visibility); }
	public static void ShowSchoolSubjectFromService(string appId, string clientId, string subjectName, int callbackType, string callbackIdInfo) { Asked("ShowSchoolSubjectFromService", appId, clientId, subjectName, callbackType, callbackIdInfo); }
	public static void PlaySchoolTrackForTime(int time, int field, int language, int grade, string appId, string clientId, int callback) { Asked("PlaySchoolTrackForTime", time, field, language, grade, appId, clientId, callback); }
}
