/*
 * Google Play billing implementation of the purchase controller. Init subscribes to billing events
 * and starts the plugin; once billing is supported, the known product codes are queried and the
 * results fill the packages array in ProductCodes order. A purchase first passes a recharge check
 * through the user info manager, then starts the store purchase. Success sends the receipt to
 * GrantGoods and consumes the product, while an already-owned failure consumes and retries once
 * before reporting failure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.InApp
{
    internal class AndroidPurchaseController : AbstractPurchaseController
    {
		// client의 Google ID
        private const string LicenseKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
        
        /// <summary>
        /// Product ids indexed in parallel with ProductCodes; both arrays must keep the same length
        /// and order.
        /// </summary>
        private static readonly int[] ProductIDs = {
                        70001, 70002, 70003, 70004, 70005 };

        // Each product code is paired with the ProductID at the same index above.
        private static readonly string[] ProductCodes = {
                        "com.example.runjumpsmashcrystal11.2208516_goo", "com.example.runjumpsmashcrystal60.2208517_goo", "com.example.runjumpsmashcrystal135.2208518_goo", "com.example.runjumpsmashcrystal375.2208519_goo", "com.example.runjumpsmashcrystal675.2208520_goo" };

        private PurchasePackage[] packages;
        /// <summary>
        /// Limits the already-owned recovery to one consume-and-retry per purchase;
        /// PurchasePackageInternal resets it.
        /// </summary>
        private bool purchaseRetried;

        /// <summary>
        /// Handlers are attached before init so the events it raises, including billing-supported,
        /// reach this object; calling Init twice would attach each handler twice.
        /// </summary>
        public override void Init()
        {
            GoogleIABManager.queryInventorySucceededEvent += this.queryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent += this.queryInventoryFailedEvent;
            GoogleIABManager.billingNotSupportedEvent += this.billingNotSupportedEvent;
            GoogleIABManager.billingSupportedEvent += this.billingSupportedEvent;
            GoogleIABManager.purchaseFailedEvent += this.purchaseFailedEvent;
            GoogleIABManager.purchaseSucceededEvent += this.purchaseSucceededEvent;
            GoogleIAB.enableLogging(true);
            GoogleIAB.setAutoVerifySignatures(true);
            GoogleIAB.init(LicenseKey);
        }

        private void billingSupportedEvent()
        {
            GoogleIAB.queryInventory(ProductCodes);
        }

        private void billingNotSupportedEvent(string obj)
        {
            Debug.Log("Billing not supported.");
        }

        private void queryInventoryFailedEvent(string obj)
        {
            Debug.Log("Querying inventory failed");
        }

        private void purchaseSucceededEvent(GooglePurchase purchase)
        {
            // Rebuilds the receipt as a JSON string from the purchase fields and passes it to
            // GrantGoods with the signature; the doubled braces are string.Format escapes for
            // literal braces.
            string originalJson = string.Format("{{\"orderId\":\"{0}\",\"packageName\":\"{1}\",\"productId\":\"{2}\",\"purchaseTime\":{3},\"purchaseState\":{4},\"purchaseToken\":\"{5}\"}}",
                purchase.orderId, purchase.packageName, purchase.productId, purchase.purchaseTime.ToString(), ((int)purchase.purchaseState).ToString(), purchase.purchaseToken);
            GrantGoods(purchase.orderId, purchase.productId, purchase.purchaseTime.ToString(), originalJson, purchase.signature);
            // Consuming after the grant request lets the same product be bought again.
            GoogleIAB.consumeProduct(purchase.productId);
        }

        private void purchaseFailedEvent(string error)
        {
            // If the source failed as a result of already owning the product, and this is the first time, then consume and retry the product.
            if (!purchaseRetried && error.IndexOf("Item Already Owned", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                purchaseRetried = true;

                Debug.Log("Product " + currentPackage.ProductCode + " is already owned; consuming it and retrying purchase.");
                // These handlers are attached per retry, and each one detaches itself when it
                // runs.
                GoogleIABManager.consumePurchaseSucceededEvent += retryPurchase;
                GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
                GoogleIAB.consumeProduct(currentPackage.ProductCode);
                return;
            }

            Debug.Log(error);
            BuyGoodsCallbackFailed();
        }

        private void retryPurchase(GooglePurchase obj)
        {
            Debug.Log("Purchase successfully consumed; retrying purchase");
            GoogleIABManager.consumePurchaseSucceededEvent -= retryPurchase;
            PurchasePackage2();
        }

        private void consumePurchaseFailedEvent(string error)
        {
            Debug.Log(error);
            GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
            BuyGoodsCallbackFailed();
        }

        //처음 게임에 접속할 때 한번만 불리며, 모든 제품의 정보를 불러온다
        private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
        {
            // Slots stay null for a known product missing from the response, and store products
            // absent from ProductCodes are logged and skipped.
            packages = new PurchasePackage[ProductCodes.Length];
            foreach (GoogleSkuInfo purchase in skus)
            {
                PurchasePackage pack = new AndroidPurchasePackage(purchase);
                int index = Array.IndexOf(ProductCodes, pack.ProductCode);

                if (index != -1)
                {
                    // Example: a sku whose code is the third entry in ProductCodes gets index 2
                    // and product id 70003.
                    pack.ProductId = ProductIDs[index];
                    packages[index] = pack;
                }
                else
                {
                    Debug.Log(String.Format("[AndroidPurchaseController] Cannot find '{0}' in known ProductCodes.", pack.ProductCode));
                }
            }
        }

        public override IEnumerable<PurchasePackage> Packages
        {
            // Null until the inventory query succeeds.
            get { return packages; }
        }


        /// <summary>
        /// Reads currentPackage instead of the parameter; the base class sets both to the same
        /// package before calling. PurchasePackage2 starts the store purchase only after the
        /// recharge check succeeds.
        /// </summary>
        protected override void PurchasePackageInternal(PurchasePackage package)
        {
            purchaseRetried = false;

            MyApplication app = MyApplication.Instance;
            app.UserInfoManager.GetCheckRechargeCashInfo(
                    currentPackage.ProductId,
                    new RechargeCashDelegate(PurchasePackage2),
                    new RechargeCashFailedDelegate(BuyGoodsCallbackFailed));
        }

        private void PurchasePackage2()
        {
            GoogleIAB.purchaseProduct(currentPackage.ProductCode);
        }
    }
}
