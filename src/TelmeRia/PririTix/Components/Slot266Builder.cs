/*
 * Inherits all component registration from the Slot242 builder and supplies only its module type.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot266Builder : Slot242Builder<Slot266BuilderModule>
    {
        public Slot266Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
