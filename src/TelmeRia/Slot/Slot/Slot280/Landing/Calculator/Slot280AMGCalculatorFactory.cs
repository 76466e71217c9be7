/*
 * Landing calculator factory that returns the plain base LandingCalculator with the given per-reel
 * limits, icon ids and minimum count.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot280.Landing.Calculator
{
    public class Slot280AMGCalculatorFactory : ISlot280LandingCalculatorFactory
    {
        public LandingCalculator CreateLandingCalculator(IList<int> maxLandingIconsOnReels, IList<int> iconsIds, int minIconsToWin)
        {
            return new LandingCalculator(maxLandingIconsOnReels, iconsIds, minIconsToWin);
        }
    }
}
