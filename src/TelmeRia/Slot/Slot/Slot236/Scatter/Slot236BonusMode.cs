/*
 * Two bonus modes; FreeSpinsCount is 0 and so the default.
 */
namespace TelmeRia.Slot.Slot.Slot236.Scatter {
    public enum Slot236BonusMode {
        FreeSpinsCount,
        WildsCount
    }
}
