/*
 * Supplies fixed timings for the random-wild animation: a 100 ms substitute offset, wild icon ids
 * per reel from Slot148Constants, and reel start delays.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot148.RandomWild
{
    public class Slot148RandomWildAnimationParameters:IRandomWildAnimationParameters
    {
        private const int ReelDuration = 600;

        public int SubstituteTimeOffset
        {
            get { return 100; }
        }

        public int AnimationCount
        {
            get { return 3; }
        }

        public int GetRandomWildIconId(int reel)
        {
            return Slot148Constants.RandomWildIconIds[reel];
        }

        /// <summary>
        /// Yields 3000, 2400, 1800, 1200, 600, so reel 0 waits longest and reel 4 starts first;
        /// there are only five entries.
        /// </summary>
        public IList<int> ReelAnimationDelays { get; } = Enumerable.Range(1, 5)
            .Reverse()
            .Select(i => i*ReelDuration)
            .ToArray();
    }
}
