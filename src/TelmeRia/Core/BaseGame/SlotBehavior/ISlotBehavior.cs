/*
 * Three spin phases, each returned as an interval action; stopping gets the view reels, and the
 * after-spin phase also gets the win lines.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Actions.Interval;

namespace TelmeRia.Core.BaseGame.SlotBehavior
{
	public interface ISlotBehavior
	{
		AbstractIntervalAction StartSpin();
		AbstractIntervalAction StopSpin(List<List<int>> viewReels);
		AbstractIntervalAction AfterSpin(List<Line> winLines, List<List<int>> viewReels);
	}
}
