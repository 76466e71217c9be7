/*
 * Flies coins from accumulator wild icons on the reels to their chest holders. SetProgressAsync
 * first waits DelayBeforeFly. For each accumulator it then finds every visible icon whose id maps
 * to the accumulator's WildId and starts one flight per icon toward that accumulator's holder
 * node. All flights run together and are awaited as one task.
 */
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Helpers;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot237.Progress;

namespace TelmeRia.Slot.Slot.Slot286.Progressive
{
	public class Slot286FlyProgress : IProgress<Slot237ProgressData>
	{
		private readonly Slot286ProgressiveConfig _accumulatorConfig;
		private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
		private readonly ISlot237FlyProgressProcessor _flyObjectProcessor;
		private readonly IFramePulse _framePulse;
		private readonly ISlotSceneProvider _slotSceneProvider;

		public Slot286FlyProgress(
			IList<ISlot237ProgressAccumulatorProgressData> accumulators,
			ISlotSceneProvider slotSceneProvider,
			IFramePulse framePulse,
			Slot286ProgressiveConfig accumulatorConfig,
			ISlot237FlyProgressProcessor flyObjectProcessor)
		{
			_accumulators = accumulators;
			_slotSceneProvider = slotSceneProvider;
			_framePulse = framePulse;
			_accumulatorConfig = accumulatorConfig;
			_flyObjectProcessor = flyObjectProcessor;
		}

		private AbstractNode GetTarget(int index)
		{
			// Holder nodes are named by accumulator index, so index 1 looks up "coins_holder_1".
			return _slotSceneProvider.SlotScene.FindById<ContainerNode>("coins_holder_"+index);
		}

		public void SetProgress(Slot237ProgressData data)
		{
		}

		public async Task SetProgressAsync(Slot237ProgressData data, System.Threading.CancellationToken token)
		{
			var tasks = new List<Task>();
			await GameTimer.Wait(_accumulatorConfig.DelayBeforeFly, _framePulse, token);

			var mappingToOrig = _accumulatorConfig.MappingIconIds;
			foreach (var accumulator in _accumulators)
			{
				// MappingIconIds[WildId] lists every id that counts for that wild, so WildId 16
				// matches icons 16 and 43. A WildId that is not a key makes the indexer throw.
				foreach (var iconIndex in data.ViewReels.Find(mappingToOrig[accumulator.WildId]))
				{
					tasks.Add(_flyObjectProcessor.MoveProgressToAsync(iconIndex, GetTarget(accumulator.Index), token));
				}
			}

			await Task.WhenAll(tasks).WithCancellation(token);
		}
	}
}
