using System.Collections.Generic;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.Components.Sounds
{
    /// <summary>
    /// Gives each anticipator of the machine (each of its anticipation icons) its own anticipation
    /// sound on each reel, "anticipationSound_{anticipator}_{reel}" in the sounds scene, in both
    /// the regular and the free spins sound models made before it.
    /// </summary>
    public class CustomAnticipatorsReelSoundModelComponent : EnvironmentComponent
    {
        public override void ProcessEnvironment()
        {
            base.ProcessEnvironment();

            var anticipators = new Dictionary<int, Dictionary<int, ISoundPlayerWrapper>>();
            var anticipatorsCount = MachineEnvironment.GameConfig.AnticipationConfig.AnticipationIcons.Length;
            for (var anticipator = 0; anticipator < anticipatorsCount; anticipator++)
            {
                var sounds = new Dictionary<int, ISoundPlayerWrapper>();
                for (var reel = 0; reel < MachineEnvironment.SlotParams.ReelCount; reel++)
                {
                    var sound = Utils.GetSoundWrapper(MachineEnvironment.SoundsScene.FindById<GameComponent>(
                        string.Format(DefaultSoundIds.AnticipationSoundPattern, anticipator, reel)));
                    if (sound != null)
                        sounds[reel] = sound;
                }

                anticipators[anticipator] = sounds;
            }

            MachineEnvironment.RegularSpinSoundModel = new CustomAnticipatorsReelSoundModel(MachineEnvironment.RegularSpinSoundModel, anticipators);
            MachineEnvironment.FreeSpinSoundModel = new CustomAnticipatorsReelSoundModel(MachineEnvironment.FreeSpinSoundModel, anticipators);
        }
    }
}
