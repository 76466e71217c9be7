/*
 * Defines one input line: color, optional start and end node IDs, and per-reel cells.
 */
using Monosyne;

namespace TelmeRia.Slot.LineAllocator.Configs
{
    public class LineItemConfig
    {
        public Color Color;
        public string StartID;
        public string EndID;

        public int[] Cells;

        public int[][] CellsMD;
    }
}
