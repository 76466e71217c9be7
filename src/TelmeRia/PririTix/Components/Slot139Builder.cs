/*
 * Slot139 reuses Slot125's component setup unchanged, supplying Slot139BuilderModule, which must
 * derive from Slot125BuilderModule.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot139Builder : Slot125Builder<Slot139BuilderModule>
    {
        public Slot139Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
