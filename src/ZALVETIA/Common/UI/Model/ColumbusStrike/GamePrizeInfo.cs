/*
 * Pairs a prize type with its rewards and adds any positive coin amount to those rewards as coins
 * data.
 */
using Slots.Common.API.Model.SkuData;
using Slots.Common.PaymentsV2;
using Slots.Common.RewardsCommon.SkuModel;

namespace ZALVETIA.Common.UI.Model.ColumbusStrike
{
    public class GamePrizeInfo
    {
        public PrizeType Type { get; }
        public SkuRewards Rewards { get; }
        public GamePrizeInfo(PrizeType prizeType, SkuRewards rewards, long coinsAmount)
        {
            Type = prizeType;
            Rewards = rewards;
            // Coins are attached under SkuId.Unknown only when the amount is above zero, so
            // Rewards must be non-null in that case.
            if (coinsAmount > 0)
            {
                Rewards.AttachReward(SkuId.Unknown, new CoinsSkuData { Amount = coinsAmount });
            }
        }
    }
}
