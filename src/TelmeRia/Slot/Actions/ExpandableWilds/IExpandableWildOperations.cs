/*
 * Contract for expandable wild logic over a grid of visible reel icons. It finds which reels hold
 * expandable wilds, checks a reel against that list, and builds interval actions that stop,
 * expand, update or blink wild animations. Each method that builds animations returns both the
 * activator parameters it produced and the action to run. Update and blink take earlier parameters
 * as input.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.Icons;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon.Slot94;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Actions.ExpandableWilds
{
	public interface IExpandableWildOperations
	{
		/// <summary>
		/// Uses win lines and a wild enumerator along with the icon grid, and returns a list of
		/// reels.
		/// </summary>
		List<int> GetExpandableWildReels(List<List<int>> viewReels, IReadOnlyCollection<Line> winLines, List<int> wildIcons, IWildEnumerator wildEnumerator);
		bool IsExpandableWild(List<int> wildReels, int reel);
		AbstractIntervalAction GetStopWildAction(IReelAnimationActivator wildActivator, IEnumerable<ReelActivatorParameters> reelActivatorParameters);
		Tuple<List<ReelActivatorParameters>, AbstractIntervalAction> ExpandWildAction(List<List<int>> viewReels, List<int> wildIcons, IWildEnumerator wildEnumerator, IReelAnimationActivator wildActivator, List<int> wildReels);
		/// <summary>
		/// Works on one win line and needs the reel count; the next method covers all win lines and
		/// also takes a base action.
		/// </summary>
		Tuple<List<ReelActivatorParameters>, AbstractIntervalAction> UpdateWildAction(IEnumerable<ReelActivatorParameters> oldParams, List<List<int>> viewReels, Line winLine, List<int> wildIcons, IWildEnumerator wildEnumerator, IReelAnimationActivator wildActivator, List<int> wildReels, int reelCount);
		Tuple<List<ReelActivatorParameters>, AbstractIntervalAction> AllLinesBlinkAction(AbstractIntervalAction baseAction, IEnumerable<ReelActivatorParameters> oldParams, List<List<int>> viewReels, IReadOnlyCollection<Line> winLines, List<int> wildIcons, IWildEnumerator wildEnumerator, IReelAnimationActivator wildActivator, List<int> wildReels, int reelCount);
	}
}
