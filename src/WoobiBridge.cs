using UnityEngine;

/// <summary>
/// This class provides a uniform interface, that can be called from Unity for iOS and Android,  
/// <summary>
/// You can found the SDK documentation here: <para/>
/// http://developer.woobi.com/docs/index.php/Woobi_AgentHT_SDK_Developer_Guide
/// </summary>
public class WoobiBridge
{
		/// <summary>
		/// This enum defines the types of ads that are supported
		/// </summary>
		public enum AD_TYPE
		{
		    /// <summary>
		    /// Videos will be displayed
		    /// </summary>
		    VIDEO = 0,
		    /// <summary>
		    /// Images will be displayed
		    /// </summary>
		    BANNER = 1,
		    /// <summary>
		    ///Video first and then if no video is available will show Image Ad
		    /// </summary>
		    BOTH = 2,
		    /// <summary>
		    ///  If only banner is required make this random and skip showing
		    /// </summary>
		    RANDOM = 5,
		    /// <summary>
		    /// Shows Video to user randomly irrespective of the availability of the video
		    /// </summary>
		    VIDEO_RANDOM = 4
		}

	/// <summary>
	/// This enum defines the point types that are supported
	/// </summary>
	public enum POINT_TYPE
	{
		/// <summary>
		/// One Point is awarded on performing tasks
		/// </summary>
		SINGLE = 0,
		/// <summary>
		/// Two Points are awarded on performing tasks
		/// </summary>
		DOUBLE = 1
	}
			
		/// <summary>
		/// This enum defines the behavior of Alertview Custom UI
		/// </summary>
		public enum VISIBILITY
		{
			/// <summary>
			/// Custom UI is visible
			/// </summary>
			VISIBLE = 0,
			/// <summary>
			/// Custom UI is invisible
			/// </summary>
			INVISIBLE = 1,
			/// <summary>
			/// Custom UI is visible for a period of time before disappearing
			/// </summary>
			FADEINFADEOUT = 2
		}
		
		/// <summary>
		/// This should be called prior to making any calls to SDK, 
		/// </summary>
	    public static void Init()
	    {
	        #if UNITY_IPHONE
	        WoobiIOSAccess.Init();
	        #elif UNITY_ANDROID
	        WoobiAndroidAccess.Init();
	        #endif
	    }

	/// <summary>
	/// Same as above but lets you specify a custom parent.  The parent must be activity.WINDOW_SERVICE
	/// </summary>
	/// <param name="parent">
	/// Just pass an empty string ("") unless you want the app to run simultaneously with another
	/// </param>
	public static void Init(string parent)
	{
		#if UNITY_ANDROID
		WoobiAndroidAccess.Init(parent);
		#endif
	}
		
		/// <summary>
		/// Call this method to listen the events that are fired from the Woobi library.
		/// <summary/>
		[System.Obsolete("This method is deprecated, Please use listeners instead")]
		public static void Init(string functionName, GameObject listener)
		{
			#if UNITY_IPHONE
			WoobiIOSAccess.Init(functionName, listener);
			#elif UNITY_ANDROID
			WoobiAndroidAccess.Init(functionName, listener);
			#endif
		}

    	/// <summary>
		///  Called to down an Ad , returns a WoobiAd instance.
		/// </summary>
		/// <param name='appId'> 
		///  Identifies  the application. 
		/// </param>
		/// <param name='clientId'> 
		///  Identifies  the publisher. 
		/// </param>		
    	///                                                                                              
        public static WoobiAd  FetchAd(string appId, string clientId)
         {
             WoobiAd obj = null;
         	#if UNITY_IPHONE
             obj = WoobiIOSAccess.FetchAd(appId, clientId);
             #elif UNITY_ANDROID
             obj = WoobiAndroidAccess.FetchAd(appId, clientId);
             #endif
             return obj;
         }
		
		/// <summary>
		/// Called to check if fetchAd is Success or not
		/// </summary>
		/// <param name="ad">
		/// A <see cref="WoobiAd"/>
		/// </param>
         public static bool isFetchAdSuccessful(WoobiAd ad )
         {
             if(ad != null)
             {
                    return(ad.isOperationSuccessful());
             }
             return false;
         }
		
		/// <summary>
		/// Call to get client ID.
		/// </summary>
		/// <returns>
		/// The client identifier.
		/// </returns>
        public static string GetClientId()
        {
             string clientId = "";
         	#if UNITY_IPHONE
             clientId = WoobiIOSAccess.GetClientId();
             #elif UNITY_ANDROID
             clientId = WoobiAndroidAccess.GetClientId();
             #endif
             return clientId;
        }

