/*
 * Computes a Vector2D offset from the symbol size, line count and reel height.
 */
using Monosyne;

namespace TelmeRia.Shared.Slot.ReelEngineInfra
{
    public interface IRhombusReelEngineOffsetCalculator
    {
        Vector2D CalculateOffset(Vector2D symbolSize, int lineCount, int reelHeight);
    }
}
