using System.Collections.Generic;
using Android.BillingClient.Api;

namespace InAppPurchases.GooglePlay.Adapters
{
    /// <summary>
    /// A billing result with the purchases that came with it. The store sends no list with a
    /// cancelled or failed flow; it reads as empty, since the purchase flow looks through it for its
    /// product.
    /// </summary>
    public class BillingClientResult : BillingClientResultBase
    {
        public readonly IList<global::Android.BillingClient.Api.Purchase> PurchaseList;

        public BillingClientResult(BillingResult billingResult, IList<global::Android.BillingClient.Api.Purchase> purchaseList)
            : base(billingResult)
        {
            PurchaseList = purchaseList ?? new List<global::Android.BillingClient.Api.Purchase>();
        }
    }
}
