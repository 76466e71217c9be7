using System;
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.MultiEngine.ActivityDetectors
{
    /// <summary>
    /// Activity given by a function of the view reels, the current and the previous response.
    /// </summary>
    public class FuncActivityEngineDetector : IActivityEngineDetector
    {
        private readonly Func<List<List<int>>, SpinResponse, SpinResponse, bool> _isActive;

        public FuncActivityEngineDetector(Func<List<List<int>>, SpinResponse, SpinResponse, bool> isActive)
        {
            _isActive = isActive;
        }

        public bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            return _isActive(viewReels, current, previous);
        }
    }
}
