/*
 * Reuses the Slot144 builder's component setup unchanged, with Slot201BuilderModule as the module
 * type.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot201Builder : Slot144Builder<Slot201BuilderModule>
    {
        public Slot201Builder(SlotBootstrapper bootstraper) : base(bootstraper)
        {

        }
    }
}
