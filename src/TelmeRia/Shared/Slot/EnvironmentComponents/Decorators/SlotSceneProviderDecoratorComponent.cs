/*
 * Reads the slot, game and sound scenes from the environment on every access; SoundScene comes
 * from the environment's SoundsScene, and nothing is cached.
 */
using Monosyne.Scene.V3;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Scene;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the machine's slot, game and sound scenes.
    /// </summary>
    public class SlotSceneProviderDecoratorComponent : EnvironmentComponent, ISlotSceneProvider
    {
        public ContainerNode SlotScene => MachineEnvironment.SlotScene;

        public ContainerNode GameScene => MachineEnvironment.GameScene;

        public ContainerNode SoundScene => MachineEnvironment.SoundsScene;
    }
}
