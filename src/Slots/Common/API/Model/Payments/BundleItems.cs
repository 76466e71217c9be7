namespace Slots.Common.API.Model.Payments
{
    public class BundleItems<T>
    {
        public int SkuId { get; set; }
        public object SkuData { get; set; }
    }
}
