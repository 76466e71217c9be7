/*
 * Engine activity detector driven by a flag set through SetValue. It starts active and ignores the
 * reels and both spin responses.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;

namespace TelmeRia.Shared.Slot.MultiEngine.ActivityDetectors
{
    public class ActivityDetectorBridge : IActivityEngineDetector
    {
        private bool _isActive = true;

        public bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            return _isActive;
        }

        public void SetValue(bool enable)
        {
            _isActive = enable;
        }
    }
}
