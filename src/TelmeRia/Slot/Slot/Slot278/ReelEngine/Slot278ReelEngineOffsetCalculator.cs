/*
 * Gives a vertical offset of minus one symbol height for each line beyond the reel height.
 */
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot278.ReelEngine
{
    public class Slot278ReelEngineOffsetCalculator : IRhombusReelEngineOffsetCalculator
    {
        public Vector2D CalculateOffset(Vector2D symbolSize, int lineCount, int reelHeight)
        {
            var shift = lineCount - reelHeight;
            // Example: height 100, 5 lines, reel height 3 gives (0, -200).
            return new Vector2D(0, -(symbolSize.Y * shift));
        }
    }
}
