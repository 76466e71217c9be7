/*
 * Holds one computed line: its holder-space end points plus color and cell arrays from its input
 * line.
 */
using Monosyne;

namespace TelmeRia.Slot.LineAllocator.Configs
{
    public class InternalLineItemConfig
    {
        public Vector2D StartAt;
        public Vector2D EndAt;

        public Color Color;
        public int[] Cells;

        public int[][] CellsMD;
    }
}
