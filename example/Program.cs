// Plays the Unity player's part: builds the scene's objects, wakes them, draws one GUI frame, then calls each controller once as a first screen would.
using System;
using UnityEngine;

class Program
{
	static void Main()
	{
		// The scene, built inactive so that the inspector values are set before Awake.
		GameObject settings = new GameObject("PlatformSettings");
		settings.SetActive(false);
		PlatformSettings platformSettings = settings.AddComponent<PlatformSettings>();
		platformSettings.currentBundleID = "com.example.coins";
		platformSettings.platformInfo = new PlatformInfo[] { GooglePlayInfo() };

		GameObject wallet = new GameObject("CurrencySystem");
		wallet.SetActive(false);
		wallet.AddComponent<CurrencySystem>().useDebugMode = true;

		GameObject store = new GameObject("Store");
		store.SetActive(false);
		store.AddComponent<StoreKitCurrencyMediator>();
		store.AddComponent<IAPPurchaseManager>();
		store.AddComponent<NativeCallController>();

		settings.SetActive(true);
		wallet.SetActive(true);
		store.SetActive(true);

		CurrencySystem.OnCurrencyOwnedChanged += (type, amount) => Console.WriteLine("Wallet: " + type + " is now " + amount);
		Console.WriteLine("Coin at start: " + CurrencySystem.CurrencyOwned(CurrencyType.Coin));
		GUI.clicked = "+B.Coin";
		wallet.SendMessage("OnGUI");

		// A first screen.
		PlatformInfo current = PlatformSettings.GetCurrentPlatformInfo();
		FlurryController.startSession(current.flurryID);
		ChartBoostController.init(current.ChartBoostID, current.ChartBoostSignature, true);
		ChartBoostController.cacheInterstitial(CBLocation.Startup);
		Console.WriteLine("Interstitial cached: " + ChartBoostController.hasCachedInterstitial(CBLocation.Startup));
		ChartBoostController.showInterstitial(CBLocation.Startup);

		StoreKitCurrencyMediator.OnProductListReceived += products => Console.WriteLine("Products: " + products.Count);
		StoreKitCurrencyMediator.OnStoreProductPurchased += (info, quantity) => Console.WriteLine("Purchased: " + info.productIdentifier + " x" + quantity);
		StoreKitCurrencyMediator.OnStoreProductPurchaseFail += id => Console.WriteLine("Purchase failed: " + id);
		PurchaseController.Init();
		Console.WriteLine("Can make payments: " + PurchaseController.canMakePayments());
		PurchaseController.requestAllProductData();
		PurchaseController.purchaseProduct("com.example.coins.pack500");

		EtceteraController.ShowAlertWithTitleMessageAndButton("Welcome", "Coin: " + CurrencySystem.CurrencyOwned(CurrencyType.Coin), "OK");
		NativeCallController.GetInstance().openURL(current.marketURL);
	}

	static PlatformInfo GooglePlayInfo()
	{
		PlatformInfo info = new PlatformInfo();
		info.bundleID = "com.example.coins";
		info.appPublicKey = "example-public-key";
		info.platformType = PlatformType.GooglePlay;
		info.marketURL = "market://details?id=com.example.coins";
		info.flurryID = "example-flurry-key";
		info.ChartBoostID = "example-chartboost-id";
		info.ChartBoostSignature = "example-chartboost-signature";
		info.inAppPurchaseInfo = new InAppPurchaseInfo[] {
			Product("com.example.coins.pack500", IAPItemType.Consumable, 500),
			Product("com.example.coins.noads", IAPItemType.NonConsumable, 0)
		};
		info.adUnitInfo = new ADUnitInfo[0];
		return info;
	}

	static InAppPurchaseInfo Product(string id, IAPItemType type, int amount)
	{
		InAppPurchaseInfo product = new InAppPurchaseInfo();
		product.productIdentifier = id;
		product.iapItemType = type;
		product.purchasedPointType = CurrencyType.Coin;
		product.amount = amount;
		return product;
	}
}
