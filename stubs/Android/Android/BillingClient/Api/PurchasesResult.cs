// Stands in for Android.BillingClient.Api.Purchase.PurchasesResult: the purchases the store knows of, with the answer.
using System.Collections.Generic;

namespace Android.BillingClient.Api
{
    public class PurchasesResult : Java.Lang.Object
    {
        internal PurchasesResult(BillingResult billingResult, IList<Purchase> purchasesList)
        {
            BillingResult = billingResult;
            PurchasesList = purchasesList;
        }

        public BillingResult BillingResult { get; }

        public IList<Purchase> PurchasesList { get; }
    }
}
