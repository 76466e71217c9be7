/*
 * Four line directions in clockwise order, with Right 0 through Up 3.
 */
namespace TelmeRia.Slot.Slot.Slot155
{
    internal enum LineDirection
    {
        Right,
        Down,
        Left,
        Up,
    }
}