        /// <summary>
		/// Returns the offers count.
		/// </summary>
		/// <param name='appId'>
		/// Identifies  the application.
		/// </param>
		/// <param name='clientId'>
		/// Identifies  the publisher.
		/// </param>
		/// <param name='errorFunctionName'>
		/// Called when Error occurs , this method expects error message to be passed.
		/// </param>		
		/// <param name='offersCountFunctionName'>
		/// Called when offers count is ready and pass offers count to calledback 
		/// </param>		
		[System.Obsolete("This method is deprecated, Please use listeners instead")]
		public static void GetOffersCount(string appId, string clientId, string errorFunctionName, string offersCountFunctionName)
		{
           	#if UNITY_IPHONE
             	WoobiIOSAccess.GetOffersCount(appId, clientId, errorFunctionName, offersCountFunctionName);
            #elif UNITY_ANDROID
             	WoobiAndroidAccess.GetOffersCount(appId, clientId, errorFunctionName, offersCountFunctionName);
            #endif
        }
	
    	/// <summary>
        ///	Returns the offers count.
		/// </summary>
		/// <param name='appId'>
		/// Identifies  the application.
		/// </param>
		/// <param name='clientId'>
		/// Identifies  the publisher.
		/// </param>
		/// <param name='errorListener'>
		/// Passed to listen to error.
		/// </param>		
		/// <param name='offersCountListener'>
		/// Passed to listen to get offers count callback.
		/// </param>		
        public static void GetOffersCount(string appId, string clientId, WoobiCountListener.OnErrorDelegate errorListener, WoobiCountListener.OnOffersCountDelegate offersCountListener)
         {
             #if UNITY_IPHONE
             WoobiIOSAccess.GetOffersCount(appId, clientId, errorListener, offersCountListener);
             #elif UNITY_ANDROID
             WoobiAndroidAccess.GetOffersCount(appId, clientId, errorListener, offersCountListener);
             #endif
         }
		

		/// <summary>
		/// Returns the popup count.
		/// </summary>
		/// <param name='appId'>
		/// Identifies  the application.
		/// </param>
		/// <param name='clientId'>
		/// Identifies  the publisher.
		/// </param>
		/// <param name='errorFunctionName'>
		/// Called when Error occurs , this method expects error message to be passed.
		/// </param>		
		/// <param name='popupCountFunctionName'>
		/// Called when popup count is ready and pass popup count to calledback .
		/// </param>
		[System.Obsolete("This method is deprecated, Please use listeners instead")]	
		public static void GetPopupCount(string appId, string clientId, string errorFunctionName, string popupCountFunctionName)
		{
         	#if UNITY_IPHONE
           	WoobiIOSAccess.GetPopupCount(appId, clientId, errorFunctionName, popupCountFunctionName);
         	#elif UNITY_ANDROID
           	WoobiAndroidAccess.GetPopupCount(appId, clientId, errorFunctionName, popupCountFunctionName);
         	#endif
        }

		  	
    	/// <summary>
		/// Returns the popup count.
		/// </summary>
		/// <param name='appId'>
		/// Identifies  the application.
		/// </param>
		/// <param name='clientId'>
		/// Identifies  the publisher.
		/// </param>
		/// <param name='errorListener'>
		/// Passed to listen to error.
		/// </param>		
		/// <param name='popupCountListener'>
		/// Passed to listen to get popup count callback.
		/// </param>		
        public static void GetPopupCount(string appId, string clientId, WoobiCountListener.OnErrorDelegate errorListener, WoobiCountListener.OnPopupCountDelegate popupCountListener)
        {
        	#if UNITY_IPHONE
        	WoobiIOSAccess.GetPopupCount(appId, clientId, errorListener, popupCountListener);              
        	#elif UNITY_ANDROID
        	WoobiAndroidAccess.GetPopupCount(appId, clientId, errorListener, popupCountListener);
        	#endif
        }
		
		/// <summary>
		/// Sets the staging mode
		/// </summary>
		/// <param name="enabled">
		/// A <see cref="System.Boolean"/>
		/// </param>
		public static void SetStaging(bool enabled)
		{
       		#if UNITY_IPHONE
       		WoobiIOSAccess.SetStaging(enabled);
       		#elif UNITY_ANDROID
       		WoobiAndroidAccess.SetStaging(enabled);
       		#endif
     }
	
