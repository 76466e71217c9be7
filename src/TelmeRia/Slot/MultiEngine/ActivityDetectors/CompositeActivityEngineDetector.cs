using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.MultiEngine.ActivityDetectors
{
    /// <summary>
    /// Active when any of the given detectors is active, e.g. free spins or respins.
    /// </summary>
    public class CompositeActivityEngineDetector : IActivityEngineDetector
    {
        private readonly IActivityEngineDetector[] _detectors;

        public CompositeActivityEngineDetector(params IActivityEngineDetector[] detectors)
        {
            _detectors = detectors;
        }

        public bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            return _detectors.Any(detector => detector.IsActive(viewReels, current, previous));
        }
    }
}
