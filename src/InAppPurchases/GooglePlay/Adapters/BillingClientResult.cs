using System.Collections.Generic;
using Android.BillingClient.Api;

namespace InAppPurchases.GooglePlay.Adapters
{
    /// <summary>
    /// A billing result with the purchases that came with it; the list may be null.
    /// </summary>
    public class BillingClientResult : BillingClientResultBase
    {
        public readonly IList<global::Android.BillingClient.Api.Purchase> PurchaseList;

        public BillingClientResult(BillingResult billingResult, IList<global::Android.BillingClient.Api.Purchase> purchaseList)
            : base(billingResult)
        {
            PurchaseList = purchaseList;
        }
    }
}
