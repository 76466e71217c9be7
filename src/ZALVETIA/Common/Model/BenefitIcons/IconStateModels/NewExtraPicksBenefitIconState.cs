/*
 * New extra picks icon state holding an int picks count and a BenefitIconType from the buy-coins
 * popup namespace; Accept dispatches to its visitor overload.
 */
using ZALVETIA.Common.UserInterface.Popups.Buy.Coins;

namespace ZALVETIA.Common.Model.BenefitIcons.IconStateModels
{
    public class NewExtraPicksBenefitIconState : BenefitIconStateBase
    {
        public int PicksAmount { get; set; }
        public BenefitIconType BenefitIconType { get; set; }
        
        public override void Accept(IBenefitIconsStateVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
