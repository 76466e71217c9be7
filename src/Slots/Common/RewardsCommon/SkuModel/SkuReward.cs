using Slots.Common.PaymentsV2;

namespace Slots.Common.RewardsCommon.SkuModel
{
    /// <summary>
    /// One reward of a prize: the sku, its data and what else the prize tells about it.
    /// </summary>
    public class SkuReward
    {
        public SkuReward(SkuId skuId, object skuData, object info)
        {
            SkuId = skuId;
            SkuData = skuData;
            Info = info;
        }

        public SkuId SkuId { get; }

        public object SkuData { get; }

        public object Info { get; }
    }
}
