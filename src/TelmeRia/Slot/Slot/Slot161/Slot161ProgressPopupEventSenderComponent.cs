/*
 * Counts the free spins won for the progress popup as the growth of the free-spin list since the
 * previous response. One more is added while total free spins exceed the list length. For example,
 * previous 2, current 5 and total 8 gives 3 + 1 = 4.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot152;

namespace TelmeRia.Slot.Slot.Slot161
{
    internal class Slot161ProgressPopupEventSenderComponent : Slot152ProgressPopupEventSenderComponent
    {
        protected override int CalculateFreeSpinsQuantity(SpinResponse current, SpinResponse previous)
        {
            // With no previous response, every listed free spin counts as won.
            var previousFsCount = previous == null ? 0 : previous.FreeSpins.Count;
            var winQuants = current.FreeSpins.Count - previousFsCount;

            if (current.TotalFreeSpins <= current.FreeSpins.Count)
            {
                return winQuants;
            }

            return winQuants + 1;
        }
    }
}
