/*
 * Describes a store product: its SKU, whether it is available, its price fields, and an optional
 * string map of extra values that is created on the first set.
 */
using System.Collections.Generic;

namespace InAppPurchases
{
    public class Product
    {
        public readonly string Sku;
        public bool IsAvailable;
        public decimal Price;
        public string CurrencySymbol;
        public string CurrencyCode;
        public string FormattedPrice;

        public Product(string sku)
        {
            Sku = sku;
        }

        private Dictionary<string, string> _additionalValues;

        public bool TryGetAdditionalValue(string key, out string value)
        {
            // value stays null when the map was never created or the key is missing.
            value = null;

            return _additionalValues != null && _additionalValues.TryGetValue(key, out value);
        }

        public void SetAdditionalValue(string key, string value)
        {
            if (_additionalValues == null)
            {
                _additionalValues = new Dictionary<string, string>();
            }
            
            _additionalValues[key] = value;
        }

        public override string ToString()
        {
            // An available product shows FormattedPrice, or Price when FormattedPrice is null. An
            // unavailable product shows only its SKU.
            return IsAvailable
                ? $"Sku: {Sku}, FormattedPrice: {FormattedPrice ?? Price.ToString()}"
                : $"Product[{Sku}] not available";
        }
    }
}
