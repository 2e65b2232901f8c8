// Stand-in for Prime31's Google in-app billing plugin: a store that answers unpaid. Only a test's own
// call to paymentsAccepted lets a purchase through; the product is then owned until consumed. As on
// the device, a purchase is answered on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;

	public override string ToString()
	{
		return productId;
	}
}

public class GoogleSkuInfo { }

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string, int> purchaseFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}

public static class GoogleIAB
{
	internal static bool paymentsAccepted;
	static List<string> owned = new List<string>();

	/// <summary>
	/// The key is ignored, and billing is always reported as supported.
	/// </summary>
	public static void init(string publicKey)
	{
		if (GoogleIABManager.billingSupportedEvent != null)
			GoogleIABManager.billingSupportedEvent();
	}

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
		{
			// Each sku gets an empty info, with no price or title.
			infos.Add(new GoogleSkuInfo());
			if (owned.Contains(sku))
				purchases.Add(new GooglePurchase { productId = sku });
		}
		if (GoogleIABManager.queryInventorySucceededEvent != null)
			GoogleIABManager.queryInventorySucceededEvent(purchases, infos);
	}

	public static void purchaseProduct(string sku)
	{
		World.nextFrame.Add(() => Answer(sku));
	}

	static void Answer(string sku)
	{
		if (!paymentsAccepted)
		{
			Console.WriteLine("[billing] " + sku + ": not paid");
			if (GoogleIABManager.purchaseFailedEvent != null)
				GoogleIABManager.purchaseFailedEvent("payment declined", 1);
			return;
		}
		owned.Add(sku);
		Console.WriteLine("[billing] " + sku + ": paid");
		if (GoogleIABManager.purchaseSucceededEvent != null)
			GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = sku });
	}

	public static void consumeProduct(string sku)
	{
		if (!owned.Remove(sku))
		{
			if (GoogleIABManager.consumePurchaseFailedEvent != null)
				GoogleIABManager.consumePurchaseFailedEvent(sku + " is not owned");
			return;
		}
		if (GoogleIABManager.consumePurchaseSucceededEvent != null)
			GoogleIABManager.consumePurchaseSucceededEvent(new GooglePurchase { productId = sku });
	}

	public static void consumeProducts(string[] skus)
	{
		foreach (string sku in skus)
			consumeProduct(sku);
	}
}
