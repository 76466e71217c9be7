/*
 * Gates anticipation on wilds. A first calculator checks the view for the fixed wild ids, and only
 * when it reports at least one reel does a second calculator work out anticipation for the
 * requested icons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.Anticipation;

namespace TelmeRia.Slot.Slot.Slot256.Anticipation;

public class Slot256AnticipationCalculator : IAnticipatorCalculator
{
	private readonly IAnticipatorCalculator _wildCalculator;

	private readonly IAnticipatorCalculator _allCalculator;

	private readonly IList<int> _wildIds;

	public Slot256AnticipationCalculator(IAnticipatorCalculator wildCalculator, IAnticipatorCalculator allCalculator, IList<int> wildIds)
	{
		_wildCalculator = wildCalculator;
		_allCalculator = allCalculator;
		_wildIds = wildIds;
	}

	public IList<IReelAnticipationResult> Calculate(IList<int> anticipatedIcons, List<List<int>> viewReels)
	{
		// The wild check uses _wildIds and ignores anticipatedIcons. When it finds nothing, the
		// result is empty, whatever icons the view holds.
		if (!_wildCalculator.Calculate(_wildIds, viewReels).Any())
		{
			return Array.Empty<IReelAnticipationResult>();
		}
		return _allCalculator.Calculate(anticipatedIcons, viewReels);
	}
}
