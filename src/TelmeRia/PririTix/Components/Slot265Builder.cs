/*
 * Inherits all component registration from the Slot238 builder and supplies only its module type.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot265Builder : Slot238Builder<Slot265BuilderModule>
    {
        public Slot265Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
