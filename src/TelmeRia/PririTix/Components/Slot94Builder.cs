/*
 * Binds the shared generic Slot94Builder to Slot94BuilderModule and only forwards the bootstrapper
 * to it.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot.BootstrapperModules;

    public class Slot94Builder : Slot94Builder<Slot94BuilderModule>
    {
        public Slot94Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }
    }
}
