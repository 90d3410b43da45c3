// Stand-in for the Woobi SDK's listener types that WoobiBridge and WoobiSample name.
using UnityEngine;

public class WoobiAd
{
	private readonly bool successful;

	public WoobiAd(bool successful) { this.successful = successful; }

	public bool isOperationSuccessful() { return successful; }
}

public static class WoobiEventListener
{
	public delegate void OnEventDelegate();
	public delegate void OnErrorDelegate(string error);

	public static event OnEventDelegate onInitializedListener;
	public static event OnEventDelegate onShowOffersListener;
	public static event OnEventDelegate onCloseOffersListener;
	public static event OnEventDelegate onShowPopupListener;
	public static event OnEventDelegate onClosePopupListener;
	public static event OnErrorDelegate onErrorListener;

	// Each event reaches the listeners subscribed when it arrives, on the next frame.
	internal static void Initialized() { Engine.NextFrame(() => onInitializedListener?.Invoke()); }
	internal static void ShowOffers() { Engine.NextFrame(() => onShowOffersListener?.Invoke()); }
	internal static void CloseOffers() { Engine.NextFrame(() => onCloseOffersListener?.Invoke()); }
	internal static void ShowPopup() { Engine.NextFrame(() => onShowPopupListener?.Invoke()); }
	internal static void ClosePopup() { Engine.NextFrame(() => onClosePopupListener?.Invoke()); }
}

public static class WoobiCountListener
{
	public delegate void OnErrorDelegate(string error);
	public delegate void OnOffersCountDelegate(int count);
	public delegate void OnPopupCountDelegate(int count);
}

public static class WoobiGetPointsListener
{
	public delegate void OnErrorDelegate(string error);
	public delegate void onPointsRetrievedDelegate(double points);
}

public static class WoobiSponsoredByListener
{
	public delegate void OnErrorDelegate(string error);
	public delegate void OnReadyDelegate(WoobiSponsoredBy sponsoredBy);
}
