// Internal because PurchasePackage is internal.
internal delegate void PurchaseDelegate(Assets.Scripts.InApp.PurchasePackage package);
