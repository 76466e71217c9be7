/*
 * Closes the generic Slot248 builder over Slot248BuilderModule, and the constructor only forwards
 * the bootstrapper.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot248Builder : Slot248Builder<Slot248BuilderModule>
    {
        public Slot248Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
