/*
 * Closes the generic Slot273 builder over its module type and adds no registration of its own.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot273Builder : Slot273Builder<Slot273BuilderModule>
    {
        public Slot273Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
