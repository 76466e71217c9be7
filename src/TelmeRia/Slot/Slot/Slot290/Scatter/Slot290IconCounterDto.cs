/*
 * Plain data holder pairing a count with a Point position, without logic.
 */
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot290.Scatter
{
    public class Slot290IconCounterDto
    {
        public int Count { get; set; }

        public Point Position { get; set; }
    }
}
