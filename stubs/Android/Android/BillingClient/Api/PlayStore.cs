// Stands in for the device's Play Store app behind Google Play Billing. Its account pays for nothing: a purchase
// flow ends cancelled by the user, and the only products and purchases are those a test's own call puts here
// (AddProduct, and PayNextFlow for the one flow it pays). Its purchases are signed with the store's key (ECDSA P-256, SHA-256, its
// public half the one the Play Console gives an app's server: stubs/GameServer's payments verify with it).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Android.BillingClient.Api
{
    public static class PlayStore
    {
        private const string SigningKey = "MIGHAgEAMBMGByqGSM49AgEGCCqGSM49AwEHBG0wawIBAQQgZOpGxSdZemeLrsS4" +
            "lnSgaKkOnqhuyHsLdbG6wYndnyWhRANCAARaVUopR9SSrkdlCGkLs9GfOqapNOpQeN1IcOgmDbUZInblYpCSxVlT7qvTAVUNeyV5YJEX+ldf3ngiaT+HUQWa";
        private static readonly Dictionary<string, SkuDetails> Products = new Dictionary<string, SkuDetails>();
        private static readonly List<Purchase> Owned = new List<Purchase>();
        private static readonly HashSet<string> Paying = new HashSet<string>();
        private static int _orders;

        /// <summary>Puts a product on sale; type is "inapp" or "subs".</summary>
        public static SkuDetails AddProduct(string sku, string type, decimal price, string currencyCode)
        {
            var details = new SkuDetails(sku, type, $"{currencyCode} {price:0.00}", (long) (price * 1000000), currencyCode, sku);
            lock (Products)
                Products[sku] = details;
            return details;
        }

        /// <summary>The user pays in the next purchase flow for the product.</summary>
        public static void PayNextFlow(string sku)
        {
            lock (Products)
                Paying.Add(sku);
        }

        /// <summary>Forgets every product, purchase and payment.</summary>
        public static void Reset()
        {
            lock (Products)
            {
                Products.Clear();
                Owned.Clear();
                Paying.Clear();
            }
        }

        internal static string Sign(string data)
        {
            using (var key = ECDsa.Create())
            {
                key.ImportPkcs8PrivateKey(Convert.FromBase64String(SigningKey), out _);
                return Convert.ToBase64String(key.SignData(Encoding.UTF8.GetBytes(data), HashAlgorithmName.SHA256));
            }
        }

        internal static IList<SkuDetails> Find(IEnumerable<string> skus, string type)
        {
            lock (Products)
                return skus.Where(Products.ContainsKey).Select(s => Products[s]).Where(p => p.Type == type).ToList();
        }

        internal static IList<Purchase> OwnedOf(string type)
        {
            lock (Products)
                return Owned.Where(p => Products.TryGetValue(p.Sku, out var d) && d.Type == type).ToList();
        }

        /// <summary>The outcome of a purchase flow: paid only when a test said so, else cancelled by the user.</summary>
        internal static Tuple<BillingResult, IList<Purchase>> RunFlow(SkuDetails details)
        {
            lock (Products)
            {
                if (Owned.Any(p => p.Sku == details.Sku))
                    return Tuple.Create(new BillingResult(BillingResponseCode.ItemAlreadyOwned, "Item is already owned."), (IList<Purchase>) null);
                if (!Paying.Remove(details.Sku))
                    return Tuple.Create(new BillingResult(BillingResponseCode.UserCancelled, "User canceled."), (IList<Purchase>) null);
                var order = ++_orders;
                var purchase = new Purchase(details.Sku, $"GPA.0000-0000-0000-{order:00000}", Guid.NewGuid().ToString("N"),
                    PurchaseState.Purchased, details.Type == "subs");
                Owned.Add(purchase);
                return Tuple.Create(new BillingResult(BillingResponseCode.Ok), (IList<Purchase>) new List<Purchase> { purchase });
            }
        }

        internal static BillingResponseCode Consume(string purchaseToken)
        {
            lock (Products)
                return Owned.RemoveAll(p => p.PurchaseToken == purchaseToken) > 0 ? BillingResponseCode.Ok : BillingResponseCode.ItemNotOwned;
        }

        internal static BillingResponseCode Acknowledge(string purchaseToken)
        {
            lock (Products)
            {
                var purchase = Owned.FirstOrDefault(p => p.PurchaseToken == purchaseToken);
                if (purchase == null)
                    return BillingResponseCode.ItemNotOwned;
                purchase.IsAcknowledged = true;
                return BillingResponseCode.Ok;
            }
        }
    }
}
