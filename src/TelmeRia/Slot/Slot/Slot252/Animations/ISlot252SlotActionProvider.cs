/*
 * Adds a respin start action to the slot action provider.
 */
using TelmeRia.Slot.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot252.Animations {
    public interface ISlot252SlotActionProvider : ISlotActionProvider {
        AbstractIntervalAction GetStartRespinAction();
    }
}
