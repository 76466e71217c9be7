/*
 * Adds a pause once the first progressive state in the data is full: SetProgressAsync then waits
 * CompletedProgressDelay on the frame pulse with the token, and otherwise returns a completed
 * task.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot281.Progress
{
	public class Slot281AccumulatorWaitProgress : IProgress<Slot237ProgressData>
	{
		private const int MainProgressiveId = 0;

		private const int CompletedProgressDelay = 2000;

		private readonly IFramePulse _pulse;

		public Slot281AccumulatorWaitProgress(IFramePulse pulse)
		{
			_pulse = pulse;
		}

		public void SetProgress(Slot237ProgressData data)
		{
		}

		public Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
		{
			// Index 0 is a list position, not a progressive id, so the list must hold at least one
			// state.
			if (data.ProgressiveStates[0].IsFilled())
			{
				return GameTimer.Wait(CompletedProgressDelay, _pulse, token);
			}
			return Task.CompletedTask;
		}
	}
}
