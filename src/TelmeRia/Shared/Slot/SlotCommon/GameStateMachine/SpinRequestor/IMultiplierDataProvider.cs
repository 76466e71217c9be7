/*
 * Contract that supplies a MultiplierData value on demand.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor
{
    public interface IMultiplierDataProvider
    {
        MultiplierData GetMultiplier();
    }
}
