/*
 * Internal reel config that adds one line to the configured line count and sets the slot height to
 * exactly LineCount symbol heights, keeping the configured slot width.
 */
using Monosyne;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot272.ReelsEngine
{
    internal class Slot272InternalReelsConfig : InternalReelsConfig
    {
        public Slot272InternalReelsConfig(IReelsConfig config) : base(config)
        {
            lineCount = config.LineCount + 1;
            slotSize = new Vector2D(config.SlotSize.X, config.SymbolSize.Y * config.LineCount);
        }
    }
}
