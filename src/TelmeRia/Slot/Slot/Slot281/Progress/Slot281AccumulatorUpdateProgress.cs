/*
 * Builds one update animation per accumulator and plays them all together on the frame pulse when
 * SetProgressAsync runs; SetProgress does nothing. For each accumulator, the visible reels are
 * searched for its wild id. The accumulator's own update action is used only if at least one such
 * wild is in view and the accumulator is not in its win state; otherwise an empty action takes its
 * place.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot281.Progress
{
	public class Slot281AccumulatorUpdateProgress : IProgress<Slot237ProgressData>
	{
		private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
		private readonly IFramePulse _pulse;

		public Slot281AccumulatorUpdateProgress(IList<ISlot237ProgressAccumulatorProgressData> accumulators, IFramePulse pulse)
		{
			_accumulators = accumulators;
			_pulse = pulse;
		}

		public void SetProgress(Slot237ProgressData data)
		{
		}

		public Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
		{
			List<AbstractIntervalAction> list = new List<AbstractIntervalAction>();
			foreach (ISlot237ProgressAccumulatorProgressData accumulator in _accumulators)
			{
				IList<IconIndex> wilds = data.ViewReels.Find(accumulator.WildId);
				list.Add(GetAccumulatorUpdateAnimation(accumulator, wilds));
			}
			// The list holds one entry per accumulator, empty ones included, and is played as a
			// single parallel action whose task is returned.
			ParallelInterval parallelInterval = new ParallelInterval(list);
			return _pulse.StartActionAsync(parallelInterval, token);
		}

		private AbstractIntervalAction GetAccumulatorUpdateAnimation(ISlot237ProgressAccumulatorProgressData accumulator, IList<IconIndex> wilds)
		{
			// A count of zero, such as no icon with this accumulator's WildId in view, yields an
			// empty action.
			if (wilds.Count <= 0)
			{
				return new EmptyIntervalAction();
			}
			return GetUpdateAction(accumulator);
		}

		private AbstractIntervalAction GetUpdateAction(ISlot237ProgressAccumulatorProgressData accumulator)
		{
			// An accumulator that has reached its win state skips the update animation even when
			// its wild landed.
			if (accumulator.IsWinState)
			{
				return new EmptyIntervalAction();
			}
			return accumulator.GetUpdateAction();
		}
	}
}
