/*
 * Extends the base free-spin start data with a read-only flag that says whether this round is a
 * super free spins round.
 */
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.Start.Data
{
    public class Slot278FreeSpinsStartDto : FreeSpinStartDto
    {
        public bool IsSuperFreeSpins { get; }

        public Slot278FreeSpinsStartDto(int currentFreeSpins, int totalFreeSpins, int freeSpinsAmount, int freeSpinModeId, bool isSuperFreeSpins)
            : base(currentFreeSpins, totalFreeSpins, freeSpinsAmount, freeSpinModeId)
        {
            IsSuperFreeSpins = isSuperFreeSpins;
        }
    }
}
