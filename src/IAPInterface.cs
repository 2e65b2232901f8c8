/*
 * Connects game code to in-app billing by forwarding purchase and inventory requests to IAPManager
 * and by handling the GoogleIABManager store events it subscribes to in Start and removes on quit.
 * A completed purchase is consumed right away, and then the optional callback stored by
 * PurchaseProduct runs. ConsumePreviousPurchasedProduct sets a flag so that the next successful
 * inventory query consumes every purchase it returns. The object survives scene loads, so these
 * handlers keep running across levels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class IAPInterface : MonoBehaviour {

	/// <summary>
	/// Holds the callback from the most recent PurchaseProduct call that supplied one. It is kept
	/// after it runs, so a later purchase made without a callback still invokes it.
	/// </summary>
	private Action callback;
	/// <summary>
	/// Set by ConsumePreviousPurchasedProduct and cleared once an inventory result has been
	/// handled. A failed query leaves it set.
	/// </summary>
	private bool consumeAll;

	// Use this for initialization
	void Awake()
	{
		// Keeps this component alive across scene loads so that store events arriving after a
		// level change still reach it.
		DontDestroyOnLoad (this);
	}

	void Start () 
	{
		AddEventsListener ();
		IAPManager.InitializeIAP ();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	private void OnApplicationQuit()
	{
		RemoveEventsListener ();
	}

	// -------------------------- Public methods ------------------------ //

	public void PurchaseProduct(string product)
	{
		IAPManager.PurchaseProduct (product);
	}

	public void PurchaseProduct(string product, Action purchaseCallback)
	{
		IAPManager.PurchaseProduct (product);
		// The callback is stored after the request is started, and it replaces any earlier one.
		this.callback = purchaseCallback;
	}

	public void ConsumePreviousPurchasedProduct(string[] productList)
	{
		this.consumeAll = true;
		IAPManager.RetrievePurchasedProduct (productList);
	}

	// -------------------------- Private methods ------------------------ //
	
	private void AddEventsListener()
	{
		GoogleIABManager.billingSupportedEvent += OnStoreInitialize;
		GoogleIABManager.billingNotSupportedEvent += OnStoreInitializeFailed;
		
		GoogleIABManager.queryInventorySucceededEvent += OnPurchasedProductDetailsRetrieve;
		GoogleIABManager.queryInventoryFailedEvent += OnFailedToRetrievePurchasedProduct;
		
		GoogleIABManager.purchaseSucceededEvent += OnProductPurchaseComplete;
		GoogleIABManager.purchaseFailedEvent += OnProductPurchaseFailed;
		
		GoogleIABManager.consumePurchaseSucceededEvent += OnProductConsumed;
		GoogleIABManager.consumePurchaseFailedEvent += OnProductConsumptionFailed;
	}
	
	private void RemoveEventsListener()
	{
		GoogleIABManager.billingSupportedEvent -= OnStoreInitialize;
		GoogleIABManager.billingNotSupportedEvent -= OnStoreInitializeFailed;
		
		GoogleIABManager.queryInventorySucceededEvent -= OnPurchasedProductDetailsRetrieve;
		GoogleIABManager.queryInventoryFailedEvent -= OnFailedToRetrievePurchasedProduct;
		
		GoogleIABManager.purchaseSucceededEvent -= OnProductPurchaseComplete;
		GoogleIABManager.purchaseFailedEvent -= OnProductPurchaseFailed;
		
		GoogleIABManager.consumePurchaseSucceededEvent -= OnProductConsumed;
		GoogleIABManager.consumePurchaseFailedEvent -= OnProductConsumptionFailed;
	}
	
	
	
	private void OnStoreInitialize()
	{
		Debug.Log ("Store initialized");
	}
	
	private void OnStoreInitializeFailed(string error)
	{
		Debug.Log ("Store initialization failed: " + error);
	}
	
	private void OnPurchasedProductDetailsRetrieve(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		Debug.Log (string.Format ("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );


		// Only inventory queries requested through ConsumePreviousPurchasedProduct lead to
		// consumption. Other query results are only logged.
		if (this.consumeAll) 
		{
			foreach(GooglePurchase purchase in purchases)
			{
				IAPManager.ConsumeProduct(purchase.productId);
			}
			this.consumeAll = false;
		}
	}
	
	private void OnFailedToRetrievePurchasedProduct(string error)
	{
		Debug.Log ("Failed to retrieve deatils of purchased product: " + error);
	}
	
	
	private void OnProductPurchaseComplete(GooglePurchase purchase)
	{
		Debug.Log ("Purchase Complete: " + purchase);
		// Each successful purchase is consumed immediately, which lets the product be bought
		// again. The callback runs without waiting for the consume result.
		IAPManager.ConsumeProduct (purchase.productId);

		if( this.callback != null)
			this.callback();
	}
	
	private void OnProductPurchaseFailed(string error, int response )
	{
		Debug.Log ("Purchase Failed: " + error + ", response: " + response);
	}
	
	
	private void OnProductConsumed(GooglePurchase purchase)
	{
		Debug.Log ("Product Consume: " + purchase);
	}
	
	private void OnProductConsumptionFailed(string error)
	{
		Debug.Log ("Product Consumption Failed: " + error);
	}
	
}
