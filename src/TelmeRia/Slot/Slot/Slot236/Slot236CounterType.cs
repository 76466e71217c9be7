/*
 * Two counter kinds; Wilds is 0 and so the default.
 */
namespace TelmeRia.Slot.Slot.Slot236 {
    public enum Slot236CounterType {
        Wilds,
        FreeSpins
    }
}
