/*
 * Holds the grid geometry used to lay out lines: sizes and pitch from scene nodes, per-reel
 * offsets, and reel and row counts, filled by ConfigBuilder.
 */
using Monosyne;

namespace TelmeRia.Slot.LineAllocator.Configs
{
    public class ReelsConfig
    {
        public Size SlotSize { get; set; }
        public Vector2D SymbolSize { get; set; }
        public Size PushpinSize { get; set; }
         public Vector2D SymbolOffset { get; set; }
        public Size FrameSize { get; set; }
        public int ReelCount { get; set; }
        public int LineCount { get; set; }
         public float[] ReelOffset {get; set; }
        public int[] CellOffset {get; set; }
    }
}
