using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins
{
    /// <summary>
    /// Active while respins are left (ReSpinCount above 0). The first respin is the first response with
    /// respins after one without; the last is the first response without after one with.
    /// </summary>
    public class ReSpinsActivityEngineDetector : IActivityReSpinDetector
    {
        public virtual bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            return IsActive(current);
        }

        public bool IsFirstReSpin(SpinResponse current, SpinResponse previous)
        {
            return (previous == null || previous.ReSpinCount == 0) && current.ReSpinCount > 0;
        }

        public bool IsLastReSpin(SpinResponse current, SpinResponse previous)
        {
            return previous != null && previous.ReSpinCount > 0 && current.ReSpinCount == 0;
        }

        protected bool IsActive(SpinResponse current)
        {
            return current.ReSpinCount > 0;
        }
    }
}
