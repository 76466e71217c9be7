/*
 * Timing for random wild animations: delays per reel, a substitute time offset, an animation
 * count, and the wild icon id for each reel.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot148.RandomWild
{
    public interface IRandomWildAnimationParameters
    {
        IList<int> ReelAnimationDelays { get; }
        int SubstituteTimeOffset { get; }
        int AnimationCount { get; }

        int GetRandomWildIconId(int reel);
    }
}
