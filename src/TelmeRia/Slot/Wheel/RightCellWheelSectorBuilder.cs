/*
 * Mirrors the left layout so that angles fall from 360. With 90 degrees per cell, a sector at cell
 * 1 spanning 2 cells runs from 270 to 90, and a sector starting at cell 0 starts at 360. Both ends
 * are rounded to three decimals.
 */
using System;

namespace TelmeRia.Slot.Wheel
{
    public class RightCellWheelSectorBuilder : CellWheelSectorBuilderBase
    {
        protected override IWheelSegment CreateSegment(float degreePerCell, float startIndex, float cellCount)
        {
            var startAngle = degreePerCell * startIndex;

            var deltaAngle = degreePerCell * cellCount;
            var endAngle = startAngle + deltaAngle;

            var newStartAngle = (float)Math.Round(360f - startAngle, 3);
            var newEndAngle = (float)Math.Round(360f - endAngle, 3);

            return new WheelSegment(newStartAngle, newEndAngle);
        }
    }
}
