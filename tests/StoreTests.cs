using System.Collections.Generic;
using Xunit;

public class StoreTests
{
	public StoreTests()
	{
		Scene.Build();
	}

	static StoreKitTransaction Transaction(string productIdentifier, int quantity)
	{
		StoreKitTransaction transaction = new StoreKitTransaction();
		transaction.productIdentifier = productIdentifier;
		transaction.quantity = quantity;
		return transaction;
	}

	[Fact]
	public void GooglePurchaseFailsUnpaidAndIsConsumedWhenPaid()
	{
		PurchaseController.Init();
		Assert.True(PurchaseController.canMakePayments());
		List<string> events = new List<string>();
		StoreKitCurrencyMediator.OnStoreProductPurchaseFail += id => events.Add("fail " + id);
		StoreKitCurrencyMediator.OnStoreProductPurchased += (info, quantity) => events.Add("purchased " + info.amount + " x" + quantity);
		GoogleIABManager.consumePurchaseSucceededEvent += purchase => events.Add("consumed " + purchase.productId);

		PurchaseController.purchaseProduct(Scene.Pack);
		GoogleIAB.payForPurchases = true;
		try
		{
			PurchaseController.purchaseProduct(Scene.Pack);
		}
		finally
		{
			GoogleIAB.payForPurchases = false;
		}
		Assert.Equal(new string[] { "fail " + Scene.Pack, "consumed " + Scene.Pack, "purchased 500 x1" }, events);
	}

	[Fact]
	public void BillingNotSupportedStopsPayments()
	{
		PurchaseController.Init();
		GoogleIABManager.billingNotSupported("no billing");
		Assert.False(PurchaseController.canMakePayments());
	}

	[Fact]
	public void ProductListKeepsTheConfiguredOrder()
	{
		List<string> received = null;
		StoreKitCurrencyMediator.OnProductListReceived += products => received = products.ConvertAll(p => p.productIdentifier);
		PurchaseController.requestAllProductData();
		Assert.Equal(new List<string> { Scene.Pack, Scene.NoAds }, received);
		Assert.Equal(received, StoreKitCurrencyMediator.Products.Keys);
	}

	[Fact]
	public void RestoreGivesOwnedNonConsumablesOnly()
	{
		GoogleIAB.addOwnedPurchase(Scene.Pack);
		GoogleIAB.addOwnedPurchase(Scene.NoAds);
		List<string> events = new List<string>();
		StoreKitCurrencyMediator.OnStoreProductPurchased += (info, quantity) => events.Add("restored " + info.productIdentifier);
		StoreKitCurrencyMediator.OnRestoreProductsSuccessful += () => events.Add("done");
		PurchaseController.restoreCompletedTransactions();
		Assert.Equal(new string[] { "restored " + Scene.NoAds, "done" }, events);
		Assert.False(StoreKitCurrencyMediator.IsRestoringProducts);
	}

	[Fact]
	public void InventoryFailureFailsRestoreAndProductList()
	{
		List<string> events = new List<string>();
		StoreKitCurrencyMediator.OnRestoreProductsFailed += error => events.Add("restore " + error);
		StoreKitCurrencyMediator.OnProductListReceiveFail += error => events.Add("list " + error);
		StoreKitCurrencyMediator.IsRestoringProducts = true;
		GoogleIABManager.queryInventoryFailed("offline");
		Assert.Equal(new string[] { "restore offline", "list offline" }, events);
		Assert.False(StoreKitCurrencyMediator.IsRestoringProducts);
	}

	[Fact]
	public void StoreKitPurchaseIsPurchasedAndItsReceiptChecked()
	{
		List<string> events = new List<string>();
		StoreKitCurrencyMediator.OnStoreProductPurchased += (info, quantity) => events.Add("purchased " + info.amount + " x" + quantity);
		StoreKitCurrencyMediator.OnReceiptValidationSuccessful += transaction => events.Add("receipt " + transaction.productIdentifier);
		StoreKitManager.purchaseSuccessful(Transaction(Scene.Pack, 2));
		StoreKitCurrencyMediator.PurchaseSuccessful(Transaction(Scene.Pack, 3));
		Assert.Equal(new string[] { "purchased 500 x2", "receipt " + Scene.Pack, "purchased 500 x3", "receipt " + Scene.Pack }, events);
	}

