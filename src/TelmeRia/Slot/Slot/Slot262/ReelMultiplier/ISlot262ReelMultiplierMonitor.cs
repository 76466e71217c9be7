/*
 * Reel monitor contract for reading a reel's multiplier, refreshing multiplier values and states
 * for one reel or all reels, and getting a reel's respin multiplier animation.
 */
using Monosyne.Actions.Interval;
using ReelsEngine.Monitors;

namespace TelmeRia.Slot.Slot.Slot262.ReelMultiplier
{
    internal partial interface ISlot262ReelMultiplierMonitor : IReelMonitor
    {
        int GetMultiplierForReel(int reel, bool isLastReSpin = false);
        void UpdateMultipliers();
        void UpdateMultipliersState();
        void UpdateMultiplierForReel(int reel);
        void UpdateMultiplierStateForReel(int reel);
        AbstractIntervalAction GetReSpinsMultiplierAnimation(int reel);
    }
}
