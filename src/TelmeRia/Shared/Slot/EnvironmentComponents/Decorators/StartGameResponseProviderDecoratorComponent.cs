using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the start game response of the machine, from its response wrapper, and the spin responses that follow it.
    /// </summary>
    public class StartGameResponseProviderDecoratorComponent : EnvironmentComponent, IStartGameResponseProvider
    {
        public StartGameResponse Response => MachineEnvironment.ResponseWrapper.REStartGameResponse;

        /// <summary>
        /// The last spin response of the machine, which is the start game's until the first spin.
        /// </summary>
        public SpinResponse Current => LastResponse;

        /// <summary>
        /// The response before the current one, as the Stop state keeps it.
        /// </summary>
        public SpinResponse Previous => PreviousResponse;
    }
}
