/*
 * Reuses the Slot141 build unchanged, binding it only to the Slot157 module type.
 */
namespace TelmeRia.PririTix.Components
{
    public class Slot157Builder : Slot141Builder<TelmeRia.Slot.BootstrapperModules.Slot157BuilderModule>
    {
        public Slot157Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
