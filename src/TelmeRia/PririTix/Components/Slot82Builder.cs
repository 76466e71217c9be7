/*
 * Binds the shared generic Slot82Builder to Slot82BuilderModule and only forwards the bootstrapper
 * to it.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot.BootstrapperModules;

    public class Slot82Builder : Slot82Builder<Slot82BuilderModule>
    {
        public Slot82Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }
    }
}
