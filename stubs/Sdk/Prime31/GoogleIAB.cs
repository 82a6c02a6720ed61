// Stand-in for Prime31's Google Play billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo,
// Prime31.Utils): a store where nothing is paid. queryInventory reports no purchases, and purchaseProduct
// fires purchaseFailedEvent, unless a test has called SucceedNextPurchaseForTest just before.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
    public string orderId { get; set; }
    public string productId { get; set; }
    public string signature { get; set; }
}

public class GoogleSkuInfo
{
    public string productId { get; set; }
    public string price { get; set; }
    public string priceCurrencyCode { get; set; }
    public long priceAmountMicros { get; set; }
}

public static class GoogleIABManager
{
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;

    internal static void OnPurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
    internal static void OnPurchaseFailed(string error, int response) { if (purchaseFailedEvent != null) purchaseFailedEvent(error, response); }
    internal static void OnConsumeSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }

    internal static void OnQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
    }
}

public static class GoogleIAB
{
    static bool nextPurchasePaid;
    static readonly Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();

    // For a test only: the next purchaseProduct call succeeds once.
    public static void SucceedNextPurchaseForTest() { nextPurchasePaid = true; }

    // A new world (Host.Reset) starts with nothing paid or owned.
    internal static void Forget() { nextPurchasePaid = false; owned.Clear(); }

    public static void queryInventory(string[] skus)
    {
        // The sku list is empty too, so no price comes back for the requested skus; the plugin
        // returns the store details of each sku it finds.
        GoogleIABManager.OnQueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
    }

    public static void purchaseProduct(string sku, string developerPayload)
    {
        // Both outcomes fire their event before purchaseProduct returns, while the plugin raises
        // them later, once the store answers.
        if (!nextPurchasePaid)
        {
            GoogleIABManager.OnPurchaseFailed("Purchase not completed: " + sku, 1);
            return;
        }
        nextPurchasePaid = false;
        var purchase = new GooglePurchase { orderId = "test." + sku, productId = sku, signature = "" };
        owned[sku] = purchase;
        GoogleIABManager.OnPurchaseSucceeded(purchase);
    }

    public static void consumeProduct(string sku)
    {
        GooglePurchase purchase;
        // An sku that is not owned ends silently here with no event, where the plugin raises
        // consumePurchaseFailedEvent.
        if (!owned.TryGetValue(sku, out purchase)) return;
        owned.Remove(sku);
        GoogleIABManager.OnConsumeSucceeded(purchase);
    }
}

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj) { Debug.Log(obj); }
    }
}
