using UnityEngine;
using System;

/// <summary>
/// This Class demonstrates how to use the WoobiBridge
/// </summary>
public class WoobiSample : MonoBehaviour
{
	/// <summary>
	/// App id, client id and public key used by the buttons below. The two text fields overwrite
	/// the first two on every GUI pass.
	/// </summary>
	private string osIndependentAppId;
	private string osIndependentClientId;
	private string osIndependentPublicKey;
	public Font font;
	/// <summary>
	/// Tracks the last value the toggle button passed to SetStaging. It is static, so every
	/// instance of this screen shares it.
	/// </summary>
	public static bool isStaging = false;
	private const string IOS_APP_ID =   "YOUR_IOS_APP_ID";	
	private const string IOS_CLIENT_ID =  "YOUR_IOS_CLIENT_ID";
	private const string IOS_PUBLIC_KEY = "200"; 

	private const string ANDROID_APP_ID =   "YOUR_ANDROID_APP_ID";	
    private const string ANDROID_CLIENT_ID =  "TestClientIdUnity";

    private const string ANDROID_PUBLIC_KEY = "1234";

	private const string OTHER_APP_ID =   "";	
	private const string OTHER_CLIENT_ID =  "YOUR_OTHER_CLIENT_ID";
	private const string OTHER_PUBLIC_KEY = "100"; 

	private const string CLIENT_ID =   "";	
	private const string ITEM_ID =  "";
	private const string CUSTOM_PARAMS = "";

	private string mLabelText = string.Empty;
	private string mOffersCount = string.Empty;
	private string mPopupCount = string.Empty;
	// SponsoredBy Sample
	private WoobiSponsoredBy mySponsoredByObject;
	/// <summary>
	/// Each subscription here has a matching removal in OnDisable. Without that pairing, a disabled
	/// screen would still be called back, and re-enabling it would add the handlers twice.
	/// </summary>
	void OnEnable() 
	{	
		// Subscribe for the WoobiEventListener events
		WoobiEventListener.onInitializedListener += OnInitialized;
		WoobiEventListener.onShowOffersListener  += OnShowOffers;
	    WoobiEventListener.onCloseOffersListener += OnCloseOffers;
	    WoobiEventListener.onShowPopupListener   += OnShowPopup;
	    WoobiEventListener.onClosePopupListener  += OnClosePopup;
	    WoobiEventListener.onErrorListener       += OnError;
	}
	
	void OnDisable() 
	{	
		// Unsubscribe for WoobiEventListener events
		WoobiEventListener.onInitializedListener -= OnInitialized;
		WoobiEventListener.onShowOffersListener  -= OnShowOffers;
	    WoobiEventListener.onCloseOffersListener -= OnCloseOffers;
	    WoobiEventListener.onShowPopupListener   -= OnShowPopup;
	    WoobiEventListener.onClosePopupListener  -= OnClosePopup;
	    WoobiEventListener.onErrorListener       -= OnError;
	}


