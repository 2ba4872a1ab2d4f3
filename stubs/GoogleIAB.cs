// Stand-in for the store billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo): billing is supported, the inventory owns nothing at first, and every purchase
// fails as unpaid. Only a test may set paysInTest, so that purchases go through and are owned
// until consumed.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
    public string productId;
    public override string ToString() { return "purchase " + productId; }
}

public class GoogleSkuInfo
{
    public string productId;
    public override string ToString() { return "sku " + productId; }
}

public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    /// <summary>
    /// Each event fires during the call that causes it, and one with no subscriber throws
    /// NullReferenceException, whereas the store plug-in reports results later, once the store
    /// replies.
    /// </summary>
    internal static void BillingSupported() { billingSupportedEvent(); }
    internal static void InventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent(purchases, skus); }
    internal static void PurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent(purchase); }
    internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent(error, response); }
    internal static void ConsumeSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent(purchase); }
    internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent(error); }
}

public static class GoogleIAB
{
    public const int RESULT_USER_CANCELED = 1, RESULT_ITEM_ALREADY_OWNED = 7;
    public static readonly List<string> owned = new List<string>();
    public static bool paysInTest;

    public static void init(string publicKey) { GoogleIABManager.BillingSupported(); }
    /// <summary>
    /// Nothing is verified here; the plug-in checks purchase signatures against the public key
    /// given to init.
    /// </summary>
    public static void setAutoVerifySignatures(bool verify) { }

    public static void queryInventory(string[] skus)
    {
        var purchases = new List<GooglePurchase>();
        var infos = new List<GoogleSkuInfo>();
        foreach (var sku in skus)
        {
            infos.Add(new GoogleSkuInfo { productId = sku });
            if (owned.Contains(sku)) purchases.Add(new GooglePurchase { productId = sku });
        }
        GoogleIABManager.InventoryQueried(purchases, infos);
    }

    public static void purchaseProduct(string productId)
    {
        if (owned.Contains(productId))
            GoogleIABManager.PurchaseFailed("Item already owned", RESULT_ITEM_ALREADY_OWNED);
        else if (!paysInTest)
            GoogleIABManager.PurchaseFailed("Not paid", RESULT_USER_CANCELED);
        else
        {
            owned.Add(productId);
            GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = productId });
        }
    }

    public static void consumeProduct(string productId)
    {
        if (owned.Remove(productId))
            GoogleIABManager.ConsumeSucceeded(new GooglePurchase { productId = productId });
        else
            GoogleIABManager.ConsumeFailed("Item not owned");
    }
}
