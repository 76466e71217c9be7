using TelmeRia.Slot.CheatArea;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the cheat area the environment holds when it is asked.
    /// </summary>
    public class CheatAreaDecoratorComponent : EnvironmentComponent, ICheatAreaProvider
    {
        public AbstractCheatArea CheatArea => MachineEnvironment.CheatArea;
    }
}
