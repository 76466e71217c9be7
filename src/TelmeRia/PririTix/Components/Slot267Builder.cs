/*
 * Inherits all component registration from the Slot252 builder and supplies only its module type.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot267Builder : Slot252Builder<Slot267BuilderModule>
    {
        public Slot267Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
