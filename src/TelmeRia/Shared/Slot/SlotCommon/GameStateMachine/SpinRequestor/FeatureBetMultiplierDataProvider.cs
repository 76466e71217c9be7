/*
 * Supplies spin multiplier data from a feature-bet manager. Each call creates a new
 * MultiplierData, so it carries the bet multiplier id selected at that moment.
 */
using TelmeRia.Slot.Components.FeatureBet;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor
{
    class FeatureBetMultiplierDataProvider : IMultiplierDataProvider
    {
        private readonly FeatureBetFeatureManager _betManager;

        public FeatureBetMultiplierDataProvider(FeatureBetFeatureManager betManager)
        {
            _betManager = betManager;
        }

        public MultiplierData GetMultiplier()
        {
            return new MultiplierData
            {
                betMultiplierId = _betManager.GetBetMultiplierId()
            };
        }
    }
}
