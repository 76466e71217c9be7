/*
 * Inherits all component registration from the Slot248 builder and supplies only its module type.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot271Builder : Slot248Builder<Slot271BuilderModule>
    {
        public Slot271Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
