/*
 * Exposes four parameterless boolean checks on reel features, such as whether anticipation is
 * needed.
 */
namespace TelmeRia.Slot.Slot.Slot210 {
    interface ISlot210ReelFeatureDetector {
        bool IsAnticipationNeeded();
        bool IsThreeHolesAnticipationNeeded();
        bool IsThreeHolesNoSkip();
        bool IsX5MultiplierGift();
    }
}
