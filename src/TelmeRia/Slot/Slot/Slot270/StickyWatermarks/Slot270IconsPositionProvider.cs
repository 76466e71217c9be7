/*
 * Turns a reel index and a line index into a grid-cell offset by multiplying them by the reel
 * symbol's width and height.
 */
using TelmeRia.Core;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot270.StickyWatermarks
{
    public class Slot270IconsPositionProvider : ISlotIconsPositionProvider
    {
        public Vector2D GetPosition(IReelEngine engine, int reelIndex, int lineIndex)
        {
            return new Vector2D(engine.ReelConfig.SymbolSize.X * reelIndex, engine.ReelConfig.SymbolSize.Y * lineIndex);
        }
    }
}
