/*
 * Extends the slot switcher contract with a switch into giant respins.
 */
using TelmeRia.Slot.MultiEngine.SlotSwitch;

namespace TelmeRia.Slot.Slot.Slot252.SlotSwitcher
{
    public interface ISlot252SlotSwitcherController : ISlotSwitcherController
    {
        void SwitchToGiantReSpins();
    }
}