		/// <summary>
		/// Sets the verbosity of the sdk logging
		/// </summary>
		/// <param name="enabled">
		/// A <see cref="System.Boolean"/>
		/// </param>
		public static void SetVerbose(bool verbose)
		{
			#if UNITY_IPHONE
			WoobiIOSAccess.SetVerbose(verbose);
			#elif UNITY_ANDROID
			WoobiAndroidAccess.SetVerbose(verbose);
			#endif
		}
	
	    /// <summary>
		/// Calls to show Offers
		/// </summary>
		/// <param name='appId'>
		/// Identifies the application.
		/// </param>
		/// <param name='clientId'>
		/// Identifies the publisher.
		/// </param>
        public static void ShowOffers(string appId, string clientId)
		{
            #if UNITY_IPHONE
            WoobiIOSAccess.ShowOffers(appId, clientId);
            #elif UNITY_ANDROID
            WoobiAndroidAccess.ShowOffers(appId, clientId);
            #endif
        }
		
	    /// <summary>
		/// Call to Show the offer popup.
		/// </summary>
		/// <param name='appId'>
		/// Identifies the application.
		/// </param>
		/// <param name='clientId'>
		/// Identifies the publisher.
		/// </param>
        public static void ShowPopup(string appId, string clientId)
		{
            #if UNITY_IPHONE
            WoobiIOSAccess.ShowPopup(appId, clientId);
            #elif UNITY_ANDROID
            WoobiAndroidAccess.ShowPopup(appId, clientId);
            #endif
        }
		
		/// <summary>
		/// Call to invoke uploadByTagId.
		/// </summary>
		/// <param name="condition">
		/// A <see cref="System.Boolean"/>
		/// </param>
		/// <param name="appId">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="clientId">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="itemId">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="value">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="customParams">
		/// A <see cref="System.String"/>
		/// </param>
		public static void UploadByTagId(bool condition, string appId, string clientId, string itemId, int value, string customParams, string errorFunctionName, string publishPointsFunctionName)
		{
          	#if UNITY_IPHONE
           	WoobiIOSAccess.UploadByTagId(condition, appId, clientId, itemId, value, customParams, errorFunctionName, publishPointsFunctionName);
          	#elif UNITY_ANDROID
         	WoobiAndroidAccess.UploadByTagId(condition, appId, clientId, itemId, value, customParams, errorFunctionName, publishPointsFunctionName);
          	#endif
         }
		
		/// <summary>
		/// Upload the specified elementName and elementUserUniqueId.
		/// </summary>
		/// <param name='appId'>
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name='clientId'>
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name='publicKey'>
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name='itemName'>
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name='itemValue'>
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name='customParams'>
		/// A <see cref="System.String"/>
		/// </param>
		[System.Obsolete("This method is deprecated, Please use uploadPurchase instead")]
		public static void Upload(string appId, string clientId, string publicKey, string itemName, int itemValue, string customParams, string errorFunctionName, string publishPointsFunctionName)
		{
			#if UNITY_IPHONE
			WoobiIOSAccess.PublishPoints(appId, clientId, publicKey, itemName, itemValue.ToString(), customParams, errorFunctionName, publishPointsFunctionName);
			#elif UNITY_ANDROID
			WoobiAndroidAccess.PublishPoints(appId, clientId, publicKey, itemName, itemValue.ToString(), customParams, errorFunctionName, publishPointsFunctionName);
			#endif
		}
				
    	/// <summary>
		/// Uploads the item value.
		/// </summary>
		/// <param name='appId'>
		/// Identifies the application.
		/// </param>
		/// <param name='clientId'>
		/// Identifies the publisher.
		/// </param>
		/// <param name='publicKey'>
		/// Used to verify signature for messages passed to Ad Agent Service.
		/// </param>
		/// <param name='itemName'>
		/// Item name.
		/// </param>
        [System.Obsolete("This method is deprecated, Please use uploadPurchase instead")]
        public static void Upload(string appId, string clientId, string publicKey, string itemName, int itemValue, string customParams)
        {
                #if UNITY_IPHONE
                    WoobiIOSAccess.Upload(appId, clientId, publicKey, itemName, itemValue, customParams);
                #endif
        }
		
		public static void getPoints(string appId, string clientId, string publicKey, string errorFunctionName, string pointsFunctionName)
		{
			#if UNITY_IPHONE
			WoobiIOSAccess.getPoints(appId, clientId, publicKey, errorFunctionName, pointsFunctionName);
			#elif UNITY_ANDROID
           	WoobiAndroidAccess.getPoints(appId, clientId, publicKey, errorFunctionName, pointsFunctionName);
			#endif
		}
		
