/*
 * Nudge order: the sign of Direction picks the way, and its magnitude the rows.
 */
namespace TelmeRia.Slot.Slot.Slot175
{
    internal class Slot175NudgingEvent
    {
        public readonly int Reel;
        public readonly int Direction;

        public Slot175NudgingEvent(int reel, int direction)
        {
            Reel = reel;
            Direction = direction;
        }
    }
}
