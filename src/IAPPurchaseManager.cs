/*
 * Relays store events from the two billing managers to the rest of the game. Awake subscribes
 * private handlers to every StoreKitManager and GoogleIABManager event, and OnDestroy removes the
 * same handlers, so the subscriptions last as long as this component. Each iOS handler re-raises
 * its event through the matching public static action, passing the product list, transaction or
 * reason string through unchanged. Other code subscribes to those static actions rather than to
 * StoreKitManager directly. Because the actions are static, their subscribers stay attached after
 * this component is destroyed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class IAPPurchaseManager : MonoBehaviour
{
	/// <summary>
	/// Each static action is raised only by its iOS handler below, and only while an instance of
	/// this component is alive and subscribed.
	/// </summary>
	public static System.Action<List<StoreKitProduct>> OnProductListRecived_iOS;
	public static System.Action<string> OnProductRequestFailed_iOS;
	public static System.Action<StoreKitTransaction> OnTransactionUpdate_iOS;
	/// <summary>
	/// Raised by the handler bound to StoreKitManager.productPurchaseAwaitingConfirmationEvent. The
	/// field name keeps its own spelling, so search for it as written.
	/// </summary>
	public static System.Action<StoreKitTransaction> OnProductPurchaseAwakingConfirmation_iOS;
	public static System.Action<StoreKitTransaction> OnPurchaseSuccessful_iOS;
	public static System.Action<string> OnPurchaseFailed_iOS;
	public static System.Action<string> OnPurchaseCancelled_iOS;
	public static System.Action<string> OnRestoreTransactionFailed_iOS;
	public static System.Action OnRestoreTransactionFinished_iOS;

	/// <summary>
	/// Subscribing in Awake attaches the handlers before any Start runs. If two instances exist,
	/// each one subscribes, and each relayed event then reaches the static actions twice.
	/// </summary>
	void Awake ()
	{
		addListener();
	}
	/// <summary>
	/// Every += here has a matching -= in removeListener. A handler added here without its removal
	/// would keep the destroyed component reachable from the managers' events.
	/// </summary>
	private void addListener()
	{
		//ios
		StoreKitManager.productListReceivedEvent += productListReceivedEvent_iOS;
		StoreKitManager.productListRequestFailedEvent += productListRequestFailedEvent_iOS;
		StoreKitManager.transactionUpdatedEvent += transactionUpdatedEvent_iOS;
		StoreKitManager.productPurchaseAwaitingConfirmationEvent += productPurchaseAwakingConfirmationEvent_iOS;
		StoreKitManager.purchaseSuccessfulEvent += purchaseSuccessfulEvent_iOS;
		StoreKitManager.purchaseFailedEvent += purchaseFailedEvent_iOS;
		StoreKitManager.purchaseCancelledEvent += purchaseCancelledEvent_iOS;
		
		StoreKitManager.restoreTransactionsFinishedEvent += restoreTransactionsFinishedEvent_iOS;
		StoreKitManager.restoreTransactionsFailedEvent += restoreTransactionsFailedEvent_iOS;
		
		//android
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent_android;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent_android;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent_android;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent_android;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent_android;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent_android;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent_android;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent_android;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent_android;
	}

	/// <summary>
	/// Removes exactly the delegates added in addListener. Each -= uses the same method group, so
	/// it matches and removes the earlier subscription.
	/// </summary>
	private void removeListener()
	{
		//ios
		StoreKitManager.productListReceivedEvent -= productListReceivedEvent_iOS;
		StoreKitManager.productListRequestFailedEvent -= productListRequestFailedEvent_iOS;
		StoreKitManager.transactionUpdatedEvent -= transactionUpdatedEvent_iOS;
		StoreKitManager.productPurchaseAwaitingConfirmationEvent -= productPurchaseAwakingConfirmationEvent_iOS;
		StoreKitManager.purchaseSuccessfulEvent -= purchaseSuccessfulEvent_iOS;
		StoreKitManager.purchaseFailedEvent -= purchaseFailedEvent_iOS;
		StoreKitManager.purchaseCancelledEvent -= purchaseCancelledEvent_iOS;
		
		StoreKitManager.restoreTransactionsFinishedEvent -= restoreTransactionsFinishedEvent_iOS;
		StoreKitManager.restoreTransactionsFailedEvent -= restoreTransactionsFailedEvent_iOS;
		
		//android
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent_android;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent_android;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent_android;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent_android;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent_android;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent_android;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent_android;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent_android;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent_android;
	}

	/// <summary>
	/// Unsubscribing here stops the billing managers from calling handlers on a destroyed
	/// component.
	/// </summary>
	void OnDestroy ()
	{
		removeListener();
	}

	#region IOS callback
	/// <summary>
	/// The null check skips raising the action when nothing has subscribed. Without it, calling an
	/// action that has no subscribers would throw a NullReferenceException. The list is forwarded
	/// as the same reference, not copied.
	/// </summary>
	private void productListReceivedEvent_iOS( List<StoreKitProduct> list_product )
	{
		if(OnProductListRecived_iOS != null)
		{
			OnProductListRecived_iOS(list_product);
		}
	}

	private void productListRequestFailedEvent_iOS( string reason )
	{
		if(OnProductRequestFailed_iOS != null)
		{
			OnProductRequestFailed_iOS(reason);
		}
	}

	private void transactionUpdatedEvent_iOS( StoreKitTransaction transaction)
	{
		if(OnTransactionUpdate_iOS != null)
		{
			OnTransactionUpdate_iOS(transaction);
		}
	}

	private void productPurchaseAwakingConfirmationEvent_iOS( StoreKitTransaction transaction)
	{
		if(OnProductPurchaseAwakingConfirmation_iOS != null)
		{
			OnProductPurchaseAwakingConfirmation_iOS(transaction);
		}
	}

	private void purchaseSuccessfulEvent_iOS( StoreKitTransaction transaction)
	{
		if(OnPurchaseSuccessful_iOS != null)
		{
			OnPurchaseSuccessful_iOS(transaction);
		}
	}

	private void purchaseFailedEvent_iOS( string reason)
	{
		if(OnPurchaseFailed_iOS != null)
		{
			OnPurchaseFailed_iOS(reason);
		}
	}

	private void purchaseCancelledEvent_iOS( string reason)
	{
		if(OnPurchaseCancelled_iOS != null)
		{
			OnPurchaseCancelled_iOS(reason);
		}
	}

	/// <summary>
	/// This is the one relay with no argument, because the restore-finished event carries no data.
	/// </summary>
	private void restoreTransactionsFinishedEvent_iOS()
	{
		if(OnRestoreTransactionFinished_iOS != null)
		{
			OnRestoreTransactionFinished_iOS();
		}
	}

	private void restoreTransactionsFailedEvent_iOS( string reason)
	{
		if(OnRestoreTransactionFailed_iOS != null)
		{
			OnRestoreTransactionFailed_iOS(reason);
		}
	}

	#endregion

	#region Android callback
	private void billingSupportedEvent_android(){}
	private void billingNotSupportedEvent_android(string reason){}
	private void queryInventorySucceededEvent_android(List<GooglePurchase> list_purchase, List<GoogleSkuInfo> list_info){}
	private void queryInventoryFailedEvent_android(string reason){}
	private void purchaseCompleteAwaitingVerificationEvent_android(string s1, string s2){}
	private void purchaseSucceededEvent_android(GooglePurchase purchase){}
	private void purchaseFailedEvent_android(string reason){}
	private void consumePurchaseSucceededEvent_android(GooglePurchase purchase){}
	private void consumePurchaseFailedEvent_android(string reason){}

	#endregion
}
