/*
 * Landing calculator that flags reels from the second one onward while each reel in an unbroken
 * run from reel 1 shows at least one tracked icon.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot280.Landing.Calculator
{
    public class Slot280LandingCalculator : LandingCalculator
    {
        public Slot280LandingCalculator(IList<int> iconsCountPerReel, IList<int> iconIds, int minimumIconsToWin) : base(iconsCountPerReel, iconIds, minimumIconsToWin)
        {
        }
        public override void ProcessViewReels(List<List<int>> viewReels)
        {
            // Flags from the previous evaluation are cleared first, so a shorter run leaves no
            // stale true values.
            System.Array.Clear(_landingConditions, 0, _landingConditions.Length);

            // Reel 0 is never flagged; if reels 1 and 2 show a tracked icon and reel 3 does not,
            // the flags become false, true, true, false and the rest stay false.
            for (int i = 1; i < _landingConditions.Length; i++)
            {
                if (!viewReels[i].Any(iconId => _iconIds.Contains(iconId)))
                {
                    break;
                }
                _landingConditions[i] = true;
            }
        }
    }
}
