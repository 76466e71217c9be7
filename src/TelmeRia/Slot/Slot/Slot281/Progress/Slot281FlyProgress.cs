/*
 * Sends a flying object from every matching wild in view toward one scene node. SetProgressAsync
 * first waits the config's DelayBeforeFly. Then, for each accumulator, it finds the icons carrying
 * that accumulator's wild id and starts a fly-processor move from each icon to the node with id
 * fly_target. All moves run concurrently and are awaited together; SetProgress does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot237.Progress;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using TelmeRia.Slot.SlotCommon.Slot237;
using Monosyne;
using Monosyne.Models;
using Monosyne.Scene.V3;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot281.Progress
{
	public class Slot281FlyProgress : IProgress<Slot237ProgressData>
	{
		private readonly ISlotSceneProvider _slotSceneProvider;
		private readonly ISlot237ChestConfig _accumulatorConfig;
		private readonly ISlot237FlyProgressProcessor _flyObjectProcessor;
		private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;

		public Slot281FlyProgress(IList<ISlot237ProgressAccumulatorProgressData> accumulators, ISlotSceneProvider slotSceneProvider, ISlot237ChestConfig accumulatorConfig, ISlot237FlyProgressProcessor flyObjectProcessor)
		{
			_accumulators = accumulators;
			_slotSceneProvider = slotSceneProvider;
			_accumulatorConfig = accumulatorConfig;
			_flyObjectProcessor = flyObjectProcessor;
		}

		public void SetProgress(Slot237ProgressData data)
		{
		}

		public async Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
		{
			List<Task> tasks = new List<Task>();
			// The delay runs before any move starts, so every flight begins together.
			await GameTimer.Wait(_accumulatorConfig.DelayBeforeFly, null, token);
			foreach (ISlot237ProgressAccumulatorProgressData accumulator in _accumulators)
			{
				// Two accumulators sharing a wild id would each launch a flight for the same icon.
				foreach (IconIndex icon in data.ViewReels.Find(accumulator.WildId))
				{
					tasks.Add(_flyObjectProcessor.MoveProgressToAsync(icon, GetTarget(), token));
				}
			}
			// The moves were started without awaiting, so they overlap; with no wilds in view the
			// list is empty and this step finishes at once.
			await Task.WhenAll(tasks).WithCancellation(token);
		}

		private AbstractNode GetTarget()
		{
			// Looked up again on every call, once per flying icon.
			return _slotSceneProvider.SlotScene.FindById<ContainerNode>("fly_target");
		}
	}
}
