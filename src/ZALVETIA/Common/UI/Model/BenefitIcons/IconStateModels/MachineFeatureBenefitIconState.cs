using Slots.Common.MachinePurchase;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;

namespace ZALVETIA.Common.UI.Model.BenefitIcons.IconStateModels
{
    /// <summary>
    /// State of the benefit icon for a machine feature (free spins on a machine) an offer grants.
    /// </summary>
    public class MachineFeatureBenefitIconState : BenefitIconStateBase
    {
        /// <summary>
        /// The machine and free spins the benefit grants, as the machine features widget shows them.
        /// </summary>
        public MachineFreeSpinsBenefitInfo BenefitInfo { get; set; }

        public override void Accept(IBenefitIconsStateVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
