/*
 * Stamp card icon state whose IsEnabled is derived from Status on every read instead of being
 * stored.
 */
using ZALVETIA.Common.UI.UserInterface.Popups.StampCard;

namespace ZALVETIA.Common.Model.BenefitIcons.IconStateModels
{
    public class StampCardBenefitIconState : BenefitIconStateBase
    {
        public StampCardBenefitStatus Status { get; set; }
        /// <summary>
        /// A null Status reads as disabled through the null-conditional and the ?? false fallback;
        /// a value assigned through the base property is discarded.
        /// </summary>
        public override bool IsEnabled
        {
            get => Status?.Available ?? false;
            set => _ = value; // calculated property, cannot be set from outside
        }

        public override void Accept(IBenefitIconsStateVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
