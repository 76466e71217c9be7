/*
 * Works out, for each reel in turn, whether it should count as a landing reel, and stores the
 * answers in the shared _landingConditions array that the base calculator holds. The first reel
 * counts only if it shows the first icon id, and each later reel counts if it shows any of the
 * icon ids. The first reel that fails stops the scan, so the true entries always form an unbroken
 * run from reel 0. For example, if reels 0 and 1 match and reel 2 does not, the result is true,
 * true, false, with reel 3 left false.
 */
using TelmeRia.Slot.Components.LandingAnimator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot273.LandingAnimator
{
    public class Slot273LandingCalculator : LandingCalculator
    {
        public Slot273LandingCalculator(IList<int> iconsCountPerReel, IList<int> iconIds, int minimumIconsToWin) : base(iconsCountPerReel, iconIds, minimumIconsToWin)
        {
        }

        public override void ProcessViewReels(List<List<int>> viewReels)
        {
            // Clearing first stops a longer run from the previous spin from leaving stale true
            // entries past the point where this scan stops. The array must be at least as long as
            // viewReels.
            Array.Clear(_landingConditions, 0, _landingConditions.Length);
            _landingConditions[0] = viewReels[0].Contains(_iconIds[0]);

            if (!_landingConditions[0])
            {
                return;
            }

            for (var i = 1; i < viewReels.Count; i++)
            {
                _landingConditions[i] = _iconIds.Any(iconId => viewReels[i].Contains(iconId));

                if (!_landingConditions[i])
                {
                    return;
                }
            }
        }
    }
}
