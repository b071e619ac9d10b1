/*
 * Simulates the in-app purchase flow without a store. It offers a fixed list of five packages, and
 * a purchase asks the game server to check the recharge for currentPackage. On success the chain
 * runs PurchasePackage2, then PurchaseProduct3, which grants the goods with locally made
 * transaction data. On failure it runs BuyGoodsCallbackFailed. currentPackage must be set before
 * PurchasePackageInternal runs, since every step reads it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Assets.Scripts.Core;
using UnityEngine;
using JsonFx.Json;

namespace Assets.Scripts.InApp
{
    class MockPurchaseController : AbstractPurchaseController
    {
        public MockPurchaseController() {
        }

        /// <summary>
        /// Iterator property: each enumeration builds five new PurchasePackage objects, so changes
        /// made to a yielded package are lost on the next enumeration.
        /// </summary>
        public override IEnumerable<PurchasePackage> Packages
        {
            get
            {
                yield return new PurchasePackage
                {
                    Name = "Crystal 11", ProductId = 60001, ProductCode = "com.marvel.runjumpsmashcrystal11.2208230_goo", RechargeAmount = 0.99f, GameBalance = 11, Price = "$1"
                };
                yield return new PurchasePackage
                {
                    Name = "Crystal 60", ProductId = 60002, ProductCode = "com.marvel.runjumpsmashcrystal60.2208231_goo", RechargeAmount = 4.99f, GameBalance = 60, Price = "$2"
                };
                yield return new PurchasePackage
                {
                    Name = "Crystal 135", ProductId = 60003, ProductCode = "com.marvel.runjumpsmashcrystal135.2208232_goo", RechargeAmount = 9.99f, GameBalance = 135, Price = "$3"
                 };
                yield return new PurchasePackage
                {
                    Name = "Crystal 375", ProductId = 60004, ProductCode = "com.marvel.runjumpsmashcrystal375.2208234_goo", RechargeAmount = 24.99f, GameBalance = 375, Price = "$4"
                     };
                yield return new PurchasePackage
                {
                    Name = "Crystal 675", ProductId = 60005, ProductCode = "com.marvel.runjumpsmashcrystal675.2208235_goo", RechargeAmount = 39.99f, GameBalance = 675, Price = "$5"
                         };
            }
        
        }
        /// <summary>
        /// Does nothing; this flow reaches the server only through PurchasePackageInternal.
        /// </summary>
        public override void Init()
        {
           
        }

        protected override void PurchasePackageInternal(PurchasePackage package)
        {
           Debug.Log("PurchasePackageInternal");
           // The product id comes from currentPackage, not from the package argument. The reply
           // goes to PurchasePackage2 on success and to BuyGoodsCallbackFailed on failure.
           MyApplication.Instance.NetworkManager.Net_CheckRecharge(currentPackage.ProductId, new DelDataReceiveComplete(PurchasePackage2), new DelDataReceiveFail(this.BuyGoodsCallbackFailed));
        }

        private void PurchasePackage2()
        {
            Debug.Log("PurchasePackage2");
            PurchaseProduct3();
        }

        protected void PurchaseProduct3()
        {
            Debug.Log("PurchaseProduct3");
            // Out_GoogleKey is read from the recharge-check reply that Net_CheckRecharge just
            // stored, so this must run only after that call succeeds.
            string text = MyApplication.Instance.NetworkManager.NetInOutData.CheckRechargeInfo().Out_GoogleKey;
            // Grants goods with a new GUID as the transaction id, the product id as text, the
            // local time, an empty JSON object as receipt and the key from the check reply.
            GrantGoods(Guid.NewGuid().ToString(), currentPackage.ProductId.ToString(), DateTime.Now.ToString(), "{}", text);
        }
    }

    /// <summary>
    /// Plain data holder for one package; ProductId is the value the purchase flow sends to the
    /// server and then grants.
    /// </summary>
    class PurchasePackage
    {
        public String Name { get; set; }

        public int ProductId { get; set; }

        public string ProductCode { get; set; }

        public float RechargeAmount { get; set; }

        public int GameBalance { get; set; }

        public string Price { get; set; }
    }
}
