using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the reel sounds of the regular spins; every call goes to the sound model the environment holds when it is made.
    /// </summary>
    public class ReelSoundModelDecoratorComponent : EnvironmentComponent, IReelSoundModel
    {
        protected virtual IReelSoundModel SoundModel => MachineEnvironment.RegularSpinSoundModel;

        public ISoundPlayerWrapper GetStopReelSound() => SoundModel.GetStopReelSound();

        public ISoundPlayerWrapper GetStartSpinSound() => SoundModel.GetStartSpinSound();

        public ISoundPlayerWrapper GetWinSound() => SoundModel.GetWinSound();

        public ISoundPlayerWrapper GetAnticipatorSound(int reel, int anticipator) => SoundModel.GetAnticipatorSound(reel, anticipator);

        public ISoundPlayerWrapper GetReelAccelerationSound() => SoundModel.GetReelAccelerationSound();
    }
}
