/*
 * Describes a purchasable bundle, built from a JSON node or from a name and type, and runs its
 * Google Play purchase. purchaseProduct stores the callback; in the editor it calls the callback
 * at once, and elsewhere it subscribes to the billing success and failure events before requesting
 * the product. On success the callback runs, both handlers unsubscribe, and the product is
 * consumed with a handler that removes itself. On failure both handlers unsubscribe and the
 * product is consumed as well.
 */
using System;
using UnityEngine;

public class ItemsBundle
{
    public ItemsBundle()
    {

    }
    /// <summary>
    /// Only this constructor sets ShowInShop, so bundles made by the other constructors keep the
    /// default false.
    /// </summary>
    public ItemsBundle(JSONNode BundleJSON)
    {
        this.StoreType = (string) BundleJSON["storeType"];
        this.Base = BundleJSON["base"].AsInt;
        this.Bonus = BundleJSON["bonus"].AsInt;
        this.BundleName = (string) BundleJSON["bundleName"];
        // type is read as unsigned and cast through int to BundleType, so 2 maps to the enum
        // member with value 2.
        this.Type = (BundleType) (int) BundleJSON["type"].AsUInt;
        this.Id = (string)BundleJSON["id"];
        // The store product id comes from GooglePlayId, and the purchase and consume calls use it
        // rather than BundleName.
        BundleNameInStore = (string)BundleJSON["GooglePlayId"];
        ClientIconId = (string)BundleJSON["ClientIconId"];
        ShowInShop = true;
    }

    /// <summary>
    /// Uses the name as Id and as store product id; Base, Bonus and Price stay zero.
    /// </summary>
    public ItemsBundle(string BundleName, BundleType Type)
    {
        this.BundleName = BundleName;
        this.Type = Type;
        Id = BundleName;
        BundleNameInStore = BundleName;
    }

    public bool ShowInShop { get; set; }
    public string currencyCode { get; set; }
    public string Id { get; set; }
    public string BundleName { get; set; }
    public int Base { get; set; }
    public int Bonus { get; set; }
    public BundleType Type { get; set; }
    public float Price { get; set; }
    public long priceAmountMicros { get; set; }
    public string GooglePrice { get; set; }
    public string ClientIconId { get; set; }
    public string BundleNameInStore { get; set; }
    public string StoreType { get; set; }
    /// <summary>
    /// The callback saved by purchaseProduct and run by purchaseSucceededEvent; each new purchase
    /// overwrites it.
    /// </summary>
    Action Action;
    public void purchaseProduct(System.Action action)
    {
        Action = action;
        // In the editor no billing handlers are subscribed, and the callback runs straight away.
        if (Application.isEditor)
        {
            action();
            return;
        }

        MarketMadnessGameView.instance.googleAnalytics.LogEvent("Purchase", "purchaseClick", BundleName, 0);
        // Both handlers are subscribed on each call; the success and failure handlers each remove
        // the pair.
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIAB.purchaseProduct(BundleNameInStore, "totah");

        
    }

    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        // The callback runs before the handlers are removed and the product is consumed.
        Action();
        if (!Application.isEditor)
        {
            
            GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
            // The consume handler is subscribed before consumeProduct so that it sees the result;
            // it only unsubscribes itself.
            GoogleIABManager.consumePurchaseSucceededEvent += GoogleIABManager_consumePurchaseSucceededEvent;
            Prime31.Utils.logObject(purchase);
            if (Debug.isDebugBuild) Debug.Log("purchaseSucceededEvent: " + purchase);
            // Consuming the product lets the same store item be bought again.
            GoogleIAB.consumeProduct(BundleNameInStore);
            MarketMadnessGameView.instance.purchaseSucceededEvent(this, purchase);
        }
    }

    void purchaseFailedEvent(string arg1, int arg2)
    {
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        if (Debug.isDebugBuild) Debug.Log( arg1);
         MarketMadnessGameView.instance.googleAnalytics.LogEvent("Purchase", "purchaseFailed", BundleName, 0);
        // A failure also consumes the product id, but without subscribing the consume handler.
        GoogleIAB.consumeProduct(BundleNameInStore);
    }

    void GoogleIABManager_consumePurchaseSucceededEvent(GooglePurchase obj)
    {
        GoogleIABManager.consumePurchaseSucceededEvent -= GoogleIABManager_consumePurchaseSucceededEvent;
    }


    



}
