/*
 * Adjusts the free-spins start popup. When more spins are awarded than the current count and that
 * count is 1, the count is sent as 0; for example, 10 awarded with current 1 is sent as 0.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.Slot.Slot.Slot223
{
    internal class Slot223PopupEventSenderComponent : PopupEventSenderComponent
    {
        protected override void SendFreeSpinsStartEvent(Awaiter awaiter, int currentFreeSpins, int totalFreeSpins, int freeSpinsAmount, int freeSpinModeId)
        {
            if (freeSpinsAmount > currentFreeSpins && currentFreeSpins == 1)
            {
                currentFreeSpins = 0;
            }
            
            base.SendFreeSpinsStartEvent(awaiter, currentFreeSpins, totalFreeSpins, freeSpinsAmount, freeSpinModeId);
        }
    }
}
