/*
 * Binds the generic Slot150Builder to Slot150BuilderModule and adds no behaviour of its own; all
 * component setup comes from the base type.
 */
using Autofac;
using TelmeRia.Shared.PririTix.Components;
using BuilderModules = TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.PririTix.Components
{
    public class Slot150Builder : Slot150Builder<BuilderModules.Slot150BuilderModule>
    {
        public Slot150Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
