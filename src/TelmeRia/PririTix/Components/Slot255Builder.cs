/*
 * Registers slot 255 by reusing Slot221Builder's whole setup, with Slot255BuilderModule as its
 * module.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot255Builder : Slot221Builder<Slot255BuilderModule>
    {
        public Slot255Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }
    }
}
