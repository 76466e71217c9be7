/*
 * Supplies the spin request's multiplier data with the current feature bet multiplier id from the
 * bet manager.
 */
using TelmeRia.Slot.SlotCommon.GameStateMachine;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Components.FeatureBet
{
    internal class FeatureBetGameStateMachineComponent : MultiplierStateMachineComponent
    {
		protected override MultiplierData GetMultiplierData()
		{
			return new MultiplierData
			{
				betMultiplierId = (_gameFeatureManager as FeatureBetFeatureManager).GetBetMultiplierId()
			};
		}
	}
}