	/// <summary>
	/// Init comes before SetVerbose and SetStaging because the bridge asks for Init before any
	/// other SDK call.
	/// </summary>
	void Awake() 
	{
		Screen.orientation = ScreenOrientation.AutoRotation;

		// Call initialise method , (can be called multiple times without any side effects)
		WoobiBridge.Init();
		
		// Enable / Disable verbose messages
		WoobiBridge.SetVerbose(true);

		WoobiBridge.SetStaging(false);
		// The Android constants are used on every platform, iOS included.
		setOSIndependantKeys();
	}
	private void setOSIndependantKeys()
	{
		osIndependentAppId= ANDROID_APP_ID;
		osIndependentClientId= ANDROID_CLIENT_ID;
		osIndependentPublicKey= ANDROID_PUBLIC_KEY;
	}
	/// <summary>
	/// On Android the back key arrives as Escape.
	/// </summary>
	void Update()
	{
		// Quit the application on escape key / back key
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit(); 
		}
	}
	
	/// <summary>
	/// OnGUI runs several times per frame and lays rows out top-down. A label row advances 40 (30 +
	/// 10) and a button row 90 (80 + 10). Starting at 50, the SDK label leaves 90 and the ClientID
	/// label leaves 130.
	/// </summary>
	void OnGUI() 
	{
		GUI.skin.font = font;
		GUI.skin.button.font = font;
		// Sizes and starting points
		int labelHeightOrWidth = 30;
		int buttonHeightOrWidth = 80;
        // Two buttons share a row: one at x = 30, the other at 30 + width + 10.
        int buttonHeightOrWidthx3 = Screen.width / 3;
		int spaceBetweenItems = 10;
		int currentHeight = 50;

        GUIStyle ptext = new GUIStyle();
        // The font scales with screen width, so a 1080 px wide screen gives 43.
        ptext.fontSize = Screen.width/25;
        ptext.normal.textColor = Color.green;
		// Display SDK Version number
		GUI.Label(new Rect(30, currentHeight, Screen.width - 30, labelHeightOrWidth), "SDK: " + WoobiBridge.GetSdkVersion()); 
		currentHeight += labelHeightOrWidth + spaceBetweenItems;

		// Display ClientID
		GUI.Label(new Rect(30, currentHeight, Screen.width - 30, labelHeightOrWidth), "ClientID: " );
		currentHeight += labelHeightOrWidth + spaceBetweenItems;

		if(GUI.Button(new Rect(30, currentHeight, buttonHeightOrWidthx3, buttonHeightOrWidth), "Change staging.."))
		{
			if(isStaging)
			{
				WoobiBridge.SetStaging(false);
				isStaging = false;
			}
			else
			{
				WoobiBridge.SetStaging(true);
				isStaging = true;
			}
			mLabelText = "Staging set to " + isStaging;
		}
		currentHeight += buttonHeightOrWidth + spaceBetweenItems;



		// Display AppID
		GUI.Label(new Rect(30, currentHeight, Screen.width - 30, labelHeightOrWidth), "appId:");
		currentHeight += labelHeightOrWidth + spaceBetweenItems;
		// TextField returns the edited text. Assigning it back on every pass is what keeps the
		// user's edits.
		osIndependentAppId = GUI.TextField(new Rect (30, currentHeight , Screen.width-30, labelHeightOrWidth),osIndependentAppId,ptext);
		// This advances by the button height although the field is only 30 tall, which leaves a
		// larger gap below it.
		currentHeight += buttonHeightOrWidth + spaceBetweenItems;
		// Display ClientID
		GUI.Label(new Rect(30, currentHeight, Screen.width - 30, labelHeightOrWidth), "clientId:");
		currentHeight += labelHeightOrWidth + spaceBetweenItems;		
		osIndependentClientId = GUI.TextField(new Rect (30, currentHeight , Screen.width-30, labelHeightOrWidth),osIndependentClientId,ptext);
        currentHeight += buttonHeightOrWidth + spaceBetweenItems;                
        if(GUI.Button(new Rect(30, currentHeight, buttonHeightOrWidthx3, buttonHeightOrWidth), "Initialise"))
		{
			// Call initialise method , (can be called multiple times without any side effects)
			WoobiBridge.Init();
			
			mLabelText = "Calling initialization. appId = " + osIndependentAppId + " clientId = " + osIndependentClientId;
		}  
		currentHeight += buttonHeightOrWidth + spaceBetweenItems;

		// Button to Show Offers
		if(GUI.Button(new Rect(30, currentHeight, buttonHeightOrWidthx3, buttonHeightOrWidth), "Show Offers"))
		{
			mLabelText = string.Empty;
			// Calls method to show Ads ( Must be called on UI thread)
			WoobiBridge.ShowOffers(osIndependentAppId, osIndependentClientId); 
		}

		if(GUI.Button(new Rect(30 + buttonHeightOrWidthx3 + spaceBetweenItems, currentHeight, buttonHeightOrWidthx3, buttonHeightOrWidth), "Offers Count"))
		{
			mLabelText = "Waiting for offers count..";
            // The count arrives later through OnOffersCount or OnCountError. The label shows the
            // waiting text until then.
            WoobiBridge.GetOffersCount(osIndependentAppId, osIndependentClientId, OnCountError, OnOffersCount); 
		}

		currentHeight += buttonHeightOrWidth + spaceBetweenItems;


		// Button to show Popup
		if(GUI.Button(new Rect(30, currentHeight, buttonHeightOrWidthx3, buttonHeightOrWidth), "Show Popup"))
		{
			// Calls method to show Ads ( Must be called on UI thread)
			WoobiBridge.ShowPopup(osIndependentAppId, osIndependentClientId);
		}

		if(GUI.Button(new Rect(30 + buttonHeightOrWidthx3 + spaceBetweenItems, currentHeight, buttonHeightOrWidthx3, buttonHeightOrWidth), "Popups Count"))
		{
			mLabelText = "Waiting for popup count..";
            WoobiBridge.GetPopupCount(osIndependentAppId, osIndependentClientId, OnCountError, OnPopupCount); 
		}
		currentHeight += buttonHeightOrWidth + spaceBetweenItems;


		/// Button to Show SponsoredBy Through Banner 
		if(GUI.Button(new Rect(30, currentHeight, buttonHeightOrWidthx3, buttonHeightOrWidth), "Show Sponsored By")) 
		{	
			mLabelText = string.Empty;
			WoobiBridge.GetAndShowSponsoredBy(osIndependentAppId, osIndependentClientId);
		} 
		currentHeight += buttonHeightOrWidth + spaceBetweenItems;


		/// Non Incentive Popup Through Banner 
		if(GUI.Button(new Rect(30, currentHeight, buttonHeightOrWidthx3, buttonHeightOrWidth), "Non Incentive Popup")) 
		{	
			mLabelText = string.Empty;
			WoobiBridge.ShowNonIncentivisedPopup(osIndependentAppId, osIndependentClientId, null, null, null, WoobiBridge.AD_TYPE.RANDOM);
		} 
		currentHeight += buttonHeightOrWidth + spaceBetweenItems;
		
		
		/// Button to Get SponsoredBy Through Banner 
		if(GUI.Button(new Rect(30, currentHeight, buttonHeightOrWidthx3, buttonHeightOrWidth), "Get SponsoredBy Object")) 
		{				
			mLabelText = "Requesting SponsoredBy..";
            WoobiBridge.GetSponsoredBy(osIndependentAppId, osIndependentClientId, OnSponsoredByError, OnSponsoredByReady);
		} 
		currentHeight += buttonHeightOrWidth + spaceBetweenItems;
		
		
		/// Button to Send Details of SponsoredBy Object to Server
		if(GUI.Button(new Rect(30, currentHeight, buttonHeightOrWidthx3, buttonHeightOrWidth), "Show SponsoredBy Object")) 
		{				
			mLabelText = "Sending SponsoredBy..";
			// The object exists only after OnSponsoredByReady has run. Returning here also skips
			// every control after this one for the current GUI pass.
			if(mySponsoredByObject == null)
			{
				mLabelText = "SponsoredBy Object is null";
				return;
			}
			WoobiBridge.ShowSponsoredBy(osIndependentAppId, osIndependentClientId, mySponsoredByObject); 
		} 
		currentHeight += buttonHeightOrWidth + spaceBetweenItems;		


		/// Button to Issuing Coins function.
		if(GUI.Button(new Rect(30, currentHeight, buttonHeightOrWidthx3, buttonHeightOrWidth), "GetPoints")) 
		{
			mLabelText = "Requesting points from server..";
			// The public key comes from the constant, not from osIndependentPublicKey.
			WoobiBridge.getPoints(osIndependentAppId, osIndependentClientId, ANDROID_PUBLIC_KEY, OnGetPointsError, OnPointsRetrievedListener); 
		} 
		currentHeight += buttonHeightOrWidth + spaceBetweenItems;

		// Display Messages returned from SDK 
		GUI.Label(new Rect(30, currentHeight, Screen.width - 30, labelHeightOrWidth + 10), "Message");
		currentHeight += labelHeightOrWidth + spaceBetweenItems;
		GUI.Label(new Rect(30, currentHeight, Screen.width - 30, labelHeightOrWidth + 10), mLabelText);	
		currentHeight += labelHeightOrWidth + spaceBetweenItems;	

	}
	
	/// <summary>
	/// Called when the WoobiEngine is initialized
	/// </summary>
	public void OnInitialized()
	{
		mLabelText = "OnInitialized";
	}
	
	/// <summary>
	/// Called when the Ad offer wall is opened
	/// </summary>
	public void OnShowOffers()
	{
		mLabelText = "OnShowOffers";
	}
	
	/// <summary>
	/// Called when the Ad offer wall is closed
	/// </summary>
	public void OnCloseOffers()
	{
		mLabelText = "OnCloseOffers";
	}
	
	/// <summary>
	/// Called when the Ad popup is opened
	/// </summary>
	public void OnShowPopup()
	{
		mLabelText = "OnShowPopup";
	}
	
	/// <summary>
	/// Called when the Ad popup is closed
	/// </summary>
	public void OnClosePopup()
	{
		mLabelText = "OnClosePopup";
	}
	
	/// <summary>
	/// Called when the Woobi throws error
	/// </summary>
	public void OnError(string errorDescription)
	{
		mLabelText = "OnError: " + errorDescription;
	}
	
	public void OnAgentStarted()
	{
		mLabelText = "OnAgentStarted";
	}
	
	/// <summary>
	/// Called when the Agent is stopped.
	/// </summary>
	public void OnAgentStopped()
	{
		mLabelText = "OnAgentStopped";
	}
	
	/// <summary>
	/// Called when the Offers or popup count throws error
	/// </summary>
	public void OnCountError(string error)
	{
        UnityEngine.Debug.Log("End-User EVENT: onError: " + error);
		mLabelText = "Got Error " + error;
	}
	
	/// <summary>
	/// Gets the offer count.
	/// </summary>
	/// <param name="count">Count.</param>
	public void OnOffersCount(int count)
	{
		UnityEngine.Debug.Log("End-User EVENT: onOffersCount");
		mLabelText = "Got " + count + " Offers";
	}
	
	/// <summary>
	/// Gets the popup count.
	/// </summary>
	/// <param name="count">Count.</param>
	public void OnPopupCount(int count)
	{
			UnityEngine.Debug.Log("End-User EVENT: onPopupCount");
			mLabelText = "Got " + count + " Popups";
	}
		
	/// <summary>
	/// Gets the points.
	/// </summary>
	public void OnPointsRetrievedListener(double points)
	{
		UnityEngine.Debug.Log("End-User EVENT: onPointsRetrieved: " + points);
		mLabelText = "Got Points " + points;
	}
		
	/// <summary>
	/// Called when retrieving the points fails.
	/// </summary>
	public void OnGetPointsError(string error)
	{
        UnityEngine.Debug.Log("End-User EVENT: onError: " + error);
		mLabelText = "Got Error " + error;
	}
	
	
	// SponsoredBy Return Listeners ------------------------
	/// <summary>
	/// Called when offered message to notify there is an error.
	/// </summary>
	public void OnSponsoredByError(string error)
	{
        UnityEngine.Debug.Log("End-User EVENT: OnSponsoredByError: " + error);
		mLabelText = "OnSponsoredByError " + error;
	}
	
	/// <summary>
	/// Called when offered message to ensure SponsoredBy object is recieved and has been populated.
	/// </summary>
	private void OnSponsoredByReady(WoobiSponsoredBy sponsoredByObj) 
	{	
        UnityEngine.Debug.Log("End-User EVENT: onSponsoredByReady: " + sponsoredByObj);
		mySponsoredByObject= sponsoredByObj;
		// deflate returns an empty string if the JSON could not be parsed.
		mLabelText =  mySponsoredByObject.deflate();
	}
}
