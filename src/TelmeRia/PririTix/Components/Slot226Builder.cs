/*
 * Reuses the Slot150Builder component setup unchanged, with Slot226BuilderModule as its module
 * type.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot226Builder : Slot150Builder<Slot226BuilderModule>
    {
        public Slot226Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

    }
}
