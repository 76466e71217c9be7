/*
 * Allows the start-slot popup only when the current response is neither a bonus nor a scatter and
 * has a free-spin count of zero.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups.StartSlot;

namespace TelmeRia.Slot.Slot.Slot277.StartPopup
{
    public class Slot277StartSlotPopupValidator : IStartSlotPopupValidator
    {
        public bool IsEnable(SpinResponse current)
        {
            return !current.IsBonus && !current.IsScatter && current.FreeSpins.Count == 0;
        }
    }
}
