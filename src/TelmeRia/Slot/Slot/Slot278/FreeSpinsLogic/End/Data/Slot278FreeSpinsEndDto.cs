/*
 * Carries the end popup data: the base free-spin fields plus the super free spins flag, the
 * denomination flag and the remaining progress, which is 0 when omitted. All properties are
 * read-only once the object is constructed.
 */
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Data;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.End.Data
{
    public class Slot278FreeSpinsEndDto : EndFreeSpinDto
    {
        public Slot278FreeSpinsEndDto(
            double freeSpinsAmount,
            int totalFreeSpins,
            int freeSpinModeId,
            bool isSuperFreeSpins,
            bool isDenominationEnabled,
            int progressRemaining = 0)
            : base(freeSpinsAmount, totalFreeSpins, freeSpinModeId)
        {
            IsSuperFreeSpins = isSuperFreeSpins;
            IsDenominationEnabled = isDenominationEnabled;
            ProgressRemaining = progressRemaining;
        }

        public bool IsSuperFreeSpins { get; }
        public bool IsDenominationEnabled { get; }

        public int ProgressRemaining { get; }
    }
}
