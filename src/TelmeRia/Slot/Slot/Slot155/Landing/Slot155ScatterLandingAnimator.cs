/*
 * Limits scatter landing animations to a fixed per-reel maximum on a five-reel layout.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot155.Landing
{
   internal class Slot155ScatterLandingAnimator: ConditionalLandingAnimator
   {
      public Slot155ScatterLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId, Func<List<List<int>>> viewReelsGetter,
                                          bool playLandingAfterStopPressed, params int[] iconsIds):
         base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
      {
      }

      /// <summary>
      /// The reelCount argument is ignored: reels 0 and 4 allow no scatters, and reels 1 to 3 allow
      /// one each.
      /// </summary>
      protected override int[] CreateMaxIconsOnReels(int reelCount)
      {
         return new[]
         {
            0, 1, 1, 1, 0
         };
      }
   }
}