	[Fact]
	public void StoreKitFailuresProductListAndRestoreReachTheirEvents()
	{
		List<string> events = new List<string>();
		StoreKitCurrencyMediator.OnStoreProductPurchaseFail += id => events.Add("fail " + id);
		StoreKitCurrencyMediator.OnStoreProductPurchaseCancel += id => events.Add("cancel " + id);
		StoreKitCurrencyMediator.OnRestoreProductsSuccessful += () => events.Add("restored");
		StoreKitCurrencyMediator.OnRestoreProductsFailed += error => events.Add("restore failed " + error);
		StoreKitCurrencyMediator.ProductAttemptingToPurchase = Scene.Pack;
		StoreKitManager.purchaseFailed("declined");
		StoreKitCurrencyMediator.ProductAttemptingToPurchase = Scene.NoAds;
		StoreKitManager.purchaseCancelled("user");
		StoreKitManager.restoreTransactionsFinished();
		StoreKitManager.restoreTransactionsFailed("offline");
		Assert.Equal(new string[] { "fail " + Scene.Pack, "cancel " + Scene.NoAds, "restored", "restore failed offline" }, events);
		Assert.Null(StoreKitCurrencyMediator.ProductAttemptingToPurchase);

		StoreKitProduct product = new StoreKitProduct();
		product.productIdentifier = Scene.NoAds;
		StoreKitManager.productListReceived(new List<StoreKitProduct> { product });
		Assert.Equal(new string[] { Scene.NoAds }, StoreKitCurrencyMediator.Products.Keys);
		StoreKitCurrencyMediator.ProductListReceived(new List<StoreKitProduct>());
		Assert.Empty(StoreKitCurrencyMediator.Products);
	}

	[Fact]
	public void IAPPurchaseManagerRelaysEachStoreKitEvent()
	{
		List<string> relayed = new List<string>();
		IAPPurchaseManager.OnProductListRecived_iOS += products => relayed.Add("list");
		IAPPurchaseManager.OnProductRequestFailed_iOS += error => relayed.Add("list failed");
		IAPPurchaseManager.OnTransactionUpdate_iOS += transaction => relayed.Add("updated");
		IAPPurchaseManager.OnProductPurchaseAwakingConfirmation_iOS += transaction => relayed.Add("awaiting");
		IAPPurchaseManager.OnPurchaseSuccessful_iOS += transaction => relayed.Add("successful");
		IAPPurchaseManager.OnPurchaseFailed_iOS += error => relayed.Add("failed");
		IAPPurchaseManager.OnPurchaseCancelled_iOS += error => relayed.Add("cancelled");
		IAPPurchaseManager.OnRestoreTransactionFinished_iOS += () => relayed.Add("restored");
		IAPPurchaseManager.OnRestoreTransactionFailed_iOS += error => relayed.Add("restore failed");

		StoreKitManager.productListReceived(new List<StoreKitProduct>());
		StoreKitManager.productListRequestFailed("offline");
		StoreKitManager.transactionUpdated(Transaction(Scene.Pack, 1));
		StoreKitManager.productPurchaseAwaitingConfirmation(Transaction(Scene.Pack, 1));
		StoreKitManager.purchaseSuccessful(Transaction(Scene.Pack, 1));
		StoreKitManager.purchaseFailed("declined");
		StoreKitManager.purchaseCancelled("user");
		StoreKitManager.restoreTransactionsFinished();
		StoreKitManager.restoreTransactionsFailed("offline");
		Assert.Equal(new string[] { "list", "list failed", "updated", "awaiting", "successful", "failed", "cancelled", "restored", "restore failed" }, relayed);
	}
}
