/*
 * Adapts the Slot196 jackpot component in two ways. It takes the jackpot bet from the feature bet
 * manager, and it always starts jackpot animations with the doNotCount flag set.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Slot.Slot196;
using TelmeRia.Slot.SlotCommon.Slot125.Config;

namespace TelmeRia.Slot.Slot.Slot273.Jackpot
{
    internal class Slot273JackpotComponent : Slot196JackpotComponent
    {
        private readonly FeatureBetFeatureManager _featureManager;

        public Slot273JackpotComponent(FeatureBetFeatureManager featureManager, IList<int> jackpotProgressiveIds,
            IJackpotConfig slotConfig) : base(jackpotProgressiveIds, slotConfig)
        {
            _featureManager = featureManager;
        }

        protected override void StartJackpotsAnimations(bool doNotCount = false)
        {
            // Ignores the caller's argument and always passes true to the base.
            base.StartJackpotsAnimations(true);
        }

        protected override double GetBet()
        {
            // Returns FeatureValue from the feature bet manager as the bet used for jackpots.
            return _featureManager.FeatureValue;
        }
    }
}
