using TelmeRia.Shared.Managers;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the bet manager the environment holds when it is asked.
    /// </summary>
    public class BetManagerProviderDecoratorComponent : EnvironmentComponent, IBetManagerProvider
    {
        public GameFeatureManager BetManager => MachineEnvironment.BetManager;
    }
}
