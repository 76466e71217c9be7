using Monosyne;

namespace TelmeRia.Slot.Slot.Slot287.Config
{
    /// <summary>
    /// The engines of slot 287 (the regular one, the animation one, those of the free spins) and
    /// where its giant reels and sticky icons stand; the global progress fills up to ProgressTop
    /// and the super respins come at ProgressMaxSize.
    /// </summary>
    public class Slot287CommonConfig
    {
        public int RegularEngineIndex { get; set; }
        public int[] RegularEngineIndexes { get; set; } = new int[0];
        public int[] FreeSpinsEngineIndexes { get; set; } = new int[0];
        public int AnimEngineIndex { get; set; }
        public int ReelCount { get; set; }
        public int LineCount { get; set; }
        public Rectangle GiantReelBounds { get; set; }
        public Vector2D StickyPosition { get; set; }
        public int GlobalProgressId { get; set; }
        public int ProgressTop { get; set; }
        public int ProgressMaxSize { get; set; }
    }
}
