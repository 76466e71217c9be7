using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot141.Reels
{
    /// <summary>
    /// Slot 141 plays every free-spin mode on its default free-spin reels (only Slot148's
    /// multiplier mode substitutes icons).
    /// </summary>
    public class Slot141ReelsSubstituteHelper : IReelsSubstituteHelper
    {
        public List<List<int>> GetFreeSpinsReels(int freeSpinModeId, int currentFreeSpins, List<List<int>> defaultReels)
        {
            return defaultReels;
        }
    }
}
