/*
 * Reuses the Slot221 builder with Slot244BuilderModule and adds no steps of its own.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot244Builder : Slot221Builder<Slot244BuilderModule>
    {
        public Slot244Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
