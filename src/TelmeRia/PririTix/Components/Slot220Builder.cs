/*
 * Reuses the Slot189Builder component setup unchanged, with Slot220BuilderModule as its module
 * type.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot220Builder : Slot189Builder<Slot220BuilderModule>
    {
        public Slot220Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
