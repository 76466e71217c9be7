/*
 * Holds the scene node IDs, grid counts, per-line definitions and optional per-reel offsets that
 * ConfigBuilder reads to build geometry and lines.
 */
namespace TelmeRia.Slot.LineAllocator.Configs
{
    public class InputConfig
    {
        public string RootName;
        public string FrameIDPattern;
        public string LinesHolderID;
        public float LineDistanceFactor;

        public int ReelsColumnsCount;
        public int ReelsRowsCount;

        public LineItemConfig[] Lines;
        public float[] ReelOffset;
        public int[] CellOffset;

        public bool IsMultiDirectional;
    }
}
