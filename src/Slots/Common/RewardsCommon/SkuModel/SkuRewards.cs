using System.Collections.Generic;
using Slots.Common.PaymentsV2;

namespace Slots.Common.RewardsCommon.SkuModel
{
    /// <summary>
    /// The rewards a prize gives, each an sku with its data (e.g. CoinsSkuData with the amount), in the order
    /// they were attached.
    /// </summary>
    public class SkuRewards
    {
        private readonly List<SkuReward> _rewards = new List<SkuReward>();

        public IReadOnlyList<SkuReward> Rewards => _rewards;

        public void AttachReward(SkuId skuId, object skuData, object info = null)
        {
            _rewards.Add(new SkuReward(skuId, skuData, info));
        }
    }
}
