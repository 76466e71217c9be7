using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot;
using TelmeRia.Slot.Slot.Slot119.Jackpot;

namespace TelmeRia.Slot.Slot.Slot152
{
    /// <summary>
    /// Slot119's three jackpot meters on the puzzle machine, which replaces Slot119's doubloon jackpot
    /// popup with the common jackpot popup (the one hook Slot119JackpotComponent leaves open).
    /// </summary>
    internal class Slot152JackpotComponent : Slot119JackpotComponent
    {
        protected override string PopupPath => JackpotConstants.PopupPath;
    }
}
