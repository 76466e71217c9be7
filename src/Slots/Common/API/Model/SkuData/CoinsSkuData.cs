namespace Slots.Common.API.Model.SkuData
{
    public class CoinsSkuData
    {
        public long Amount { get; set; }
        public bool MgapEnabled { get; set; }

        /// <summary>
        /// The coin amount carries a boost of the offer.
        /// </summary>
        public bool Boost { get; set; }
    }
}
