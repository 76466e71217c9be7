/*
 * Sets spinned reels from an icon set id.
 */
using System;

namespace TelmeRia.Slot.Slot.Slot240.FreeSpins {
    public interface ISpinnedReelsComponent {
        void SetSpinnedReels(Int32 iconsSetId);
    }
}
