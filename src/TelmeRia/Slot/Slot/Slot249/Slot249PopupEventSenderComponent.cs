/*
 * Treats a spin as starting free spins whenever its scatter type is neither "MINI_GAME" nor
 * "PAYING", whatever the previous response was.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.Slot.Slot.Slot249
{
    class Slot249PopupEventSenderComponent : PopupEventSenderComponent
    {
        protected override bool IsStartFreeSpins(SpinResponse current, SpinResponse previous)
        {
            // A null scatter type also counts as a free-spins start.
            return current.ScatterType != "MINI_GAME" && current.ScatterType != "PAYING";
        }
    }
}
