/*
 * Reuses the Slot189Builder component setup unchanged, with Slot233BuilderModule as its module
 * type.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot233Builder : Slot189Builder<Slot233BuilderModule>
    {
        public Slot233Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
