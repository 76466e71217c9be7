// Stands in for Android.BillingClient.Api.IPurchasesUpdatedListener: told of the end of a purchase flow.
using System.Collections.Generic;

namespace Android.BillingClient.Api
{
    public interface IPurchasesUpdatedListener : Android.Runtime.IJavaObject
    {
        void OnPurchasesUpdated(BillingResult billingResult, IList<Purchase> purchases);
    }
}
