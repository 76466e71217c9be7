using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.MultiEngine.ActivityDetectors
{
    /// <summary>
    /// Joins several detectors: active when all of them are active, or, after ActiveOnAny, when any of
    /// them is (e.g. free spins or respins).
    /// </summary>
    public class CompositeActivityEngineDetector : IActivityEngineDetector
    {
        private readonly IActivityEngineDetector[] _detectors;
        private bool _activeOnAny;

        public CompositeActivityEngineDetector(params IActivityEngineDetector[] detectors)
        {
            _detectors = detectors;
        }

        public CompositeActivityEngineDetector ActiveOnAny(bool activeOnAny = true)
        {
            _activeOnAny = activeOnAny;
            return this;
        }

        public bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            return _activeOnAny
                ? _detectors.Any(detector => detector.IsActive(viewReels, current, previous))
                : _detectors.All(detector => detector.IsActive(viewReels, current, previous));
        }
    }
}
