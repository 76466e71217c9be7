/*
 * Landing calculator factory that returns Slot280LandingCalculator, the variant that flags a
 * consecutive run of reels starting at reel 1.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot280.Landing.Calculator
{
    public class Slot280WHCalculatorFactory : ISlot280LandingCalculatorFactory
    {
        public LandingCalculator CreateLandingCalculator(IList<int> maxLandingIconsOnReels, IList<int> iconsIds, int minIconsToWin)
        {
            return new Slot280LandingCalculator(maxLandingIconsOnReels, iconsIds, minIconsToWin);
        }
    }
}
