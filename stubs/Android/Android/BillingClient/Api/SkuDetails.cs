// Stands in for Android.BillingClient.Api.SkuDetails: a product the store sells, at its price.
namespace Android.BillingClient.Api
{
    public class SkuDetails : Java.Lang.Object
    {
        internal SkuDetails(string sku, string type, string price, long priceAmountMicros, string priceCurrencyCode, string title)
        {
            Sku = sku;
            Type = type;
            Price = price;
            PriceAmountMicros = priceAmountMicros;
            PriceCurrencyCode = priceCurrencyCode;
            Title = title;
        }

        public string Sku { get; }

        public string Type { get; }

        /// <summary>The price as the store shows it, with its currency sign.</summary>
        public string Price { get; }

        public long PriceAmountMicros { get; }

        public string PriceCurrencyCode { get; }

        public string Title { get; }
    }
}
