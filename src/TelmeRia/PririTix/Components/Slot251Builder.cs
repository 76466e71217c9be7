/*
 * Registers slot 251 by reusing Slot82Builder's whole setup, with Slot251BuilderModule as its
 * module.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot251Builder : Slot82Builder<Slot251BuilderModule>
    {
        public Slot251Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }
    }
}
