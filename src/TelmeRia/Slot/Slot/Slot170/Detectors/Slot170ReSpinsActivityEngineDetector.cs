/*
 * Decides the respin state from ReSpinCount on the current and previous responses. A round is
 * active while the count is above zero, and also on the first response after the count drops to
 * zero.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;

namespace TelmeRia.Slot.Slot.Slot170.Detectors
{
    public class Slot170ReSpinsActivityEngineDetector : IActivityReSpinDetector
    {
        public bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            // Example: previous 1 and current 0 is still active, because it is the last respin.
            return current.ReSpinCount > 0 || IsLastReSpin(current, previous);
        }

        public bool IsLastReSpin(SpinResponse current, SpinResponse previous)
        {
            return previous != null && previous.ReSpinCount > 0 && current.ReSpinCount == 0;
        }

        public bool IsFirstReSpin(SpinResponse current, SpinResponse previous)
        {
            // A null previous response counts as zero, so a positive count on the very first
            // response is a first respin.
            return (previous == null || previous.ReSpinCount == 0) && current.ReSpinCount > 0;
        }
    }
}
