/*
 * Runs the base anticipation only while the feature bet is on. Otherwise it returns a result with
 * no reels, so no reel anticipates.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Slot.Slot.Slot256.FeatureBet;

namespace TelmeRia.Slot.Slot.Slot256.Anticipation;

internal class Slot256AnticipationController : AnticipationController
{
	private readonly Slot256BetManager _betManager;

	public Slot256AnticipationController(IList<int> anticipatedIconIds, IAnticipatorCalculator calculator, IAnticipationProvider anticipationProvider, Slot256BetManager betManager)
		: base(anticipatedIconIds, calculator, anticipationProvider)
	{
		_betManager = betManager;
	}

	public override AnticipationResult CalculateAnticipation(List<List<int>> viewReels)
	{
		// The flag is read on every call, so turning the feature bet on or off takes effect from
		// the next calculation.
		if (!_betManager.IsFeatureBetEnabled)
		{
			return new AnticipationResult(Array.Empty<IReelAnticipationResult>());
		}
		return base.CalculateAnticipation(viewReels);
	}
}
