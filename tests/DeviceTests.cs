using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DeviceTests
{
	[Fact]
	public void ChartboostCachesAndShowsInterstitials()
	{
		ChartBoostController.cacheInterstitial(CBLocation.GameOver);
		Assert.True(ChartBoostController.hasCachedInterstitial(CBLocation.GameOver));
		Assert.False(ChartBoostController.hasCachedInterstitial(CBLocation.Pause));
		ChartBoostController.LastChartBoostInterstitialShownTime = DateTime.MinValue;
		string printed = Scene.Printed(() => ChartBoostController.showInterstitial(CBLocation.GameOver));
		Assert.Contains("FlurryAndroid.logEvent(- ChartBoost - showInterstitial, False)", printed);
		Assert.NotEqual(DateTime.MinValue, ChartBoostController.LastChartBoostInterstitialShownTime);
		Assert.False(ChartBoostController.hasCachedInterstitial(CBLocation.GameOver));
	}

	[Fact]
	public void FlurryEventCarriesItsParameter()
	{
		string printed = Scene.Printed(() => FlurryController.logEventWithParameters("Level Up", "level", "3"));
		Assert.Contains("FlurryAndroid.logEvent(Level Up, {level=3}, False)", printed);
	}

	[Fact]
	public void ScreenShotEndsWithTheFile()
	{
		MonoBehaviour mono = new GameObject("Camera").AddComponent<FlurryController>();
		mono.StartCoroutine(EtceteraController.TakeScreenShot(mono, "shot.png"));
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "shot.png")));
	}

	[Fact]
	public void OpenURLReachesTheNativeSide()
	{
		Scene.Wake<NativeCallController>(c => {}).openURL("https://example.com/");
	}
}
