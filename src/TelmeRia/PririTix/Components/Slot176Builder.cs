/*
 * Reuses the Slot155Builder component setup unchanged, swapping in only its own module type.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot176Builder: Slot155Builder<Slot176BuilderModule>
    {
        public Slot176Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
