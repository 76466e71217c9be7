// Stands in for Android.BillingClient.Api.ConsumeParams: the purchase token a request is about.
namespace Android.BillingClient.Api
{
    public class ConsumeParams : Java.Lang.Object
    {
        public string PurchaseToken { get; private set; }

        public static Builder NewBuilder() => new Builder();

        public class Builder : Java.Lang.Object
        {
            private readonly ConsumeParams _params = new ConsumeParams();

            public Builder SetPurchaseToken(string purchaseToken)
            {
                _params.PurchaseToken = purchaseToken;
                return this;
            }

            /// <summary>
            /// Unlike Play Billing, builds even when no purchase token was set.
            /// </summary>
            public ConsumeParams Build() => _params;
        }
    }
}
