/*
 * Mega bomb icon state holding a long amount; Accept calls the matching visitor overload.
 */
namespace ZALVETIA.Common.Model.BenefitIcons.IconStateModels
{
    public class MegaBombBenefitIconState : BenefitIconStateBase
    {
        public long Amount { get; set; }

        public override void Accept(IBenefitIconsStateVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
