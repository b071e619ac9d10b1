/*
 * Shared purchase flow for in-app packages. PurchasePackage records the package and the success
 * and failure callbacks, then hands off to the platform subclass through PurchasePackageInternal.
 * The subclass later calls GrantGoods with store receipt data, and the outcome of that request
 * reaches the caller through BuyGoodsCallbackSuccess or BuyGoodsCallbackFailed. Only one
 * purchase's state is held at a time, so starting another replaces the stored package and
 * callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.InApp
{
    internal abstract class AbstractPurchaseController
    {
        private static AbstractPurchaseController instance;
        protected PurchasePackage currentPackage;
        private PurchaseDelegate onSuccess;
        private PurchaseDelegate onFailure;

        public abstract void Init();
        public abstract IEnumerable<PurchasePackage> Packages { get; }
        protected abstract void PurchasePackageInternal(PurchasePackage package);

        protected void BuyGoodsCallbackSuccess()
        {
            onSuccess(currentPackage);
        }

        protected void BuyGoodsCallbackFailed()
        {
            onFailure(currentPackage);
        }

        /// <summary>
        /// Lazily creates the Android implementation on first access; no other platform is chosen
        /// here.
        /// </summary>
        public static AbstractPurchaseController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AndroidPurchaseController();
                }

                return instance;
            }
        }

        /// <summary>
        /// 결제 패키지를 구매하자.
        /// </summary>
        /// <param name="package">결제 패키지</param>
        /// <param name="onSuccess">성공 시 할 작업</param>
        /// <param name="onFailure">실패 시 할 작업</param>
        public void PurchasePackage(PurchasePackage package, PurchaseDelegate onSuccess, PurchaseDelegate onFailure)
        {
            currentPackage = package;
            this.onSuccess = onSuccess;
            this.onFailure = onFailure;
            PurchasePackageInternal(package);
        }

        protected void GrantGoods(string orderId, string productId, string buyTime, string originalJson, string signature)
        {
            MyApplication app = MyApplication.Instance;

            // Combines the sid from the earlier recharge check with the current package's game
            // balance and recharge amount and the store receipt fields.
            app.UserInfoManager.GetEndCheckRechargeCashInfo(
				app.NetworkManager.NetInOutData.CheckRechargeInfo().Out_Sid,
                currentPackage.GameBalance, 
                currentPackage.RechargeAmount, 
                orderId, 
                productId, 
                buyTime, 
                originalJson, 
                signature, new RechargeCashDelegate(BuyGoodsCallbackSuccess), 
                new RechargeCashFailedDelegate(BuyGoodsCallbackFailed));
        }
    }
}
