/*
 * Two tier outcomes; Win is 0 and so the default.
 */
namespace TelmeRia.Slot.Slot.Slot223.Progressive.Quest {
    enum TierWinType {
        Win,
        Lose
    }
}
