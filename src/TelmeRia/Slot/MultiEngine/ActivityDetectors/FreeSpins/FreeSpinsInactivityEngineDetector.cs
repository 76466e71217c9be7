using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins
{
    /// <summary>
    /// For an engine that plays outside free spins only: active when no free spins are left.
    /// </summary>
    public class FreeSpinsInactivityEngineDetector : FreeSpinsActivityEngineDetector
    {
        public override bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            return !base.IsActive(viewReels, current, previous);
        }
    }
}
