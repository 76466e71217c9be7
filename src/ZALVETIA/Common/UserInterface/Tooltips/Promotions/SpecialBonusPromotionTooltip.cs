/*
 * Promotion tooltip for the special bonus promotion type; it passes null as the last base
 * constructor argument and adds no behaviour of its own.
 */
using ZALVETIA.Common.Model.Tooltip;
using ZALVETIA.Common.UserInterface.Tooltips.Abstract;
using Monosyne.Scene.V3;
using Slots.Common;

namespace ZALVETIA.Common.UserInterface.Tooltips.Promotions
{
    internal class SpecialBonusPromotionTooltip : AbstractPromotionTooltip
    {
        public SpecialBonusPromotionTooltip(IEventAggregator eventAggregator,
            ControlNode controlNode,
            ContainerNode parentScene)
            : base(PromotionTooltipType.SpecialBonusPromotionType, eventAggregator, controlNode, parentScene, null)
        {
        }
    }
}
