/*
 * Static wrappers that forward Chartboost interstitial and more-apps calls to ChartboostAndroid;
 * both show methods log a Flurry event first, and showInterstitial also records when it was last
 * called.
 */
using UnityEngine;

public class ChartBoostController  {
	
	/// <summary>
	/// Set when the class is first used, then reset on each showInterstitial call before the plugin
	/// is asked to show anything.
	/// </summary>
	public static System.DateTime LastChartBoostInterstitialShownTime = System.DateTime.Now;
	
	
	public static void init(string appId, string appSignature, bool shouldRequestInterstitialInFirstSession)
	{
		ChartboostAndroid.init(appId,appSignature,shouldRequestInterstitialInFirstSession);
	}
	
	public static void cacheInterstitial(CBLocation location)
	{
		ChartboostAndroid.cacheInterstitial(location);
	}
	
	public static bool hasCachedInterstitial(CBLocation location)
	{
		return ChartboostAndroid.hasCachedInterstitial(location);
	}
	
	public static void showInterstitial(CBLocation location)
	{
		FlurryController.logEvent("- ChartBoost - showInterstitial");
		
		LastChartBoostInterstitialShownTime = System.DateTime.Now;
		
		ChartboostAndroid.showInterstitial(location);
		
	}
	
	public static void cacheMoreApps()
	{
		ChartboostAndroid.cacheMoreApps();
	}
	
	public static void showMoreApps()
	{
		FlurryController.logEvent("- ChartBoost - showMoreApps");
		
		ChartboostAndroid.showMoreApps();
		
	}
	
	
}
