using TelmeRia.Slot.Slot.Slot144;

namespace TelmeRia.Slot.Slot.Slot154
{
    /// <summary>
    /// Slot154 is built on Slot144 (its builder module derives from Slot144's and its animations from
    /// Slot144's): it keeps Slot144's four rows, super symbols 14 and 15 and their icon enumerator.
    /// </summary>
    internal class Slot154SlotParams : Slot144SlotParams
    {
    }
}
