/*
 * Static pass-throughs to the GoogleIAB plugin for initialization, inventory queries, purchases
 * and consumption; the methods return nothing and keep no state.
 */
using UnityEngine;

public class IAPManager
{
    //  Start
    public static void InitializeIAP()
    {
        GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");
    }

    public static void RetrievePurchasedProduct(string[] productList)
    {
        GoogleIAB.queryInventory(productList);
    }

    public static void PurchaseProduct(string product)
    {
        GoogleIAB.purchaseProduct(product);
    }

    public static void ConsumeProduct(string product)
    {
        GoogleIAB.consumeProduct(product);
    }

    /// <summary>
    /// Overload that consumes a whole batch of products in one plugin call.
    /// </summary>
    public static void ConsumeProduct(string[] productList)
    {
        GoogleIAB.consumeProducts(productList);
    }

}
