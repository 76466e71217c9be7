/*
 * Reuses Slot203Builder's component set unchanged, supplying Slot284BuilderModule as its module.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot284Builder : Slot203Builder<Slot284BuilderModule>
    {
        public Slot284Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }
    }
}
