/*
 * Binds Slot253Builder to Slot274BuilderModule without adding, removing or reordering any
 * components.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot274Builder : Slot253Builder<Slot274BuilderModule>
    {
        public Slot274Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
