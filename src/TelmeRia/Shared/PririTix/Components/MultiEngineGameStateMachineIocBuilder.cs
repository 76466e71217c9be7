/*
 * Narrows the module type to MultiEngineComponentsBuilderModule and keeps the dynamic builder's
 * component setup unchanged.
 */
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.PririTix.Components;

namespace TelmeRia.Shared.PririTix.Components
{
    public class MultiEngineGameStateMachineIocBuilder<T> : DynamicGameStateMachineIocBuilder<T>
        where T : MultiEngineComponentsBuilderModule, new()
    {
        public MultiEngineGameStateMachineIocBuilder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }
    }
}
