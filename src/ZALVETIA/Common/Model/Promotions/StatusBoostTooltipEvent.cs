using ZALVETIA.Common.Model.Tooltip;

namespace ZALVETIA.Common.Model.Promotions
{
    /// <summary>
    /// The status-boost tooltip's event: it also carries the status points multiplier.
    /// </summary>
    public class StatusBoostTooltipEvent : PromotionTooltipEvent
    {
        public StatusBoostTooltipEvent(PromotionTooltipType tooltipType, string state, int pointsMultiplier)
            : base(tooltipType, state)
        {
            PointsMultiplier = pointsMultiplier;
        }

        public int PointsMultiplier { get; }
    }
}
