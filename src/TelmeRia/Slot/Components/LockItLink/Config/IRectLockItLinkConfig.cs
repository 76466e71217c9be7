/*
 * Extends the lock-it-link config with respin bonus fake reels, maximum win and minimum bonus
 * sizes, and a win bonus overlay duration, all settable.
 */
using System.Collections.Generic;
using Monosyne;

namespace TelmeRia.Slot.Components.LockItLink.Config
{
   public interface IRectLockItLinkConfig : ILockItLinkConfig
   {
      IList<RectFakeReelItem> RespinBonusGameFakeReels { get; set; }

      Size MaxWinSize { get; set; }

      Size MinBonusSize { get; set; }

      int WinBonusEffectOverlayDuration { get; set; }
   }
}
