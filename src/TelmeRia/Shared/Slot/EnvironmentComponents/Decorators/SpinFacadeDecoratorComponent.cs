/*
 * Exposes the machine environment's spin facade to other components through ISpinFacadeProvider.
 */
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the machine's spin facade.
    /// </summary>
    public class SpinFacadeDecoratorComponent : EnvironmentComponent, ISpinFacadeProvider
    {
        /// <summary>
        /// Read from the environment on every access; this component caches nothing.
        /// </summary>
        public SpinFacade SpinFacade => MachineEnvironment.SpinFacade;
    }
}
