using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlatformTests
{
	[Fact]
	public void CurrentPlatformAndItsLookUps()
	{
		Scene.Build();
		PlatformInfo current = PlatformSettings.GetCurrentPlatformInfo();
		Assert.Equal(PlatformType.GooglePlay, current.platformType);
		Assert.Same(PlatformSettings.GetPlatformInfo("com.example.android"), current);
		Assert.Equal(500, PlatformSettings.GetInAppPurchaseInfo(Scene.Pack).amount);
		Assert.Null(PlatformSettings.GetInAppPurchaseInfo("com.example.unknown"));
		Assert.Equal(new string[] { Scene.Pack, Scene.NoAds }, current.getProductIdentifiers());
		Assert.Equal("GooglePlay-banner", current.getADUnitInfo("banner").adUnitID);
	}

	[Fact]
	public void UnknownCurrentBundleIDThrows()
	{
		Scene.Build();
		Scene.platform.SetActive(false);
		try
		{
			Assert.Throws<KeyNotFoundException>(() => Scene.Wake<PlatformSettings>(p => {
				p.currentBundleID = "com.example.unknown";
				p.platformInfo = new PlatformInfo[0];
			}));
		}
		finally
		{
			foreach(PlatformSettings other in Object.FindObjectsOfType(typeof(PlatformSettings))) Object.DestroyImmediate(other.gameObject);
			Scene.platform.SetActive(true);
		}
	}
}
