/*
 * Matches a rising segment that contains the angle. Both ends are inclusive, so a boundary angle
 * fits two neighbouring sectors.
 */
namespace TelmeRia.Slot.Wheel
{
    public class LeftDirectionSectorDetector : ISectorDetector
    {
        public bool IsCurrentSector(IWheelSector sector, float angle)
        {
            var wheelSegment = sector.Segment;
            return wheelSegment.StartAngle <= angle && angle <= wheelSegment.EndAngle;
        }
    }
}
