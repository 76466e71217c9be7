/*
 * Matches a falling segment, where StartAngle is the larger end. Both ends are inclusive.
 */
namespace TelmeRia.Slot.Wheel
{
    public class RightDirectionSectorDetector : ISectorDetector
    {
        public bool IsCurrentSector(IWheelSector sector, float angle)
        {
            var wheelSegment = sector.Segment;
            return wheelSegment.StartAngle >= angle && angle >= wheelSegment.EndAngle;
        }
    }
}
