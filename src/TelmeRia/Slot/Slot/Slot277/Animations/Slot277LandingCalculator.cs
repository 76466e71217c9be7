/*
 * Works out per-reel landing flags for the landing animator, looking only at reel 0 and the
 * even-indexed reels after it, and stopping at the first reel that fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot277.Animations
{
    public class Slot277LandingCalculator : LandingCalculator
    {
        public Slot277LandingCalculator(IList<int> iconsCountPerReel, IList<int> iconIds, int minimumIconsToWin) : base(iconsCountPerReel, iconIds, minimumIconsToWin)
        {

        }

        public override void ProcessViewReels(List<List<int>> viewReels)
        {
            // Clearing first keeps odd reels, and any reels after an early return, false from the
            // previous spin.
            Array.Clear(_landingConditions, 0, _landingConditions.Length);

            // Reel 0 is tested against the first icon id only; if it fails, no other reel is
            // checked.
            _landingConditions[0] = viewReels[0].Contains(_iconIds[0]);
            if (!_landingConditions[0])
            {
                return;
            }

            // With five reels this checks reels 2 and 4; any configured icon on a reel satisfies
            // it, and a miss ends the scan.
            for (int i = 2; i < viewReels.Count; i += 2)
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
