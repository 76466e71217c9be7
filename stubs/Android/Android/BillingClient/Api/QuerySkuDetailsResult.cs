// Stands in for Android.BillingClient.Api.QuerySkuDetailsResult: the products found, with the answer.
using System.Collections.Generic;

namespace Android.BillingClient.Api
{
    public class QuerySkuDetailsResult : Java.Lang.Object
    {
        internal QuerySkuDetailsResult(BillingResult result, IList<SkuDetails> skuDetails)
        {
            Result = result;
            SkuDetails = skuDetails;
        }

        public BillingResult Result { get; }

        public IList<SkuDetails> SkuDetails { get; }
    }
}
