/*
 * Reuses every Slot111BuilderModule registration and then registers RightIconModelComponent as
 * DefaultIconModelComponent; because it is registered last, it replaces the base default.
 */
using Autofac;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot126BuilderModule : Slot111BuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterType<RightIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
        }
    }
}
