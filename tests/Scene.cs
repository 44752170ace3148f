using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The scripts keep static state, as in the Unity player: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
	public const string Pack = "com.example.coins.pack500";
	public const string NoAds = "com.example.coins.noads";
	public static GameObject platform;

	[ModuleInitializer]
	internal static void NewSaveFolder()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
	}

	// As the player does: inspector values first, then Awake.
	public static T Wake<T>(Action<T> setInspector) where T : Component, new()
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T component = go.AddComponent<T>();
		setInspector(component);
		go.SetActive(true);
		return component;
	}

	// The store scene, built once a run: the mediator is meant to live for the whole game.
	public static void Build()
	{
		if(platform != null) return;
		platform = Wake<PlatformSettings>(p => {
			p.currentBundleID = "com.example.android";
			p.platformInfo = new PlatformInfo[] { Info("com.example.ios", PlatformType.IPhone), Info("com.example.android", PlatformType.GooglePlay) };
		}).gameObject;
		Wake<StoreKitCurrencyMediator>(m => {});
		Wake<IAPPurchaseManager>(m => {});
	}

	static PlatformInfo Info(string bundleID, PlatformType type)
	{
		PlatformInfo info = new PlatformInfo();
		info.bundleID = bundleID;
		info.platformType = type;
		info.appPublicKey = "test-key";
		InAppPurchaseInfo pack = new InAppPurchaseInfo();
		pack.productIdentifier = Pack;
		pack.amount = 500;
		InAppPurchaseInfo noAds = new InAppPurchaseInfo();
		noAds.productIdentifier = NoAds;
		noAds.iapItemType = IAPItemType.NonConsumable;
		info.inAppPurchaseInfo = new InAppPurchaseInfo[] { pack, noAds };
		ADUnitInfo banner = new ADUnitInfo();
		banner.ID = "banner";
		banner.adUnitID = type + "-banner";
		info.adUnitInfo = new ADUnitInfo[] { banner };
		return info;
	}

	// What the stand-ins print while the action runs.
	public static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter record = new StringWriter();
		Console.SetOut(record);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return record.ToString();
	}
}
