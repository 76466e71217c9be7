/*
 * Result of sector selection: the stop sector, the finish rotation's duration in milliseconds, and
 * the adjust state's stop angle.
 */
using TelmeRia.Slot.Wheel;

namespace TelmeRia.Slot.Slot.Slot221.Wheel
{
    public class Slot221WheelSectorSelectionResult
    {
        public float AdjustDistanceAngle { get; set; }
        public int Duration { get; set; }
        public IWheelSector StopSector { get; set; }
    }
}
