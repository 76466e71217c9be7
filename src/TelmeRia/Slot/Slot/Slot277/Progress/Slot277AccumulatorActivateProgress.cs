/*
 * Builds the activate step of the accumulator progress as a single parallel animation. An
 * accumulator not in win state is reset and then activated, and an accumulator in updated state
 * also plays the update sound. SetProgress does nothing, so only the async path changes the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;

namespace TelmeRia.Slot.Slot.Slot277.Progress
{
    public class Slot277AccumulatorActivateProgress : TelmeRia.Shared.Slot.Components.ProgressAccumulator.IProgress<Slot237ProgressData>
    {
        private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
        private readonly IFramePulse _pulse;
        private readonly Lazy<SoundNode> _updateHeatSound;

        public Slot277AccumulatorActivateProgress(IList<ISlot237ProgressAccumulatorProgressData> accumulators,
            ISlotSceneProvider slotSceneProvider, 
            IFramePulse pulse)
        {
            _accumulators = accumulators;
            _pulse = pulse;
            // Takes the first SoundNode child of the "hat_progress_state_update" node in the sound
            // scene, found on first use.
            _updateHeatSound = new Lazy<SoundNode>(() => slotSceneProvider.SoundScene.FindById("hat_progress_state_update").GetChildren().OfType<SoundNode>().FirstOrDefault());
        }

        public void SetProgress(Slot237ProgressData data)
        {
        }

        public Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
        {
            var animations = new List<AbstractIntervalAction>();
            
            foreach (var accumulator in _accumulators)
            {
                // Accumulators in win state are not reset here, so their win display is kept.
                if (!accumulator.IsWinState)
                    animations.Add(new SequenceInterval(accumulator.GetResetAction(), accumulator.GetActivateAction()));
                
                // This check is separate from the one above, so one accumulator can add both the
                // reset-activate sequence and the sound.
                if (accumulator.IsUpdatedState)
                    animations.Add(Utils.GetPlaySoundAnimation(_updateHeatSound.Value));
            }

            // All collected animations start together, so the returned task follows the longest of
            // them.
            var parallel = new ParallelInterval(animations);

            return _pulse.StartActionAsync(parallel, token);
        }
    }
}
