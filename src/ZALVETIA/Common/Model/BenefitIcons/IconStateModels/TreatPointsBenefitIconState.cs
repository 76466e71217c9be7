/*
 * Treat points icon state holding an int amount and an int club level; Accept calls the matching
 * visitor overload.
 */
namespace ZALVETIA.Common.Model.BenefitIcons.IconStateModels
{
    public class TreatPointsBenefitIconState : BenefitIconStateBase
    {
        public int Amount { get; set; }
        public int ClubLevel { get; set; }

        public override void Accept(IBenefitIconsStateVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
