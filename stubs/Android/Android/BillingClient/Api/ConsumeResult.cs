// Stands in for Android.BillingClient.Api.ConsumeResult: the answer to a consume, with the token consumed.
namespace Android.BillingClient.Api
{
    public class ConsumeResult : Java.Lang.Object
    {
        internal ConsumeResult(BillingResult billingResult, string purchaseToken)
        {
            BillingResult = billingResult;
            PurchaseToken = purchaseToken;
        }

        public BillingResult BillingResult { get; }

        public string PurchaseToken { get; }
    }
}
