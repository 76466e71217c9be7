using ReelsEngine;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot57
{
    /// <summary>
    /// Internal reel config of the free fall engine: a reel has exactly its visible rows, with no spare
    /// line, because every symbol falls out and back in by itself (the action plans start, stop and count
    /// ReelConfig.LineCount symbols a reel).
    /// </summary>
    public class Slot57InternalReelsConfig : InternalReelsConfig
    {
        public Slot57InternalReelsConfig(IReelsConfig config) : base(config)
        {
        }

        public override int LineCount => config.LineCount;
    }
}
