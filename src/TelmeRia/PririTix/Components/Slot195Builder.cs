/*
 * Reuses the Slot178Builder component setup as it is, bound to Slot195BuilderModule as its module
 * type.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
      public class Slot195Builder : Slot178Builder<Slot195BuilderModule>
      {
            public Slot195Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
            {
            }
      }
}
