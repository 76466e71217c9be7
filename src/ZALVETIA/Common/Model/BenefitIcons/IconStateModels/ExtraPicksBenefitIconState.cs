/*
 * Extra picks icon state holding an int count; Accept calls the matching visitor overload.
 */
namespace ZALVETIA.Common.Model.BenefitIcons.IconStateModels
{
    public class ExtraPicksBenefitIconState : BenefitIconStateBase
    {
        public int PicksAmount { get; set; }

        public override void Accept(IBenefitIconsStateVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
