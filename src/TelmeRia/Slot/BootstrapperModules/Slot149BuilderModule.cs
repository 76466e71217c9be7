/*
 * Takes all of Slot137's registrations and adds one per-scope Slot149 free-spins background
 * component.
 */
using Autofac;
using TelmeRia.Slot.Slot.Slot149.Animations;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot149BuilderModule : Slot137BuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterType<Slot149AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
        }
    }
}
