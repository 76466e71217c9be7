/*
 * Trs icon state holding a level, a double named RewardText, a status string and status points;
 * Accept calls the matching visitor overload.
 */
namespace ZALVETIA.Common.Model.BenefitIcons.IconStateModels
{
    public class TrsBenefitIconState : BenefitIconStateBase
    {
        public int Level { get; set; }
        public double RewardText { get; set; }
        public string Status { get; set; }
        public int StatusPoints { get; set; }
        
        public override void Accept(IBenefitIconsStateVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
