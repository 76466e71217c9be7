/*
 * Registers slot 258 by reusing Slot211Builder's whole setup, with Slot258BuilderModule as its
 * module.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot258Builder : Slot211Builder<Slot258BuilderModule>
    {
        public Slot258Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }
    }
}
