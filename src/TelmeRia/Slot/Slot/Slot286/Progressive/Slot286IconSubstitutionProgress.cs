/*
 * Turns accumulator wild icons on the visible reels into their replacement icons. SetProgressAsync
 * waits DelayBeforeSubstitute. Then, for each accumulator, it finds every visible icon whose id is
 * listed under the accumulator's WildId in MappingIconIds. Each match is substituted at its reel
 * and line with the icon that IIconReplaceRule returns for the original drawable index.
 */
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using TelmeRia.Slot.Slot.Slot237.Progress.Substitute;
using Monosyne;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot286.Progressive
{
	public class Slot286IconSubstitutionProgress : IProgress<Slot237ProgressData>
	{
		private readonly Slot286ProgressiveConfig _accumulatorConfig;
		private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
		private readonly IIconReplaceRule _iconReplaceRule;
		private readonly IFramePulse _pulse;
		private readonly ISubstituteLogic _substituteLogic;

		public Slot286IconSubstitutionProgress(
			IList<ISlot237ProgressAccumulatorProgressData> accumulators,
			IFramePulse pulse,
			IIconReplaceRule iconReplaceRule,
			ISubstituteLogic substituteLogic,
			Slot286ProgressiveConfig accumulatorConfig)
		{
			_accumulators = accumulators;
			_pulse = pulse;
			_iconReplaceRule = iconReplaceRule;
			_substituteLogic = substituteLogic;
			_accumulatorConfig = accumulatorConfig;
		}

		public void SetProgress(Slot237ProgressData data)
		{
		}

		public async Task SetProgressAsync(Slot237ProgressData data, System.Threading.CancellationToken token)
		{
			await GameTimer.Wait(_accumulatorConfig.DelayBeforeSubstitute, _pulse, token);
			var mappingToOrig = _accumulatorConfig.MappingIconIds;
			foreach (var accumulator in _accumulators)
			{
				foreach (var iconIndex in data.ViewReels.Find(mappingToOrig[accumulator.WildId]))
				{
					// Substitution happens cell by cell without awaiting, so every match is
					// replaced as soon as the delay has passed. The replacement is looked up from
					// each icon's own drawable index, not from the accumulator's WildId.
					_substituteLogic.SubstituteIcon(iconIndex.Reel, iconIndex.Line, _iconReplaceRule.GetReplacedWildIcon(iconIndex.DrawableIndex));
				}
			}
		}
	}
}
