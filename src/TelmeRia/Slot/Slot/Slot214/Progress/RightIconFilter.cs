/*
 * Passes only icons whose reel index is at or above the configured count; with a count of 5, reel
 * 5 and up pass, the complement of LeftIconFilter.
 */
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot214.Progress
{
    internal class RightIconFilter : IIconFilter
    {
        private readonly int _reelCount;
        
        public RightIconFilter(int reelCount)
        {
            _reelCount = reelCount;
        }

        public bool Check(IconIndex icon)
        {
            return icon.Reel >= _reelCount;
        }
    }
}
