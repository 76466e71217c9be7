/*
 * Offer benefit whose int keys each map to a list of machine feature icon states, so one key can
 * carry several states.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;
namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class MachineFeatureBenefit : IOfferBenefit
    {
        /// <summary>
        /// Both the dictionary and its lists stay mutable; the get-only property only stops the
        /// dictionary itself from being replaced.
        /// </summary>
        public IDictionary<int, IList<MachineFeatureBenefitIconState>> MachineFeatures { get; }

        public MachineFeatureBenefit(IDictionary<int, IList<MachineFeatureBenefitIconState>> machineFeatures)
        {
            // The reference is kept as passed.
            MachineFeatures = machineFeatures;
        }
    }
}
