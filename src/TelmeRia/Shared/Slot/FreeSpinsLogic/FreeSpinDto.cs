/*
 * Immutable pair of a total free-spin count and a free-spin mode id, both set once in the
 * constructor.
 */
namespace TelmeRia.Shared.Slot.FreeSpinsLogic
{
    public class FreeSpinDto
    {
        public int TotalFreeSpins { get; }
        public int FreeSpinModeId { get; }

        public FreeSpinDto(int totalFreeSpins, int freeSpinModeId)
        {
            TotalFreeSpins = totalFreeSpins;
            FreeSpinModeId = freeSpinModeId;
        }
    }
}
