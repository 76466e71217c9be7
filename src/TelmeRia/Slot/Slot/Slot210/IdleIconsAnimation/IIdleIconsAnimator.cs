/*
 * Hides idle animation for the icons of a win line, given their indexes, and resets icons.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot210.IdleIconsAnimation {
    interface IIdleIconsAnimator {
        void HideIdleAnimationForWinLine(IReadOnlyList<int> iconsIndexes);
        void ResetIcons();
    }
}
