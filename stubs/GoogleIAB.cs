// Stand-in for the Google Play billing plugin. Nothing is paid here: a purchase fails unless a test's own call sets payForPurchases.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
	public enum GooglePurchaseState
	{
		Purchased
	}

	public string productId;
	public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo
{
	public string productId;
	public string description;
	public string price;
}

public class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	public static void billingSupported() { if(billingSupportedEvent != null) billingSupportedEvent(); }
	public static void billingNotSupported(string error) { if(billingNotSupportedEvent != null) billingNotSupportedEvent(error); }
	public static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { if(queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus); }
	public static void queryInventoryFailed(string error) { if(queryInventoryFailedEvent != null) queryInventoryFailedEvent(error); }
	public static void purchaseCompleteAwaitingVerification(string purchaseData, string signature) { if(purchaseCompleteAwaitingVerificationEvent != null) purchaseCompleteAwaitingVerificationEvent(purchaseData, signature); }
	public static void purchaseSucceeded(GooglePurchase purchase) { if(purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); }
	public static void purchaseFailed(string error) { if(purchaseFailedEvent != null) purchaseFailedEvent(error); }
	public static void consumePurchaseSucceeded(GooglePurchase purchase) { if(consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase); }
	public static void consumePurchaseFailed(string error) { if(consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
}

public class GoogleIAB
{
	// Set only by a test's own call; the store answers unpaid otherwise.
	public static bool payForPurchases;
	private static Dictionary<string, GooglePurchase> _owned = new Dictionary<string, GooglePurchase>();

	public static void init(string publicKey)
	{
		Console.WriteLine("GoogleIAB.init(" + publicKey + ")");
		GoogleIABManager.billingSupported();
	}

	public static void setAutoVerifySignatures(bool shouldVerify)
	{
		Console.WriteLine("GoogleIAB.setAutoVerifySignatures(" + shouldVerify + ")");
	}

	// As one bought earlier, on this or another device.
	public static GooglePurchase addOwnedPurchase(string sku)
	{
		GooglePurchase purchase = new GooglePurchase();
		purchase.productId = sku;
		purchase.purchaseState = GooglePurchase.GooglePurchaseState.Purchased;
		_owned[sku] = purchase;
		return purchase;
	}

	public static void queryInventory(string[] skus)
	{
		Console.WriteLine("GoogleIAB.queryInventory(" + string.Join(", ", skus) + ")");
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach(string sku in skus)
		{
			if(_owned.ContainsKey(sku)) purchases.Add(_owned[sku]);
			GoogleSkuInfo info = new GoogleSkuInfo();
			info.productId = sku;
			infos.Add(info);
		}
		GoogleIABManager.queryInventorySucceeded(purchases, infos);
	}

	public static void purchaseProduct(string sku)
	{
		Console.WriteLine("GoogleIAB.purchaseProduct(" + sku + ")");
		if(!payForPurchases)
		{
			GoogleIABManager.purchaseFailed("not paid");
			return;
		}
		GoogleIABManager.purchaseSucceeded(addOwnedPurchase(sku));
	}

	public static void consumeProduct(string sku)
	{
		Console.WriteLine("GoogleIAB.consumeProduct(" + sku + ")");
		GooglePurchase purchase;
		if(_owned.Remove(sku, out purchase))
		{
			GoogleIABManager.consumePurchaseSucceeded(purchase);
		}
		else
		{
			GoogleIABManager.consumePurchaseFailed("not owned: " + sku);
		}
	}
}
