/*
 * Crafting icon state that carries a BoxBenefitInfo and dispatches itself to the
 * CraftingBenefitIconState visitor overload.
 */
using Slots.Common.Crafting.Models;

namespace ZALVETIA.Common.Model.BenefitIcons.IconStateModels
{
    public class CraftingBenefitIconState : BenefitIconStateBase
    {
        public BoxBenefitInfo BoxInfo { get; set; }
        
        public override void Accept(IBenefitIconsStateVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
