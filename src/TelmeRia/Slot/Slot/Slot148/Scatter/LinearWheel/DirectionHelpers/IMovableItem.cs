/*
 * A wheel item with an id, a settable position, and local and world coordinates.
 */
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.DirectionHelpers
{
    public interface IMovableItem
    {
        int Id { get; }
        Vector2D Position { get; set; }
        float X { get; }
        float Y { get; }
        float WorldX { get; }
    }
}
