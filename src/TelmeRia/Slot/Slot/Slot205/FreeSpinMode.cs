/*
 * Four free spin modes; Default is 0, so an unset value reads as Default.
 */
namespace TelmeRia.Slot.Slot.Slot205 {
    enum FreeSpinMode {
        Default,
        Super,
        Ultra,
        Final
    }
}
