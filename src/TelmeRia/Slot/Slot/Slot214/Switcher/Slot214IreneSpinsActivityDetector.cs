/*
 * Reports the Irene spins engine as active exactly when the current response's free spin mode id
 * is 0; no other argument is consulted.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;

namespace TelmeRia.Slot.Slot.Slot214.Switcher
{
    internal class Slot214IreneSpinsActivityDetector : IActivityEngineDetector
    {
        public bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            return current.freeSpinModeId == 0;
        }
    }
}
