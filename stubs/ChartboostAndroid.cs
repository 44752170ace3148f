// Stand-in for the Chartboost ad network: prints what it is asked and keeps which locations have an interstitial cached.
// Locations are the game's CBLocation values, taken as System.Enum, since that enum is the game's own.
using System;
using System.Collections.Generic;

public class ChartboostAndroid
{
	private static HashSet<Enum> _cached = new HashSet<Enum>();

	public static void init(string appId, string appSignature, bool shouldRequestInterstitialInFirstSession)
	{
		Console.WriteLine("ChartboostAndroid.init(" + appId + ", " + appSignature + ", " + shouldRequestInterstitialInFirstSession + ")");
	}

	public static void cacheInterstitial(Enum location)
	{
		Console.WriteLine("ChartboostAndroid.cacheInterstitial(" + location + ")");
		_cached.Add(location);
	}

	public static bool hasCachedInterstitial(Enum location)
	{
		return _cached.Contains(location);
	}

	public static void showInterstitial(Enum location)
	{
		Console.WriteLine("ChartboostAndroid.showInterstitial(" + location + ")");
		_cached.Remove(location);
	}

	public static void cacheMoreApps()
	{
		Console.WriteLine("ChartboostAndroid.cacheMoreApps()");
	}

	public static void showMoreApps()
	{
		Console.WriteLine("ChartboostAndroid.showMoreApps()");
	}
}
