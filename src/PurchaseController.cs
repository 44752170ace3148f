/*
 * Static wrapper over GoogleIAB for Android purchases. Its static constructor subscribes to
 * billing-support and consume events once, and the billing-support events set SupportBilling. Init
 * starts billing with the current platform's public key. Product queries and restores both call
 * queryInventory with every configured identifier; they differ only in which
 * StoreKitCurrencyMediator flag they set first.
 */
using System;
using UnityEngine;
public class PurchaseController
{
	public static bool SupportBilling{
		get;
		set;
	}

	/// <summary>
	/// Runs once, before the first access to any static member, so the listeners are attached by
	/// then. There is no matching removal, so they stay subscribed for the life of the app domain.
	/// </summary>
	static PurchaseController(){
		
		AddListeners();
	}

	static void AddListeners()
	{
		GoogleIABManager.billingSupportedEvent += OnBillingSupportedEventFired;
		GoogleIABManager.billingNotSupportedEvent += OnBillingNotSupportedEventFired;
		
		GoogleIABManager.consumePurchaseSucceededEvent += onConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent += onConsumePurchaseFailed;
	}

	static void onConsumePurchaseFailed (string error)
	{
		Debug.Log("! onConsumePurchaseFailed: "+error);
	}

	static void onConsumePurchaseSucceeded (GooglePurchase purchase)
	{
		Debug.Log("- onConsumePurchaseSucceeded: "+purchase.productId);
	}
	
	private static void OnBillingSupportedEventFired()
	{
		Debug.Log("- Billing Supported");
		SupportBilling = true;
	}

	private static void OnBillingNotSupportedEventFired( string error )
	{
		Debug.Log("- Billing Not Supported");
		SupportBilling = false;
	}

	public static void Init()
	{
		Debug.Log("- Init PurchaseController");
		GoogleIAB.init( PlatformSettings.GetCurrentPlatformInfo().appPublicKey );
	}

	public static void setAutoVerifySignatures( bool shouldVerify )
	{
		GoogleIAB.setAutoVerifySignatures( shouldVerify );
	}

	/// <summary>
	/// Returns false until billingSupportedEvent has fired, because SupportBilling starts as the
	/// bool default.
	/// </summary>
	public static bool canMakePayments()
	{
		return SupportBilling;
	}

	public static void requestAllProductData()
	{
		requestProductData( PlatformSettings.GetCurrentPlatformInfo().getProductIdentifiers() );
	}
	
	private static void requestProductData( string[] productIdentifiers )
	{
		FlurryController.logEvent("- In App Purchase - RequestProductData- Start");
		Debug.Log("-Request Product Data-");
		StoreKitCurrencyMediator.IsFetchingProductList = true;
		GoogleIAB.queryInventory( productIdentifiers );
	}

	/// <summary>
	/// A quantity above 1 only logs a warning. Exactly one unit is requested either way. The
	/// identifier is stored on the mediator before the purchase call starts.
	/// </summary>
	public static void purchaseProduct( string productIdentifier, int quantity = 1 )
	{
		FlurryController.logEventWithParameters("In App Purchase", "Double Exp", productIdentifier);
		StoreKitCurrencyMediator.ProductAttemptingToPurchase = productIdentifier;
		if( quantity > 1 )
		{
			Debug.LogWarning("Google API only allows quantity to be 1");
		}
			GoogleIAB.purchaseProduct( productIdentifier );
	}

	/// <summary>
	/// Restore reuses the inventory query. The IsRestoringProducts flag, set first, is what
	/// separates it from requestProductData.
	/// </summary>
	public static void restoreCompletedTransactions()
	{
		Debug.Log("-Attempt to restore completed transactions-");
		FlurryController.logEvent("- In App Purchase - restoreCompletedTransactions");
		StoreKitCurrencyMediator.IsRestoringProducts = true;
		GoogleIAB.queryInventory( PlatformSettings.GetCurrentPlatformInfo().getProductIdentifiers() );
	}
}
