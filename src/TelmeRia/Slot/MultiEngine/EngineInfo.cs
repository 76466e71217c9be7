using TelmeRia.Core;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// Which engine of a multi-engine slot a reel event comes from.
    /// </summary>
    public class EngineInfo
    {
        public int Index { get; }

        public ReelEngine ReelEngine { get; }

        public EngineInfo(int index, ReelEngine reelEngine)
        {
            Index = index;
            ReelEngine = reelEngine;
        }
    }
}
