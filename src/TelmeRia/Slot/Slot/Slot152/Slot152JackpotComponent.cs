using TelmeRia.Slot.Slot.Slot119.Jackpot;

namespace TelmeRia.Slot.Slot.Slot152
{
    /// <summary>
    /// Slot119's three jackpot meters on the puzzle machine; only its registration names it, and no file says
    /// what it changes, so it adds nothing.
    /// </summary>
    internal class Slot152JackpotComponent : Slot119JackpotComponent
    {
    }
}
