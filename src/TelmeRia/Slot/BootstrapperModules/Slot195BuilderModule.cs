/*
 * Reuses the Slot178 setup for machine 195, then makes SlotCenteringComponent resolve to its
 * layout variant after the inherited registrations.
 */
using Autofac;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot195BuilderModule : Slot178BuilderModule
    {
        protected override int MachineId => 195;

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
        }
    }
}
