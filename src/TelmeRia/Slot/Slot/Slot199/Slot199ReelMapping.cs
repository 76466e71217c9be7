/*
 * Multi-engine reel mapping that also records the game zone id it belongs to; the other arguments
 * pass straight to the base mapping.
 */
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot199
{
    internal class Slot199ReelMapping : MultiEngineReelMapping
    {
        public int GameZoneId { get; }

        public Slot199ReelMapping(Rectangle engineBounds, Size fieldSize, WinLinesMapping winLinesMapping,
            IActivityEngineDetector activityEngineDetector, int zoneId) : base(engineBounds, fieldSize, winLinesMapping, activityEngineDetector)
        {
            GameZoneId = zoneId;
        }
    }
}
