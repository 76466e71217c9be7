/*
 * Holds the BillingResult of a billing call and exposes its Ok and user-cancelled checks through
 * the extension methods. ToString gives the response code and debug message, which exception
 * messages embed.
 */
using Android.BillingClient.Api;
using InAppPurchases.GooglePlay.Extension;

namespace InAppPurchases.GooglePlay.Adapters
{
    public abstract class BillingClientResultBase
    {
        public readonly BillingResult BillingResult;

        protected BillingClientResultBase(BillingResult billingResult)
        {
            BillingResult = billingResult;
        }
        
        public bool IsOk() => BillingResult.IsOk();
        public bool IsUserCancelled() => BillingResult.IsUserCanceled();

        public override string ToString()
        {
            return $"ResponseCode = {BillingResult.ResponseCode}, debugMessage = {BillingResult.DebugMessage}";
        }
    }
}
