/*
 * Drives the free-spins panel of an ISlotFooter: sets the footer, toggles the panel, and updates
 * the counter with the total and an optional multiplier that defaults to 1.
 */
using System;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Shared.Slot.Footer.FreeSpin
{
    public interface IFreeSpinsPanelStrategy : IDisposable
    {
        void SetSlotFooter(ISlotFooter slotFooter);
        void EnableFreeSpins(bool enable);
        void UpdateFreeSpinsCounter(
            int counter,
            long totalFreeSpins,
            int increasingFreeSpinMultiplier = 1);
    }
}
