using ZALVETIA.Common.Model.Tooltip;

namespace ZALVETIA.Common.Model.Promotions
{
    /// <summary>
    /// Sent when a promotion button asks for its tooltip: which tooltip, and the state the button shows.
    /// </summary>
    public class PromotionTooltipEvent
    {
        public PromotionTooltipEvent(PromotionTooltipType tooltipType, string state)
        {
            TooltipType = tooltipType;
            State = state;
        }

        public PromotionTooltipType TooltipType { get; }

        public string State { get; }
    }
}
