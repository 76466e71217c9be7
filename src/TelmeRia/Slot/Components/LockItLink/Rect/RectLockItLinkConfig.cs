/*
 * Settable configuration for rectangular lock-it-link. The animation decorator reads MinBonusSize
 * to tell bonus stacks apart, and WinEffectOverlayDuration, in milliseconds, to start the win
 * effect that long before a win animation ends.
 */
using System.Collections.Generic;
using ReelsEngine.V2ToV3Migration;
using Monosyne;
using Slots.Common.Screen;
using TelmeRia.Slot.Components.LockItLink.Config;

namespace TelmeRia.Slot.Components.LockItLink.Rect
{
    public class RectLockItLinkConfig : IRectLockItLinkConfig, ILockItLinkConfig
    {
        public int WinEffectOverlayDuration { get; set; }
        public int SynchronizeOverlayDuration { get; set; }

        public IList<RectFakeReelItem> RespinBonusGameFakeReels { get; set; }
        public Size MaxWinSize { get; set; }
        public Size MinBonusSize { get; set; }
        public int WinBonusEffectOverlayDuration { get; set; }
    }
}
