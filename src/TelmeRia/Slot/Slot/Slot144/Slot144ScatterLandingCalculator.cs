/*
 * Narrows the base calculator's per-reel landing flags. If the first flagged reel has an index
 * above 2, that reel and all later reels are cleared; for example, a first flag on reel 3 clears
 * reels 3 onward. With no flag, IndexOf returns -1 and the flags stay as they are.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components.LandingAnimator;
using ReelsEngine;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot144;

internal class Slot144ScatterLandingCalculator : LandingCalculator
{
	private const int LastValidReelForStartLanding = 2;

	public Slot144ScatterLandingCalculator(IList<int> iconsCountPerReel, IList<int> iconIds, int minimumIconsToWin)
		: base(iconsCountPerReel, iconIds, minimumIconsToWin)
	{
	}

	public override void ProcessViewReels(List<List<int>> viewReels)
	{
		base.ProcessViewReels(viewReels);
		int firstLandingReel = Array.IndexOf(_landingConditions, true);
		if (firstLandingReel <= 2)
		{
			return;
		}

		for (int i = firstLandingReel; i < _landingConditions.Length; i++)
		{
			_landingConditions[i] = false;
		}
	}
}
