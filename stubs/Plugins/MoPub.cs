// Stand-in for the MoPub ad plugin: ads load while the network is reachable and fail when not; an
// interstitial, once shown, is dismissed at once.
using System;
using UnityEngine;

public enum MoPubAdPlacement
{
	TopCenter
}

public static class MoPubAndroidManager
{
	public static Action onAdLoadedEvent;
	public static Action onAdFailedEvent;
	public static Action onAdClickedEvent;
	public static Action onAdExpandedEvent;
	public static Action onAdCollapsedEvent;
	public static Action onInterstitialLoadedEvent;
	public static Action onInterstitialFailedEvent;
	public static Action onInterstitialShownEvent;
	public static Action onInterstitialClickedEvent;
	public static Action onInterstitialDismissedEvent;
}

public static class MoPubAndroid
{
	static bool Online
	{
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}

	static void Raise(Action e)
	{
		if (e != null)
			e();
	}

	public static void createBanner(string adUnitId, MoPubAdPlacement position)
	{
		Console.WriteLine("[ads] banner " + adUnitId + (Online ? " shown at " + position : " failed to load"));
		// Loading or failing is raised within this call, where the plugin reports it later from
		// the ad network.
		Raise(Online ? MoPubAndroidManager.onAdLoadedEvent : MoPubAndroidManager.onAdFailedEvent);
	}

	public static void destroyBanner()
	{
		Console.WriteLine("[ads] banner destroyed");
	}

	public static void hideBanner(bool shouldHide)
	{
		Console.WriteLine("[ads] banner " + (shouldHide ? "hidden" : "shown"));
	}

	public static void requestInterstitalAd(string adUnitId)
	{
		Console.WriteLine("[ads] interstitial " + adUnitId + (Online ? " loaded" : " failed to load"));
		Raise(Online ? MoPubAndroidManager.onInterstitialLoadedEvent : MoPubAndroidManager.onInterstitialFailedEvent);
	}

	public static void showInterstitalAd()
	{
		Console.WriteLine("[ads] interstitial shown");
		Raise(MoPubAndroidManager.onInterstitialShownEvent);
		Raise(MoPubAndroidManager.onInterstitialDismissedEvent);
	}
}
