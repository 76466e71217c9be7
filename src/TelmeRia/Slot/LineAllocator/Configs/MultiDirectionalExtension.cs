/*
 * Reads a multi-directional cell stored as an array: reel at index 0, row at index 1.
 */
namespace TelmeRia.Slot.LineAllocator.Configs
{
    internal static class MultiDirectionalExtension
    {
        private const int ReelPositionInArray = 0;
        private const int LinePositionInArray = 1;
        
        public static int GetReel(this int[] cell) => cell[ReelPositionInArray];
        public static int GetLine(this int[] cell) => cell[LinePositionInArray];
    }
}
