/*
 * Registers slot 254 by reusing Slot118Builder's whole setup, with Slot254BuilderModule as its
 * module.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot254Builder : Slot118Builder<Slot254BuilderModule>
    {
        public Slot254Builder(SlotBootstrapper bootstraper)
            : base(bootstraper)
        {
        }
    }
}
