/*
 * Maps cells to rising angles. With 90 degrees per cell, a sector that starts at cell 1 and spans
 * 2 cells covers 90 to 270.
 */
namespace TelmeRia.Slot.Wheel
{
    public class LeftCellWheelSectorBuilder : CellWheelSectorBuilderBase
    {
        protected override IWheelSegment CreateSegment(float degreePerCell, float startIndex, float cellCount)
        {
            var startAngle = degreePerCell * startIndex;
            var deltaAngle = degreePerCell * cellCount;
            var endAngle = startAngle + deltaAngle;

            return new WheelSegment(startAngle, endAngle);
        }
    }
}
