/*
 * Plays the collection sounds once when any accumulator's wild is on the reels, unless the
 * MinimumFeatureBet condition is met. The accumulators are scanned in order. The first one with at
 * least one matching position plays the holder sound followed by the fly sound, and the method
 * waits for both before stopping the scan. Both sound nodes are looked up in the sound scene on
 * first use and then reused.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Chest;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Utils.Machines;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot273.Progress
{
    class Slot273SoundProgress : TelmeRia.Shared.Slot.Components.ProgressAccumulator.IProgress<Slot237ProgressData>
    {
        private readonly IFramePulse _pulse;
        private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
        private readonly ICondition _minimumFeatureBetCondition;
        /// <summary>
        /// Lazy defers the node search until the first play. After that, the node found is cached
        /// for later calls.
        /// </summary>
        private readonly Lazy<SoundPlayerNode> _sound;
        private readonly Lazy<SoundPlayerNode> _flySound;

        public Slot273SoundProgress(IList<ISlot237ProgressAccumulatorProgressData> accumulators, ISlotSceneProvider slotSceneProvider, IConditionProvider conditionProvider,
            ISlot273ChestConfig accumulatorConfig, IFramePulse pulse)
        {
            _accumulators = accumulators;
            _pulse = pulse;
            _minimumFeatureBetCondition = conditionProvider.GetCondition<ICondition>("MinimumFeatureBet");
            _sound = new Lazy<SoundPlayerNode>(() => slotSceneProvider.SoundScene.FindById<AbstractNode>(accumulatorConfig.SoundHolderName).GetSound());
            _flySound = new Lazy<SoundPlayerNode>(() => slotSceneProvider.SoundScene.FindById<AbstractNode>(accumulatorConfig.FlySoundName).GetSound());
        }

        public void SetProgress(Slot237ProgressData data)
        {
        }

        public async Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
        {
            if (!_minimumFeatureBetCondition.IsSatisfied())
            {
                foreach (var accumulator in _accumulators)
                {
                    var iconIndexes = data.ViewReels.Find(accumulator.WildId);

                    if (iconIndexes.Any())
                    {
                        // Because this is a sequence, the fly sound starts only after the holder
                        // sound's action completes.
                        var animation = new SequenceInterval(GetSoundAction(), GetFlySoundAction());
                        
                        await _pulse.StartActionAsync(animation, token);
                        // Breaking after the first match keeps the sounds to one pair per call,
                        // however many accumulators have wilds.
                        break;                        
                    }
                }
            }
        }

        private AbstractIntervalAction GetSoundAction()
        {
            return _sound.Value.GetPlaySoundAnimation();
        }

        private AbstractIntervalAction GetFlySoundAction()
        {
            return _flySound.Value.GetPlaySoundAnimation();
        }
    }
}
