/*
 * Detects a base respin from the current response alone: it is active when the sticky index count
 * equals the count given at construction and ReSpinCount is exactly 1. The viewReels and previous
 * arguments are not read.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;

namespace TelmeRia.Slot.Slot.Slot204
{
    public class Slot204BaseRespinDetector : IActivityEngineDetector
    {
        private const int BaseRespinTriggerCount = 1;

        private readonly int _countToTrigger;

        public Slot204BaseRespinDetector(int countToTrigger)
        {
            _countToTrigger = countToTrigger;
        }

        public bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            // For example, with 3 configured, three sticky indexes give true and four give false.
            var isToTriggerCount = current.FromStickyIndexes(current.ViewReels.Count).Count == _countToTrigger;
            var isBaseRespin = current.ReSpinCount == 1;

            return isToTriggerCount && isBaseRespin;
        }
    }
}
