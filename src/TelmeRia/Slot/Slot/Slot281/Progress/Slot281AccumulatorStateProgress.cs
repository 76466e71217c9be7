/*
 * Moves every accumulator to the step given in the progress data and replays its visuals. Both
 * entry points first push the data into each accumulator through SetProgressState. SetProgress
 * then works through the accumulators one at a time, awaiting the reset action and then the
 * activate action on the frame pulse. SetProgressAsync only updates state.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.Helpers;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot281.Progress
{
	public class Slot281AccumulatorStateProgress : IProgress<Slot237ProgressData>
	{
		private readonly IFramePulse _pulse;
		private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;

		public Slot281AccumulatorStateProgress(IList<ISlot237ProgressAccumulatorProgressData> accumulators, IFramePulse pulse)
		{
			_accumulators = accumulators;
			_pulse = pulse;
		}

		public async void SetProgress(Slot237ProgressData data)
		{
			_accumulators.ForEach(delegate(ISlot237ProgressAccumulatorProgressData a)
			{
				a.SetProgressState(data);
			});
			// The awaits run in sequence: an accumulator's reset finishes before its activate
			// starts, and the next accumulator starts only after both have finished.
			foreach (ISlot237ProgressAccumulatorProgressData accumulator in _accumulators)
			{
				await _pulse.StartActionAsync(accumulator.GetResetAction());
				await _pulse.StartActionAsync(accumulator.GetActivateAction());
			}
		}

		public Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
		{
			_accumulators.ForEach(delegate(ISlot237ProgressAccumulatorProgressData a)
			{
				a.SetProgressState(data);
			});
			// No animation is played on this path; a ready result is wrapped with the token and
			// returned.
			return Task.FromResult(1).WithCancellation(token);
		}
	}
}
