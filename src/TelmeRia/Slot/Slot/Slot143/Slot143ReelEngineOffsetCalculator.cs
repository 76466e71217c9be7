/*
 * Shifts a reel vertically only, by minus half the difference between line count and reel height,
 * measured in symbol heights.
 */
using Monosyne;
using TelmeRia.Shared.Slot.ReelEngineInfra;

namespace TelmeRia.Slot.Slot.Slot143
{
    public class Slot143ReelEngineOffsetCalculator : IRhombusReelEngineOffsetCalculator
    {
        public Vector2D CalculateOffset(Vector2D symbolSize, int lineCount, int reelHeight)
        {
            // For example, with a symbol height of 100, lineCount 7 and reelHeight 5, this gives
            // (0, -100).
            return new Vector2D(0, -symbolSize.Y * ((lineCount - reelHeight) * 0.5f));
        }
    }
}
