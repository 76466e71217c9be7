/*
 * Builds a per-reel anticipation sound table from the sounds scene and installs
 * Slot122AnticipatorsReelSoundModel over both the regular and the free-spin sound models. The
 * "stop_click_progr" node supplies the progressive reel-stop sound. For each reel of engine 0, an
 * "anticipation_scatter_{i}" node, when present, supplies that reel's sound from its first
 * SoundPlayerNode. The table is stored under the first anticipation icon of engine 0's config, and
 * both models share it.
 */
namespace TelmeRia.Slot.Slot.Slot122
{
    using System.Collections.Generic;
    using System.Linq;
    using Core.BaseGame;
    using EnvironmentComponents;
    using Monosyne.Scene.V3;
    using Shared;
    using Shared.Slot.MultiEngine;
    using ReelsEngine.V2ToV3Migration;
    using MultiEngine;

    internal class Slot122CustomAnticipatorsReelSoundModelComponent : EnvironmentComponent
    {
        public override void ProcessEnvironment()
        {
            var machineEnvironment = (MachineEnvironment as MultiEngineMachineEnvironment);

            var anticipators = new Dictionary<int, Dictionary<int, ISoundPlayerWrapper>>();
            var soundsScene = machineEnvironment?.SoundsScene;
            var soundWrapper = soundsScene.FindById<AbstractNode>("stop_click_progr").GetSound().ToSoundWrapper();
            var anticipationIcon = machineEnvironment.MultiGameConfigs[0].AnticipationConfig.AnticipationIcons[0];

            var sounds = new Dictionary<int, ISoundPlayerWrapper>();

            for (var i = 0; i < machineEnvironment.MultiSlotParams.Params[0].ReelCount; i++)
            {
                // A reel without a matching node is left out of the table. Example: with 5 reels
                // and nodes only for reels 3 and 4, the table holds keys 3 and 4.
                var node = soundsScene?.FindById<AbstractNode>($"anticipation_scatter_{i}");
                if (node != null)
                {
                    sounds[i] = node.FindByType<SoundPlayerNode>().First().ToSoundWrapper();
                }
            }

            anticipators[anticipationIcon] = sounds;

            // Each wrapper delegates to whatever model was installed before this component ran.
            MachineEnvironment.RegularSpinSoundModel = new Slot122AnticipatorsReelSoundModel(MachineEnvironment.RegularSpinSoundModel, anticipators, soundWrapper);
            MachineEnvironment.FreeSpinSoundModel = new Slot122AnticipatorsReelSoundModel(MachineEnvironment.FreeSpinSoundModel, anticipators, soundWrapper);
        }
    }
}