         public static void getPoints(string appId, string clientId, string publicKey,  WoobiGetPointsListener.OnErrorDelegate errorListener, WoobiGetPointsListener.onPointsRetrievedDelegate pointsListener)
         {
     	    #if UNITY_IPHONE
				WoobiIOSAccess.getPoints(appId, clientId, publicKey, errorListener, pointsListener);	   
			#elif UNITY_ANDROID
         	WoobiAndroidAccess.getPoints(appId, clientId, publicKey, errorListener, pointsListener);
       		#endif
         }
		
		
				
        ///<summary>
		///Publications SDK Version.
		///</summary>
		public static string GetSdkVersion()
		{ 
			string sdkVersion = "";
          	#if UNITY_IPHONE
           	sdkVersion = WoobiIOSAccess.GetSdkVersion();
         	#elif UNITY_ANDROID
         	sdkVersion = WoobiAndroidAccess.GetSdkVersion();
          	#endif
            return sdkVersion;
        }
	
// SponsoredBy Methods
		/// <summary>
		/// Gets the sponsored by.
		/// </summary>
		/// <param name="appId">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="clientId">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="errorLitener">
		/// A <see cref="WoobiSponsoredByListener.OnErrorDelegate"/>
		/// </param>
		/// <param name="readyListener">
		/// A <see cref="WoobiSponsoredByListener.OnReadyDelegate"/>
		/// </param>
		public static void GetSponsoredBy (string appId, string clientId, WoobiSponsoredByListener.OnErrorDelegate errorLitener, WoobiSponsoredByListener.OnReadyDelegate readyListener)
        {   
          	#if UNITY_IPHONE
		    WoobiIOSAccess.GetSponsoredBy(appId, clientId, errorLitener, readyListener);
		    #elif UNITY_ANDROID
		    WoobiAndroidAccess.GetSponsoredBy(appId, clientId, errorLitener, readyListener);
		    #endif
        }	
		
		/// <summary>
		/// Gets the sponsored by.
		/// </summary>
		/// <param name="appId">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="clientId">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="errorFunctionName">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="readyFunctioName">
		/// A <see cref="System.String"/>
		/// </param>
		[System.Obsolete("This method is deprecated, Please use listeners instead")]
		public static void GetSponsoredBy (string appId, string clientId, string errorFunctionName, string readyFunctioName)
        {   
          	#if UNITY_IPHONE
		    WoobiIOSAccess.GetSponsoredBy(appId, clientId, errorFunctionName, readyFunctioName);
		    #elif UNITY_ANDROID
		    WoobiAndroidAccess.GetSponsoredBy(appId, clientId, errorFunctionName, readyFunctioName);
		    #endif
        }
				
		/// <summary>
		/// Call to get and Show Sponsored By Banner
		/// </summary>
		/// <param name="appId">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="clientId">
		/// A <see cref="System.String"/>
		/// </param>		
		public static void GetAndShowSponsoredBy(string appId, string clientId)
        {   
          	#if UNITY_IPHONE
		    WoobiIOSAccess.GetAndShowSponsoredBy(appId, clientId);
		    #elif UNITY_ANDROID
		    WoobiAndroidAccess.GetAndShowSponsoredBy(appId, clientId);
		    #endif
        }
		
		/// <summary>
		/// Shows the sponsored by.
		/// </summary>
		/// <param name="appId">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="clientId">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="sponsoredBy">
		/// A <see cref="WoobiSponsoredBy"/>
		/// </param>
		public static void ShowSponsoredBy (string appId, string clientId, WoobiSponsoredBy sponsoredBy)
		{
			#if UNITY_IPHONE
		    WoobiIOSAccess.ShowSponsoredBy(appId, clientId, sponsoredBy);
		    #elif UNITY_ANDROID
		    WoobiAndroidAccess.ShowSponsoredBy(appId, clientId, sponsoredBy);
		    #endif
			
		}
		/// <summary>
		/// Shows non incentivised popup.
		/// </summary>
		/// <param name="appId">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="clientId">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="itemId">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="publicKey">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="customParams">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="adType">
		/// A <see cref="AD_TYPE"/>
		/// </param>
		public static void ShowNonIncentivisedPopup(string appId, string clientId, string itemId, string publicKey, string customParams, AD_TYPE adType) 
		{	
			#if UNITY_IPHONE
		    WoobiIOSAccess.ShowNonIncentivisedPopup(appId, clientId, itemId, publicKey, customParams, adType);
		    #elif UNITY_ANDROID
		    WoobiAndroidAccess.ShowNonIncentivisedPopup(appId, clientId, itemId, publicKey, customParams, adType);
		    #endif
		}

