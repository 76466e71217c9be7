using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins
{
    /// <summary>
    /// Active while free spins are left (CurrentFreeSpins above 0). The first free spin is the first
    /// response with free spins after one without; the last is the first response without after one with.
    /// </summary>
    public class FreeSpinsActivityEngineDetector : IActivityFreeSpinsDetector
    {
        public virtual bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            return IsActive(current);
        }

        public bool IsFirstFreeSpin(SpinResponse current, SpinResponse previous)
        {
            return (previous == null || previous.CurrentFreeSpins == 0) && current.CurrentFreeSpins > 0;
        }

        public bool IsLastFreeSpin(SpinResponse current, SpinResponse previous)
        {
            return previous != null && previous.CurrentFreeSpins > 0 && current.CurrentFreeSpins == 0;
        }

        protected bool IsActive(SpinResponse current)
        {
            return current.CurrentFreeSpins > 0;
        }
    }
}
