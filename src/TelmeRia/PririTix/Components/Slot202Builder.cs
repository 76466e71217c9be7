/*
 * Reuses the Slot125 builder's component setup unchanged, with Slot202BuilderModule as the module
 * type.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot202Builder : Slot125Builder<Slot202BuilderModule>
    {
        public Slot202Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {

        }
    }
}
