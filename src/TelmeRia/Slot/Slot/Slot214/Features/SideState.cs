/*
 * Three side display states; Static is 0 and so the default.
 */
namespace TelmeRia.Slot.Slot.Slot214.Features {
    public enum SideState {
        Static, Dimmed, Idle
    }
}
