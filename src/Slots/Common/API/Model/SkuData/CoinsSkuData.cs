namespace Slots.Common.API.Model.SkuData
{
    public class CoinsSkuData
    {
        public long Amount { get; set; }
        public bool MgapEnabled { get; set; }
    }
}
