/*
 * Carries a numeric SKU id, a double result and an untyped data payload.
 */
namespace ZALVETIA.Common.UI.Model.Missions.Rewards
{
    public class SkuInfo
    {
        public int SkuId { get; set; }
        public double Result { get; set; }
        public object SkuData { get; set; }
    }
}
