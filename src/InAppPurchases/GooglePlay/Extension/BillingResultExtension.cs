/*
 * Predicates that compare a BillingResult's ResponseCode with Ok or UserCancelled;
 * BillingClientResultBase delegates to them.
 */
using Android.BillingClient.Api;

namespace InAppPurchases.GooglePlay.Extension
{
    internal static class BillingResultExtension
    {
        public static bool IsOk(this BillingResult result)
        {
            return result.ResponseCode == BillingResponseCode.Ok;
        }

        public static bool IsUserCanceled(this BillingResult result)
        {
            return result.ResponseCode == BillingResponseCode.UserCancelled;
        }
    }
}
