/*
 * Base watermark node contract that exposes its game component.
 */
using Monosyne.Components;

namespace TelmeRia.Shared.Slot.Watermarks
{
    public interface IWatermarkNode
    {
        GameComponent GameComponent { get; }
    }
}
