/*
 * Closes the generic Slot283Builder over Slot283BuilderModule, forwarding the bootstrapper and
 * adding no components.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot283Builder : Slot283Builder<Slot283BuilderModule>
    {
        public Slot283Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
