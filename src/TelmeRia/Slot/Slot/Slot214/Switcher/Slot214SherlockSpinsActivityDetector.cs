/*
 * Reports the Sherlock spins engine as active when the free spin mode id is 1 or 2, so it never
 * overlaps the Irene detector's mode 0.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;

namespace TelmeRia.Slot.Slot.Slot214.Switcher
{
    internal class Slot214SherlockSpinsActivityDetector : IActivityEngineDetector
    {
        public bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            return current.freeSpinModeId == 1 || current.freeSpinModeId == 2;
        }
    }
}
