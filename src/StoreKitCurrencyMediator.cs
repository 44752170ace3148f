/*
 * Turns StoreKit and Google IAB plugin callbacks into one set of static purchase, product-list,
 * receipt-validation and restore events for the game. A single persistent instance subscribes in
 * Awake. It also runs the coroutines that the public static callbacks use to defer work by three
 * seconds. Product data from either store is kept as StoreKitProduct in a dictionary keyed by
 * product identifier, rebuilt whenever a list arrives. The flags IsFetchingProductList,
 * IsRestoringProducts and ProductAttemptingToPurchase are cleared here when the matching result or
 * failure is handled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class StoreKitCurrencyMediator : MonoBehaviour {

	/// <summary>
	/// Set by the surviving instance in Awake; the static ProductListReceived and
	/// PurchaseSuccessful start coroutines on it and throw a NullReferenceException while it is
	/// still null.
	/// </summary>
	private static StoreKitCurrencyMediator _Instance=null;
	                    
	/// <summary>
	/// Null until the first product list is handled, then replaced wholesale by each StoreKit or
	/// Google list; IsFetchingOrFetchedProducts treats non-null as already fetched.
	/// </summary>
	private static Dictionary<string,StoreKitProduct> _Products;	
	/// <summary>
	/// Holds the transaction from validateReceipt until success or final failure clears it; both
	/// handlers read its productIdentifier, so it must be set when they run.
	/// </summary>
	private StoreKitTransaction _transactionBeingValidated_iOS=null;
	
	/// <summary>
	/// Budget of validation attempts: validateReceipt proceeds only while it is above zero and
	/// lowers it by one per call, while success and final failure reset it to 5.
	/// </summary>
	private int _validationTrials=20;
	
	
	/// <summary>
	/// Arguments are the configured InAppPurchaseInfo and a quantity: the StoreKit path passes
	/// transaction.quantity, and the Google paths pass 1, including for restored non-consumables.
	/// </summary>
	public static event System.Action<InAppPurchaseInfo,int> OnStoreProductPurchased;
	/// <summary>
	/// Both purchase failure events carry ProductAttemptingToPurchase, which is null if it was
	/// never set; the plugin's error text goes only to Flurry and the log.
	/// </summary>
	public static event System.Action<string> OnStoreProductPurchaseFail;
	public static event System.Action<string> OnStoreProductPurchaseCancel;
	public static event System.Action<List<StoreKitProduct>> OnProductListReceived ;
	public static event System.Action<string> OnProductListReceiveFail;			//error:String
	
	public static event System.Action<StoreKitTransaction> OnReceiptValidationSuccessful;
	public static event System.Action<StoreKitTransaction> OnReceiptValidationFailed;

	public static event System.Action OnRestoreProductsSuccessful;
	public static event System.Action<string> OnRestoreProductsFailed;
	
	// product attempting to be purchased && fetching product list in process
	public static string ProductAttemptingToPurchase { get; set; }
    /// <summary>
    /// Cleared when a StoreKit product list or list failure is handled; the Google inventory
    /// handlers leave it unchanged.
    /// </summary>
    public static bool IsFetchingProductList { get; set; }
    /// <summary>
    /// Cleared by both restore outcomes and by both Google inventory outcomes.
    /// </summary>
    public static bool IsRestoringProducts { get; set; }

	void Awake() {
		// The count includes this object, so a later duplicate destroys itself before subscribing,
		// leaving one set of plugin subscriptions.
		if (FindObjectsOfType(typeof(StoreKitCurrencyMediator)).Length > 1) {
			Debug.Log("More than 1 StoreKitCurrencyMediator is not allowed");
			DestroyImmediate (gameObject);

			return;
		}
		
		_Instance = this;
		addListeners();
		DontDestroyOnLoad(gameObject);
				
	}
	
	void OnDestroy(){
		removeListeners ();
	}
	
	void addListeners(){
		//from storeKit
		StoreKitManager.productListReceivedEvent += productListReceived;
       	StoreKitManager.productListRequestFailedEvent += productListRequestFailed;  
        StoreKitManager.purchaseSuccessfulEvent += purchaseSuccessful;
        StoreKitManager.purchaseFailedEvent += purchaseFailed;
        StoreKitManager.purchaseCancelledEvent += purchaseCancelled;
		StoreKitManager.restoreTransactionsFinishedEvent += restoreTransactionsFinishedEvent;
		StoreKitManager.restoreTransactionsFailedEvent += restoreTransactionsFailedEvent;

		// from google IAB
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent_google;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent_google;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent_google;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent_google;
	}
	
	void removeListeners(){

		//from storeKit
		IAPPurchaseManager.OnProductListRecived_iOS -= productListReceived;
		IAPPurchaseManager.OnProductRequestFailed_iOS -= productListRequestFailed;  
		IAPPurchaseManager.OnTransactionUpdate_iOS -= transactionUpdate;
		IAPPurchaseManager.OnProductPurchaseAwakingConfirmation_iOS -= productPurchaseAwakingConfirmation;
		IAPPurchaseManager.OnPurchaseSuccessful_iOS -= purchaseSuccessful;
		IAPPurchaseManager.OnPurchaseFailed_iOS -= purchaseFailed;
		IAPPurchaseManager.OnPurchaseCancelled_iOS -= purchaseCancelled;
		IAPPurchaseManager.OnRestoreTransactionFinished_iOS -= restoreTransactionsFinishedEvent;
		IAPPurchaseManager.OnRestoreTransactionFailed_iOS -= restoreTransactionsFailedEvent;
	}
	
    // ============ Callback from StoreKit ====================== //
	public static void ProductListReceived(List<StoreKitProduct> ps)
	{
		// Defers the StoreKit handler by three seconds on the shared instance; the coroutine stops
		// if that object is destroyed first.
		_Instance.StartCoroutine(_Instance.delayToReceiveProductList(ps));
	}
	
	IEnumerator delayToReceiveProductList(List<StoreKitProduct> ps)
	{
		yield return new WaitForSeconds(3f);
	
		productListReceived(ps);
	}
	
	void productListReceived(List<StoreKitProduct> ps)
	{
		Debug.Log("- SKCM: Product List Received -");
		FlurryController.logEvent("- SKCM: In App Purchase - RequestProductData- Success");
		
		IsFetchingProductList = false;
		
		// Rebuilt from scratch: products missing from the new list drop out, and a repeated
		// identifier keeps its last entry, while listeners still get the full list.
		_Products=new Dictionary<string,StoreKitProduct>();
		
		foreach (StoreKitProduct p in ps){
			_Products[p.productIdentifier]=p;
		}

		if (OnProductListReceived!=null) OnProductListReceived(ps);

	}
	
	void productListRequestFailed(string error)
	{
		FlurryController.logEvent("- In App Purchase - RequestProductData- Failed");
		Debug.LogWarning("- SKCM: Product List Request Failed -");
		
		// The old dictionary is left in place, so after an earlier success
		// IsFetchingOrFetchedProducts still returns true.
		IsFetchingProductList = false;
		
		if (OnProductListReceiveFail!=null) OnProductListReceiveFail(error);
	}
	
	void transactionUpdate(StoreKitTransaction transaction) {
	}
	
	void productPurchaseAwakingConfirmation(StoreKitTransaction transaction) {
		//Product Purchase waiting for authorization
	}

	public static void PurchaseSuccessful(StoreKitTransaction transaction)
	{
		_Instance.StartCoroutine(_Instance.delayToPurchaseSuccessful(transaction));
	}
	
	IEnumerator delayToPurchaseSuccessful(StoreKitTransaction transaction)
	{
		yield return new WaitForSeconds(3f);
	
		purchaseSuccessful(transaction);
	}
	
	void purchaseSuccessful(StoreKitTransaction transaction) {
		FlurryController.logEventWithParameters("- In App Purchase - Purchase - Success","Item",transaction.productIdentifier);
		Debug.Log ("SKCM: Purchase Product Succeeded");
		
		InAppPurchaseInfo iapInfo = PlatformSettings.GetCurrentPlatformInfo().getInAppPurchaseInfo(transaction.productIdentifier);
		
		if (OnStoreProductPurchased!= null) OnStoreProductPurchased(iapInfo,transaction.quantity);
		
		// While trials remain, validateReceipt reports success at once, so
		// OnReceiptValidationSuccessful fires right after OnStoreProductPurchased and before
		// ProductAttemptingToPurchase is cleared.
		validateReceipt(transaction,false);
		
		ProductAttemptingToPurchase = null;
	}
	
	void purchaseFailed(string error) {
		puchaseFailedAction(error);
	}
	
	
	void purchaseCancelled(string error) {
		puchaseCancelledAction(error);

	}
	
	void purchaseSucceededEvent_google(GooglePurchase gPurchase)
	{
		
		FlurryController.logEventWithParameters("- In App Purchase - Purchase - Success","Item",gPurchase.productId);
		Debug.Log ("SKCM: Purchase Product Succeeded");
		
		InAppPurchaseInfo iapInfo = PlatformSettings.GetCurrentPlatformInfo().getInAppPurchaseInfo(gPurchase.productId);
		
		// Consumes the product by the identifier from the platform settings before announcing the
		// purchase; this path does no receipt validation.
		GoogleIAB.consumeProduct(iapInfo.productIdentifier);
		
		if (OnStoreProductPurchased!= null) OnStoreProductPurchased(iapInfo,1);
		
		ProductAttemptingToPurchase = null;

	}
	
	void purchaseFailedEvent_google(string error)
	{
		puchaseFailedAction(error);
	}

	void puchaseFailedAction(string error)
	{
		FlurryController.logEventWithParameters("- In App Purchase - Purchase - Failed","Error",error);
		Debug.LogWarning("SKCM: Purchase Product Failed: "+error);
		
		if (OnStoreProductPurchaseFail!= null) OnStoreProductPurchaseFail(ProductAttemptingToPurchase);
		
		ProductAttemptingToPurchase = null;
	}
	
	
	void puchaseCancelledAction(string error)
	{
		FlurryController.logEventWithParameters("- In App Purchase - Purchase - Cancelled","Reason",error);
		Debug.LogWarning("SKCM: Purchase Product Cancelled");
		
		if (OnStoreProductPurchaseCancel!= null) OnStoreProductPurchaseCancel(ProductAttemptingToPurchase);
		
		ProductAttemptingToPurchase = null;
	}
	
	void validateReceipt(StoreKitTransaction transaction,bool isTest)
	{
		if(_validationTrials>0)
		{
			_transactionBeingValidated_iOS=transaction;
			
			receiptValidationSuccessful();
		}
		
		// Counts down even when no validation ran. After a successful validation the reset to 5
		// comes first, so the value ends at 4; the first purchase goes 20, then 5, then 4.
		_validationTrials--;
	}
	
	void receiptValidationSuccessful()
	{
		FlurryController.logEventWithParameters("- In App Purchase - Receipt Validation - Success","Item",_transactionBeingValidated_iOS.productIdentifier);
		Debug.Log ("SKCM: Receipt Validation Succeeded");
		
		
		if (OnReceiptValidationSuccessful!= null) OnReceiptValidationSuccessful(_transactionBeingValidated_iOS);
		
		
		_transactionBeingValidated_iOS=null;
		_validationTrials=5;
	}
	
	void receiptValidationFailed(string statusCode){
		FlurryController.logEventWithParameters("- In App Purchase - Receipt Validation - Failed","Item",_transactionBeingValidated_iOS.productIdentifier);
		Debug.Log ("SKCM: Receipt Validation Failed: "+statusCode);
	
		// 21007 marks a sandbox receipt; the budget is reset to 5 before validating again.
		if (statusCode == "21007") 
		{ //Sandbox Receipt
			Debug.Log ("SKCM: This receipt is a sandbox receipt, but it was sent to the production service for verification. Check against production server now.");
		
			_validationTrials=5;
			
			validateReceipt(_transactionBeingValidated_iOS,true);
		}
		else
		{
			// Any other code retries while attempts remain; once none remain, the failure is
			// announced and the transaction and budget are reset.
			if(_validationTrials >0)
			{
				Debug.Log ("SKCM: Retry receipt validation. Trials left: "+_validationTrials);
				
				validateReceipt(_transactionBeingValidated_iOS,true);
			}
			else
			{
				if (OnReceiptValidationFailed!= null) OnReceiptValidationFailed(_transactionBeingValidated_iOS);
				
				_transactionBeingValidated_iOS=null;
				_validationTrials=5;
			}
		}
	}
	
	void receiptValidationRawResponseReceivedEvent(string response)
	{
		// The raw response is logged only in the macOS editor and on Android.
		if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.Android)
		{
			Debug.Log("SKCM: Receipt Validation Raw Response: " + response);
		}		
		
		// Empty, unparsable and status-less responses all count as failures with an empty code,
		// which goes to the non-sandbox branch.
		if (string.IsNullOrEmpty(response)){
			receiptValidationFailed(string.Empty);
		}
		else
		{
			var result = Json.Deserialize(response) as Dictionary<string, object>;

			if(result==null){
				Debug.Log("SKCM: Receipt Validation Raw Response cannot be deserialized");
				receiptValidationFailed(string.Empty);
				return;
			}
			if (!result.ContainsKey("status")){
				Debug.Log("SKCM: Receipt Validation Raw Response does not contain status key");
				receiptValidationFailed(string.Empty);
				return;
			}
			
			//if sandbox receipt, status is 21007
			int status_code = (int)((long)result["status"]);
			// Status 0 counts as success only if the response also has a receipt object containing
			// item_id.
			if(status_code==0){

				if (!result.ContainsKey("receipt")){
					Debug.Log("SKCM: Receipt Validation Raw Response does not contain receipt key");
					receiptValidationFailed(string.Empty);
					return;
				}
				
				var receipt = (Dictionary<string,object>)result["receipt"];
				
				if (receipt==null){
					Debug.Log("SKCM: Receipt Validation Receipt is null");
					receiptValidationFailed(string.Empty);
					return;
				}
				
				if (!receipt.ContainsKey("item_id")){
					Debug.Log("SKCM: Receipt validation failed with unkwown reason");
					receiptValidationFailed(string.Empty);
					return;
				}
				
				receiptValidationSuccessful();
				
			}else{
				receiptValidationFailed(status_code.ToString());
			}
		}
	
	}
	
	
	void restoreTransactionsFinishedEvent()
	{
		if (OnRestoreProductsSuccessful!=null) OnRestoreProductsSuccessful();
		
		IsRestoringProducts = false;
	}
	
	void restoreTransactionsFailedEvent( string error )
	{
		if (OnRestoreProductsFailed!=null) OnRestoreProductsFailed(error);
		
		IsRestoringProducts = false;
	}
	
	void queryInventorySucceededEvent_google(List<GooglePurchase> gPurchases, List<GoogleSkuInfo> gSKUInfos)
    {
		// Purchased non-consumables found in the inventory are announced again with quantity 1 as
		// restored purchases; consumables and unpurchased entries are skipped.
		foreach(GooglePurchase gPurchase in gPurchases)
		{
			// only add coins when the purchased are done , in the case of canceling, you just won't see anything
			if(gPurchase.purchaseState==GooglePurchase.GooglePurchaseState.Purchased){
				
				Debug.Log("Product purchased: "+gPurchase.productId);
				
				InAppPurchaseInfo iapInfo = PlatformSettings.GetCurrentPlatformInfo().getInAppPurchaseInfo(gPurchase.productId);
			
				if (iapInfo.iapItemType == IAPItemType.NonConsumable)			// non consumable only
				{
					if (OnStoreProductPurchased!=null) OnStoreProductPurchased(iapInfo,1);				//restored purchase
					
					
				}
			}
		}
		
		// Each SKU is copied into a new StoreKitProduct, with only identifier, description and
		// price, and the whole dictionary is replaced as on the StoreKit path.
		_Products=new Dictionary<string,StoreKitProduct>();
		
		List<StoreKitProduct> newAvailableProducts = new List<StoreKitProduct>();
		
		foreach(GoogleSkuInfo gSKUInfo in gSKUInfos)
		{
			Debug.Log("Product queried: "+gSKUInfo.productId);
			
			StoreKitProduct p = new StoreKitProduct();
			
			p.productIdentifier = gSKUInfo.productId;
			
			p.description = gSKUInfo.description;
			
			p.price = gSKUInfo.price;
			
			_Products[gSKUInfo.productId] = p;
			
			newAvailableProducts.Add(p);
		}
		
		// A successful inventory query reports both a product list and a finished restore.
		if (OnProductListReceived!=null) OnProductListReceived(newAvailableProducts);
		
		if (OnRestoreProductsSuccessful!=null) OnRestoreProductsSuccessful();
		
		IsRestoringProducts = false;
        
    }
	
	void queryInventoryFailedEvent_google(string error)
    {
        // A failed query is reported as both a restore failure and a product-list failure.
        if (OnRestoreProductsFailed!=null) OnRestoreProductsFailed(error);
		
		if (OnProductListReceiveFail!=null) OnProductListReceiveFail(error);
		
		IsRestoringProducts = false;
    }

	public static Dictionary<string,StoreKitProduct> Products
	{
		get
		{
			return _Products;
		}
	}

	/// <summary>
	/// True while a fetch is flagged, or once any list has been stored, even if a later fetch
	/// failed.
	/// </summary>
	public static bool IsFetchingOrFetchedProducts(){
		return Products != null || IsFetchingProductList;
	}

}
