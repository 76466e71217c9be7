using TelmeRia.Core.Sounds;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the reel sounds of the free spins.
    /// </summary>
    public class FreeSpinReelSoundModelDecoratorComponent : ReelSoundModelDecoratorComponent
    {
        protected override IReelSoundModel SoundModel => MachineEnvironment.FreeSpinSoundModel;
    }
}
