/*
 * Registers slot 250 by reusing Slot210Builder's whole setup, with Slot250BuilderModule as its
 * module.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot250Builder : Slot210Builder<Slot250BuilderModule>
    {
        public Slot250Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }
    }
}
