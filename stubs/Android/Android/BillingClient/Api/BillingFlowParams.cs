// Stands in for Android.BillingClient.Api.BillingFlowParams: the product a purchase flow is for.
namespace Android.BillingClient.Api
{
    public class BillingFlowParams : Java.Lang.Object
    {
        public SkuDetails SkuDetails { get; private set; }

        public static Builder NewBuilder() => new Builder();

        public class Builder : Java.Lang.Object
        {
            private readonly BillingFlowParams _params = new BillingFlowParams();

            public Builder SetSkuDetails(SkuDetails skuDetails)
            {
                _params.SkuDetails = skuDetails;
                return this;
            }

            /// <summary>
            /// With no SkuDetails set, this stub builds anyway, while Play Billing's build throws.
            /// </summary>
            public BillingFlowParams Build() => _params;
        }
    }
}
