/*
 * Three slot modes; RegularSpins is 0 and so the default.
 */
namespace TelmeRia.Slot.Slot.Slot214.Switcher {
    public enum SlotMode {
        RegularSpins,
        IreneSpins,
        SherlockSpins
    }
}
