using ZALVETIA.Common.Model.Tooltip;

namespace ZALVETIA.Common.Model.Promotions
{
    /// <summary>
    /// The inbox promotion tooltip's event: it also carries the coins multiplier.
    /// </summary>
    public class UserInboxTooltipEvent : PromotionTooltipEvent
    {
        public UserInboxTooltipEvent(PromotionTooltipType tooltipType, string state, int coinsMultiplier)
            : base(tooltipType, state)
        {
            CoinsMultiplier = coinsMultiplier;
        }

        public int CoinsMultiplier { get; }
    }
}
