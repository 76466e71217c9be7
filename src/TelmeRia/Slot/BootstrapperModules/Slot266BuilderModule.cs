/*
 * Autofac module for machine 266 that reuses Slot242BuilderModule's setup and swaps in a
 * machine-specific progressive chest component.
 */
using Autofac;
using TelmeRia.Slot.Slot.Slot237.ProgressiveChests;
using TelmeRia.Slot.Slot.Slot266.ProgressiveChests;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot266BuilderModule : Slot242BuilderModule
    {
        protected override int MachineId
        {
            get
            {
                return 266;
            }
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            // Runs after base.Load because Autofac resolves the last registration, so
            // Slot237ProgressiveChestComponent requests get this subclass, shared within each
            // lifetime scope.
            builder.RegisterType<Slot266ProgressiveChestComponent>().As<Slot237ProgressiveChestComponent>().InstancePerLifetimeScope();
        }
    }
}
