using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.MultiEngine.ActivityDetectors
{
    /// <summary>
    /// For an engine that takes part in every spin.
    /// </summary>
    public class AlwaysActiveEngineDetector : IActivityEngineDetector
    {
        public bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            return true;
        }
    }
}
