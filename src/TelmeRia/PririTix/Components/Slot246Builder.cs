/*
 * Reuses the Slot189 builder with Slot246BuilderModule and adds no steps of its own.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot246Builder : Slot189Builder<Slot246BuilderModule>
    {
        public Slot246Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
