/*
 * The holder where the wheel stops, with a world X and a settable width and X.
 */
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.DirectionHelpers
{
    public interface IStopHolderItem
    {
        float WorldX { get; }
        float Width { get; set; }
        float X { get; set; }
    }
}