        /// <summary>
        /// Shows non incentivised XPopup.
        /// </summary>
        /// <param name="appId">
        /// A <see cref="System.String"/>
        /// </param>
        /// <param name="clientId">
        /// A <see cref="System.String"/>
        /// </param>
        /// <param name="actionName">
        /// A <see cref="System.String"/>
        /// </param>
        /// <param name="publicKey">
        /// A <see cref="System.String"/>
        /// </param>
        /// <param name="customParams">
        /// A <see cref="System.String"/>
        /// </param>
        /// <param name="adType">
        /// A <see cref="AD_TYPE"/>
        /// </param>
        public static void CallXPopup(string appId, string clientId, string actionName, WoobiBridge.POINT_TYPE pointType, string publicKey, string customParams, AD_TYPE adType)
		{
			#if UNITY_ANDROID
			WoobiAndroidAccess.CallXPopup(appId, clientId, actionName, ((int)pointType), publicKey, customParams, ((int)adType));
			#endif
		}
		
		public static void TileSetVisibility(VISIBILITY viz)
		{
			#if UNITY_ANDROID
			WoobiAndroidAccess.TileSetVisibility(viz);
			#endif
		}

		/// <summary>
		/// Returns whether the alert view is available.
		/// </summary>
		public static bool IsAlertViewAvailable()
		{
			#if UNITY_ANDROID
			return WoobiAndroidAccess.IsAlertViewAvailable();
			#elif UNITY_IPHONE
			return WoobiIOSAccess.IsAlertViewAvailable();
			#endif
			return false;
		}
		
		/// <summary>
		/// Callback methods that will handle the finished state of the event 
		/// Android: If its SUCCESS Result "true" will be passed as an parameter to the callback method 
		/// If its FAIL Result "false" will be passed as an parameter to the callback method
		/// 
		/// iOS: If its FINISH needs to check if "show_unique_id" is present in the jsonData dictonary which will indicate that the event is not complete
		/// if "show_unique_id" can not not be found in the jsonData
		/// 
		/// Use the function GetShowUniqueId() implemented in SchoolSubject.cs
		/// </summary>
		/// <param name="appId">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="clientId">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="subjectName">
		/// A <see cref="System.String"/> : Identifier for School Subject
		/// </param>
		/// <param name="callback_type">
		/// A <see cref="System.Int32"/> : Identifier for the callback type
		///  E.g SchoolSubject.SCENE_CALLBACK
		/// </param>
		/// <param name="callback_id_info">
		/// A <see cref="System.String"/> : Identifier to simplify the callback. It appends itself to the callback string,
		/// lets you identify the callback to simplify the task of handling the callback.
		/// </param>
		public static void ShowSchoolSubjectFromService(string appId, string clientId, string subjectName, int callback_type, string callback_id_info)
		{	
			#if UNITY_ANDROID
			WoobiAndroidAccess.ShowSchoolSubjectFromService(appId, clientId, subjectName, callback_type, callback_id_info);
			#elif UNITY_IPHONE
			WoobiIOSAccess.ShowSchoolSubjectFromService(appId, clientId, subjectName, callback_type, callback_id_info);
			#endif
		}

		/// <summary>
		/// THIS METHOD IS DEPRECIATED AND WILL BE REMOVED FROM FUTURE VERSIONS
		/// </summary>
		/// <param name="time">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="field">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="language">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="grade">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="appid">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="clientid">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="callback">
		/// A <see cref="System.Int32"/>
		/// </param>
		[System.Obsolete("Use ShowSchoolSubjectFromService instead")]
		public static void PlaySchoolTrackForTime (int time, int field, int language, int grade, string appid, string clientid, int callback)
		{	
			#if UNITY_ANDROID
			WoobiAndroidAccess.PlaySchoolTrackForTime(time, field, language, grade, appid, clientid, callback);
			#elif UNITY_IPHONE
			WoobiIOSAccess.PlaySchoolTrackForTime(time, field, language, grade, appid, clientid, callback);
			#endif
		}
		
		public const string NEW_LINE="\n";
}
