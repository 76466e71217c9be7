/*
 * Extends the multi-engine reel mapping with the zone number of the field it maps; the value is
 * stored exactly as passed, and nothing here checks its range.
 */
using Monosyne;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;

namespace TelmeRia.Slot.Slot.Slot189
{
    internal class Slot189ReelMapping : MultiEngineReelMapping
    {
        public int ZoneId { get; }
        
        public Slot189ReelMapping(Rectangle engineBounds, Size fieldSize, WinLinesMapping winLinesMapping, IActivityEngineDetector activityEngineDetector, int zoneId) : 
            base(engineBounds, fieldSize, winLinesMapping, activityEngineDetector)
        {
            ZoneId = zoneId;
        }
    }
}
