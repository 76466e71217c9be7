/*
 * Landing calculator that keeps the base processing but then overwrites the landing condition of
 * reel LastAnicipatedReelId (index 3).
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot282.LandingAnimator
{
    public class Slot282LandingCalculator : LandingCalculator
    {
        private const int LastAnicipatedReelId = 3;

        public Slot282LandingCalculator(IList<int> iconsCountPerReel, IList<int> iconIds, int minimumIconsToWin)
            : base(iconsCountPerReel, iconIds, minimumIconsToWin)
        {
        }

        public override void ProcessViewReels(List<List<int>> viewReels)
        {
            base.ProcessViewReels(viewReels);

            // True if some target id lies on reel 3 and occurs at least the minimum number of
            // times across all reels. For example, with a minimum of 3, id 7 on reel 3 plus twice
            // elsewhere gives 3, so the condition is true.
            _landingConditions[LastAnicipatedReelId] = _iconIds.Any(iconId => viewReels[LastAnicipatedReelId].Any(i => i == iconId)
                                                                              && viewReels.SelectMany(i => i.ToList()).Where(i => i == iconId).Count() >= _minimumIconsToWin);
        }
    }
}
