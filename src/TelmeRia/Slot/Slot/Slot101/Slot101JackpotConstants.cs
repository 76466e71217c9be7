/*
 * Two timing constants for a jackpot shift: a duration and an iteration count.
 */
namespace TelmeRia.Slot.Slot.Slot101
{
    internal class Slot101JackpotConstants
    {
        public const int ShiftDuration = 500;
        public const int ShiftIterations = 3;
    }
}
