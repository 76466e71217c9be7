// Stands in for Android.BillingClient.Api.Purchase: a purchase of the store, its JSON and the store's signature.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace Android.BillingClient.Api
{
    public class Purchase : Java.Lang.Object
    {
        internal Purchase(string sku, string orderId, string purchaseToken, PurchaseState purchaseState, bool isAutoRenewing)
        {
            Sku = sku;
            OrderId = orderId;
            PurchaseToken = purchaseToken;
            PurchaseState = purchaseState;
            IsAutoRenewing = isAutoRenewing;
            // This JSON holds five fields only, while Play's also carries the package name,
            // purchase time and acknowledged flag.
            OriginalJson = JsonSerializer.Serialize(new
            {
                orderId, productId = sku, purchaseToken, purchaseState = (int) purchaseState, autoRenewing = isAutoRenewing,
            });
            Signature = PlayStore.Sign(OriginalJson);
        }

        public string Sku { get; }

        public string OrderId { get; }

        public string PurchaseToken { get; }

        public PurchaseState PurchaseState { get; }

        public bool IsAutoRenewing { get; }

        public bool IsAcknowledged { get; internal set; }

        public string OriginalJson { get; }

        public string Signature { get; }
    }
}
