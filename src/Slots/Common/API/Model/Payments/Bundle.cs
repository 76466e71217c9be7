using System.Collections.Generic;

namespace Slots.Common.API.Model.Payments
{
    /// <summary>
    /// What an option of a payment page sells: its items, each a sku with the sku's data (the coins item has sku id 0).
    /// </summary>
    public class Bundle<T>
    {
        public List<BundleItems<T>> BundleItems { get; set; }
    }
}
