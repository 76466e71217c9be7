/*
 * Boost icon state with no data; Accept dispatches to the BoostBenefitIconState visitor overload.
 */
namespace ZALVETIA.Common.Model.BenefitIcons.IconStateModels
{
    public class BoostBenefitIconState : BenefitIconStateBase
    {
        public override void Accept(IBenefitIconsStateVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
