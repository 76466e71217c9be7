/*
 * Plays the accumulator sound once when at least one accumulator's wild icon is on the reels. The
 * sound player node is found lazily in the sound scene under the configured holder name, and its
 * play action is awaited on the frame pulse.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress {
    using Monosyne;
    using Monosyne.Ext;
    using Slot237.Progress.Accumulator;
    using Slot237.Progress.Data;
    using Shared.Slot.Components.ProgressAccumulator;
    using TelmeRia.Shared;
    using Monosyne.Scene.V3;
    using Scene;
    using SlotCommon.Slot237;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Slots.Common.Utils.Machines;

    /// <summary>
    /// The interface is written fully qualified because both System and the progress accumulator
    /// namespace are imported, and each declares an IProgress&lt;T&gt;.
    /// </summary>
    public class Slot237SoundProgress : TelmeRia.Shared.Slot.Components.ProgressAccumulator.IProgress<Slot237ProgressData> {
        private readonly IFramePulse _pulse;
        private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
        private readonly Lazy<SoundPlayerNode> _sound;

        public Slot237SoundProgress(
            IList<ISlot237ProgressAccumulatorProgressData> accumulators,
            ISlotSceneProvider slotSceneProvider,            
            ISlot237ChestConfig accumulatorConfig,
            IFramePulse pulse)
        {
            _accumulators = accumulators;
            _pulse = pulse;
            _sound = new Lazy<SoundPlayerNode>(() => slotSceneProvider.SoundScene.FindById(accumulatorConfig.SoundHolderName).GetSound());
        }


        public void SetProgress(Slot237ProgressData data) { }

        public async Task SetProgressAsync(Slot237ProgressData data, CancellationToken token) {
            foreach (var accumulator in _accumulators) {
                var iconsToBeatingChest = data.ViewReels.Find(accumulator.WildId);
                // The break after the first match means the sound plays only once, even when
                // several accumulators have wilds showing. With no matches, the task completes
                // without playing anything.
                if (iconsToBeatingChest.Any()) {
                    await _pulse.StartActionAsync(_sound.Value.GetPlaySoundAnimation(), token);
                    break;
                }
            }
        }
    }                          
}
