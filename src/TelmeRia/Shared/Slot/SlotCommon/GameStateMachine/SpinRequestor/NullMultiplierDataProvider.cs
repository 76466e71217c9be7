/*
 * A multiplier provider that always returns null, so requestors using it pass null multiplier data
 * to SpinAsync.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor
{
    public class NullMultiplierDataProvider : IMultiplierDataProvider
    {
        public MultiplierData GetMultiplier()
        {
            return null;
        }
    }
}
