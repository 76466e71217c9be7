/*
 * Reuses the Slot196Builder component setup unchanged, with Slot215BuilderModule as its module
 * type.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot215Builder : Slot196Builder<Slot215BuilderModule>
    {
        public Slot215Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

    }
}
