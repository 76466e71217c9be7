// Stands in for Android.BillingClient.Api.BillingResult: an answer code of Google Play Billing with its message.
namespace Android.BillingClient.Api
{
    public class BillingResult : Java.Lang.Object
    {
        internal BillingResult(BillingResponseCode responseCode, string debugMessage = "")
        {
            ResponseCode = responseCode;
            DebugMessage = debugMessage;
        }

        public BillingResponseCode ResponseCode { get; }

        public string DebugMessage { get; }

        public override string ToString() => $"Response Code: {ResponseCode}, Debug Message: {DebugMessage}";
    }
}
