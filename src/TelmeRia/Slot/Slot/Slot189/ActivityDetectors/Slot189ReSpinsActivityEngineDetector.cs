/*
 * Respins activity detection that also requires the response's active game zone to reach this
 * detector's zone threshold.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;

namespace TelmeRia.Slot.Slot.Slot189.ActivityDetectors
{
    internal class Slot189ReSpinsActivityEngineDetector : ReSpinsActivityEngineDetector
    {
        private readonly int _zoneId;

        public Slot189ReSpinsActivityEngineDetector(int zoneId)
        {
            _zoneId = zoneId;
        }

        public override bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            // For example, with _zoneId 2, zones 2 and 3 pass, but zone 1 fails whatever the base
            // result.
            return base.IsActive(viewReels, current, previous) && !(current.GetActiveGameZone() < _zoneId);
        }
    }
}
