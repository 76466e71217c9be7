/*
 * Reuses the generic Slot236 builder steps unchanged, with Slot243BuilderModule as the module.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot243Builder : Slot236Builder<Slot243BuilderModule>
    {
        public Slot243Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }
    }
}
