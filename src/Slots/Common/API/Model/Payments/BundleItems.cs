namespace Slots.Common.API.Model.Payments
{
    public class BundleItems<T>
    {
        public int SkuId { get; set; }
        public object SkuData { get; set; }
        /// <summary>How many of the sku the item gives (the coins of the coins item).</summary>
        public long Quantity { get; set; }
        /// <summary>The quantity before the offer's discount; 0 when there is none.</summary>
        public long QuantityWithoutDiscount { get; set; }
    }
}
