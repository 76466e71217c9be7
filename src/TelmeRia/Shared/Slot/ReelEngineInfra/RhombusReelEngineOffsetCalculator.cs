using Monosyne;

namespace TelmeRia.Shared.Slot.ReelEngineInfra
{
    /// <summary>
    /// Centres a reel shorter than the grid: it moves up half a symbol for every line it lacks, so the reels
    /// of a rhombus slot stand about the grid's middle line.
    /// </summary>
    public class RhombusReelEngineOffsetCalculator : IRhombusReelEngineOffsetCalculator
    {
        public Vector2D CalculateOffset(Vector2D symbolSize, int lineCount, int reelHeight)
        {
            return new Vector2D(0, -symbolSize.Y * ((lineCount - reelHeight) * 0.5f));
        }
    }
}
