// Stand-in for the App Store billing plugin: its product and transaction types, and StoreKitManager's events, each raised by a public method as the iOS store would.
using System;
using System.Collections.Generic;

public class StoreKitProduct
{
	public string productIdentifier;
	public string description;
	public string price;
}

public class StoreKitTransaction
{
	public string productIdentifier;
	public int quantity;
}

public class StoreKitManager
{
	public static event Action<List<StoreKitProduct>> productListReceivedEvent;
	public static event Action<string> productListRequestFailedEvent;
	public static event Action<StoreKitTransaction> transactionUpdatedEvent;
	public static event Action<StoreKitTransaction> productPurchaseAwaitingConfirmationEvent;
	public static event Action<StoreKitTransaction> purchaseSuccessfulEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action restoreTransactionsFinishedEvent;
	public static event Action<string> restoreTransactionsFailedEvent;

	public static void productListReceived(List<StoreKitProduct> products) { if(productListReceivedEvent != null) productListReceivedEvent(products); }
	public static void productListRequestFailed(string error) { if(productListRequestFailedEvent != null) productListRequestFailedEvent(error); }
	public static void transactionUpdated(StoreKitTransaction transaction) { if(transactionUpdatedEvent != null) transactionUpdatedEvent(transaction); }
	public static void productPurchaseAwaitingConfirmation(StoreKitTransaction transaction) { if(productPurchaseAwaitingConfirmationEvent != null) productPurchaseAwaitingConfirmationEvent(transaction); }
	public static void purchaseSuccessful(StoreKitTransaction transaction) { if(purchaseSuccessfulEvent != null) purchaseSuccessfulEvent(transaction); }
	public static void purchaseFailed(string error) { if(purchaseFailedEvent != null) purchaseFailedEvent(error); }
	public static void purchaseCancelled(string error) { if(purchaseCancelledEvent != null) purchaseCancelledEvent(error); }
	public static void restoreTransactionsFinished() { if(restoreTransactionsFinishedEvent != null) restoreTransactionsFinishedEvent(); }
	public static void restoreTransactionsFailed(string error) { if(restoreTransactionsFailedEvent != null) restoreTransactionsFailedEvent(error); }
}
