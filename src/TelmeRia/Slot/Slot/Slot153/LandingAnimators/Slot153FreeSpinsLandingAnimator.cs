/*
 * Free-spins landing animator that plays only on an engine the progressive helper reports as
 * active. It also plays only while the previous spin had not already reached the end of progress.
 * Landing on every reel starts with no delay.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot153.FreeSpins;
using System;
using System.Collections.Generic;


namespace TelmeRia.Slot.Slot.Slot153.LandingAnimators
{
	internal class Slot153FreeSpinsLandingAnimator : BaseLandingAnimator
	{
		private readonly Slot153ProgressiveStateHelper _progressiveStateHelper = new Slot153ProgressiveStateHelper();

		public Slot153FreeSpinsLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId,
			Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, params int[] iconsIds)
			: base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
		{
		}

		protected override bool IsLandingActive(SpinResponse current, SpinResponse previous, int engineIndex)
		{
			// The end-of-progress check looks at the previous response. So the spin that reaches
			// the end still plays its landing, and only later spins are skipped.
			return _progressiveStateHelper.IsProgressiveEngineActive(current, engineIndex) &&
				   _progressiveStateHelper.IsEndOfProgressReached(previous) == false;
		}

		public override int GetDelayForReel(int engineIndex, int reelIndex)
		{
			return 0;
		}
	}
}
