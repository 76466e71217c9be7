/*
 * Snaps boosters icon state holding a long count; Accept calls the matching visitor overload.
 */
namespace ZALVETIA.Common.Model.BenefitIcons.IconStateModels
{
    public class SnapsBoostersBenefitIconState : BenefitIconStateBase
    {
        public long BoostersAmount { get; set; }

        public override void Accept(IBenefitIconsStateVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
