/*
 * Reuses the Slot118Builder component setup unchanged, with Slot217BuilderModule as its module
 * type.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot217Builder : Slot118Builder<Slot217BuilderModule> 
    {
        public Slot217Builder(SlotBootstrapper bootstraper) : base(bootstraper)
        {
        }
    }
}
