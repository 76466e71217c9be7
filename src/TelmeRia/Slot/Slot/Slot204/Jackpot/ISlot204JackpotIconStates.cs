/*
 * Exposes a read-only int-to-int map of jackpot icon states.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot204.Jackpot {
    public interface ISlot204JackpotIconStates {
        IReadOnlyDictionary<int, int> JackpotIconStates { get; }
    }
}
