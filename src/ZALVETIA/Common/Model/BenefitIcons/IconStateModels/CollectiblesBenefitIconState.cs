/*
 * Collectibles icon state carrying a ChestBenefitInfo; Accept passes this to the visitor, where
 * the CollectiblesBenefitIconState overload is chosen at compile time.
 */
using ZALVETIA.Common.UI.Model.Collectibles.Models;

namespace ZALVETIA.Common.Model.BenefitIcons.IconStateModels
{
    public class CollectiblesBenefitIconState : BenefitIconStateBase
    {
        public ChestBenefitInfo ChestInfo { get; set; }

        public override void Accept(IBenefitIconsStateVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
