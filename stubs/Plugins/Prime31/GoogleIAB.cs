// Stand-in for Prime31's Google in-app billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo, GoogleIABEventListener): each code asked for is a product, priced from the game's Cash table, but nothing is ever paid; a purchase fails as cancelled.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public static class GoogleIAB
{
    public static void init(string publicKey) { GoogleIABManager.BillingSupported(); }
    public static void enableLogging(bool shouldEnable) { }
    public static void setAutoVerifySignatures(bool shouldVerify) { }
    public static void unbindService() { }

    /// <summary>Nothing is owned; each code asked for is a product listed under its code, priced as the store would list it (GoogleIABManager.Price).</summary>
    public static void queryInventory(string[] skus) { GoogleIABManager.QueryInventorySucceeded(skus); }

    /// <summary>Always fails as cancelled by the user.</summary>
    public static void purchaseProduct(string sku) { GoogleIABManager.PurchaseFailed("User canceled the purchase: " + sku); }

    /// <summary>Nothing is owned, so there is nothing to consume.</summary>
    public static void consumeProduct(string sku) { GoogleIABManager.ConsumeFailed("Item not owned: " + sku); }

    public static void consumeProducts(string[] skus)
    {
        foreach (string sku in skus) consumeProduct(sku);
    }
}

/// <summary>The billing events, raised at once from the GoogleIAB call that causes them.</summary>
public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
    internal static void QueryInventorySucceeded(string[] skus)
    {
        List<GoogleSkuInfo> products = new List<GoogleSkuInfo>();
        string[] cashRows = ((TextAsset)Resources.Load("RawResources/Data/Cash", typeof(TextAsset))).text.Split('\n');
        foreach (string sku in skus) products.Add(new GoogleSkuInfo { productId = sku, title = sku, price = Price(sku, cashRows) });
        if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(new List<GooglePurchase>(), products);
    }

    /// <summary>
    /// The store's price text for a product: in dollars, the Price that the game's Cash table gives for the crystal count the
    /// code names first (the game reads that count from the title); empty for a code the table has no row for.
    /// </summary>
    static string Price(string sku, string[] cashRows)
    {
        string crystals = Regex.Match(sku, @"\d+").Value;
        foreach (string row in cashRows)
        {
            string[] cells = row.Trim().Split('|');
            if (cells[0] == crystals) return "$" + cells[1];
        }
        return string.Empty;
    }

    internal static void PurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
    internal static void ConsumeFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }

    /// <summary>For tests only: raises purchaseSucceededEvent as if the store had been paid. Nothing in the game or host calls it.</summary>
    public static void TestOnlyRaisePurchaseSucceeded(GooglePurchase purchase)
    {
        if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
    }
}

public class GooglePurchase
{
    public string orderId, packageName, productId, purchaseToken, signature;
    public long purchaseTime;
    public int purchaseState;
}

public class GoogleSkuInfo
{
    public string title, price, productId;
}

public class GoogleIABEventListener : MonoBehaviour { }
