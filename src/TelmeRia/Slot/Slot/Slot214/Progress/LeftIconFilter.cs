/*
 * Passes only icons whose reel index is below the configured count; with a count of 5, reels 0 to
 * 4 pass and reel 5 fails.
 */
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot214.Progress
{
    internal class LeftIconFilter : IIconFilter
    {
        private readonly int _reelCount;
        
        public LeftIconFilter(int reelCount)
        {
            _reelCount = reelCount;
        }

        public bool Check(IconIndex icon)
        {
            return icon.Reel < _reelCount;
        }
    }
}
