// Stands in for Android.BillingClient.Api.SkuDetailsParams: the products asked for and their type.
using System.Collections.Generic;

namespace Android.BillingClient.Api
{
    public class SkuDetailsParams : Java.Lang.Object
    {
        public IList<string> SkusList { get; private set; }

        public string SkuType { get; private set; }

        public static Builder NewBuilder() => new Builder();

        public class Builder : Java.Lang.Object
        {
            private readonly SkuDetailsParams _params = new SkuDetailsParams();

            public Builder SetSkusList(IList<string> skusList)
            {
                _params.SkusList = skusList;
                return this;
            }

            public Builder SetType(string type)
            {
                _params.SkuType = type;
                return this;
            }

            /// <summary>
            /// Unlike Play Billing, which throws when no SKU type is set, builds regardless.
            /// </summary>
            public SkuDetailsParams Build() => _params;
        }
    }
}
