/*
 * Declares the creation of a landing calculator from per-reel landing maxima, icon ids and a
 * minimum icon count to win.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot280.Landing.Calculator
{
	public interface ISlot280LandingCalculatorFactory
	{
		LandingCalculator CreateLandingCalculator(IList<int> maxLandingIconsOnReels, IList<int> iconsIds, int minIconsToWin);
	}
}
