/*
 * Skip mission card icon state holding an int count; Accept calls the matching visitor overload.
 */
namespace ZALVETIA.Common.Model.BenefitIcons.IconStateModels
{
    public class SkipMIssionCardBenefitIconState : BenefitIconStateBase
    {
        public int SkipCardAmount { get; set; }
        
        public override void Accept(IBenefitIconsStateVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
