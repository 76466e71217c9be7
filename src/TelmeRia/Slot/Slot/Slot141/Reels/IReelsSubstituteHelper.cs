/*
 * Builds the free spin reels from the mode id, the current free spins and the default reels.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot141.Reels
{
    public interface IReelsSubstituteHelper
    {
        List<List<int>> GetFreeSpinsReels(int freeSpinModeId, int currentFreeSpins, List<List<int>> defaultReels);
    }
}
