/*
 * Registers slot 257 by reusing Slot231Builder's whole setup, with Slot257BuilderModule as its
 * module.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot257Builder : Slot231Builder<Slot257BuilderModule>
    {
        public Slot257Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }
    }
}
