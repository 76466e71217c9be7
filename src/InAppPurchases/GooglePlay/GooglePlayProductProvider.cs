/*
 * Builds Product price records (currency code, formatted price and currency symbol) from Google
 * Play SKU details and keeps them in a cache keyed by name. GetProduct resolves a single product
 * through the SKU type provider and the billing service, and caches only successful lookups.
 * GetProducts instead copies whatever is already in the billing service's Inventory, without
 * querying the store. It keeps rereading the Inventory on each call until it finds entries there.
 * Currency symbols are found by matching the price string against the symbols of the device's
 * available locales.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.BillingClient.Api;
using Java.Util;
using XLog;

namespace InAppPurchases.GooglePlay
{
    public class GooglePlayProductProvider : IProductProvider
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("GooglePlayProductProvider");

        private readonly GooglePlayBillingService _billingService;
        private readonly ISkuTypeProvider _skuTypeProvider;
        /// <summary>
        /// Shared by GetProduct and GetProducts. GetProducts returns this same dictionary, so
        /// entries added later show up for callers that hold it.
        /// </summary>
        private readonly Dictionary<string, Product> _products = new Dictionary<string, Product>();
        private bool _inventoryLoaded;

        public GooglePlayProductProvider(GooglePlayBillingService billingService, ISkuTypeProvider skuTypeProvider)
        {
            _billingService = billingService;
            _skuTypeProvider = skuTypeProvider;
        }

        public Task<bool> Initialize()
        {
            // No setup is needed, because products are fetched on demand.
            return Task.FromResult(true);
        }

        public async Task<Product> GetProduct(string productName)
        {
            if (_products.TryGetValue(productName, out var cachedProduct))
            {
                return cachedProduct;
            }

            var product = new Product(productName);
            try
            {
                var skuType = await _skuTypeProvider.GetSkuType(productName).ConfigureAwait(false);
                // A null detail makes the next line throw, and that lands in the catch below like
                // any other failure.
                var productDetail = await _billingService.GetSkuDetail(productName, skuType.ToItemType()).ConfigureAwait(false);
                product.CurrencyCode = productDetail.PriceCurrencyCode;
                product.FormattedPrice = productDetail.Price;
                product.CurrencySymbol = ParseCurrencySymbol(productDetail.Price, productDetail.PriceCurrencyCode);
                product.IsAvailable = true;
                _products[productName] = product;
            }
            catch (Exception e)
            {
                // On failure the product is returned with IsAvailable not set to true and is not
                // cached, so the next call tries again.
                Log.Error("Failed to get price for [" + productName + "]", e);
            }

            return product;
        }

        public Task<IReadOnlyDictionary<string, Product>> GetProducts(bool forceRefresh = false)
        {
            if (forceRefresh)
            {
                _products.Clear();
                _inventoryLoaded = false;
            }

            if (!_inventoryLoaded)
            {
                IReadOnlyDictionary<string, SkuDetails> productDetails;
                try
                {
                    productDetails = _billingService.Inventory.GetSkuDetails();
                }
                catch (Exception e)
                {
                    Log.Error("Failed to get sku details", e);
                    return Task.FromResult<IReadOnlyDictionary<string, Product>>(_products);
                }

                // An empty Inventory leaves the flag false, so the next call reads it again
                // instead of staying empty for good.
                _inventoryLoaded = productDetails.Count > 0;
                string currencySymbol = null;
                foreach (var pair in productDetails)
                {
                    // The symbol is parsed once, from the first entry, and given to every product.
                    // For example, all entries get "$" when the first price is "$0.99" in USD.
                    if (currencySymbol == null)
                    {
                        currencySymbol = ParseCurrencySymbol(pair.Value.Price, pair.Value.PriceCurrencyCode);
                    }

                    _products[pair.Key] = new Product(pair.Key)
                    {
                        CurrencyCode = pair.Value.PriceCurrencyCode,
                        FormattedPrice = pair.Value.Price,
                        CurrencySymbol = currencySymbol,
                        IsAvailable = true
                    };
                }
            }

            return Task.FromResult<IReadOnlyDictionary<string, Product>>(_products);
        }

        private static string ParseCurrencySymbol(string price, string currencyCode)
        {
            // Returns the first locale symbol that belongs to currencyCode and appears in the
            // price. For example, price "$0.99" with "USD" matches a locale whose symbol is "$",
            // while a locale whose symbol is "US$" is skipped because the price doesn't contain
            // that text.
            var locales = Locale.GetAvailableLocales();
            foreach (var locale in locales)
            {
                try
                {
                    var currency = Currency.GetInstance(locale);
                    var symbol = currency.GetSymbol(locale);
                    if (currency.CurrencyCode.Equals(currencyCode) && price.Contains(symbol))
                    {
                        return symbol;
                    }
                }
                catch (Exception e)
                {
                    // Locales that have no usable currency fail here; they are logged and skipped.
                    Log.Warn("Failed to parse Currency Symbol", e);
                }
            }

            // When no locale matches, an empty string is returned, not null.
            return string.Empty;
        }
    }
}
