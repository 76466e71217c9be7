using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins
{
    /// <summary>
    /// For an engine that plays outside respins only: active when no respins are left.
    /// </summary>
    public class ReSpinsInactivityEngineDetector : ReSpinsActivityEngineDetector
    {
        public override bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            return !base.IsActive(viewReels, current, previous);
        }
    }
}
