/*
 * Registers slot 278's denomination services, all one instance per lifetime scope. It reuses the
 * Slot268 jackpot denomination controller, data provider, init and state components, and adds
 * Slot278DenominationComponent.
 */
using Autofac;
using TelmeRia.Slot.Slot.Slot268.Jackpot.Denomination;

namespace TelmeRia.Slot.Slot.Slot278.Modules
{
    public class Slot278DenominationModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Interface and concrete-type resolves share one instance per scope.
            builder.RegisterType<Slot268DenominationController>()
                .As<IDenominationController>()
                .AsSelf()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot268DenominationDataProvider>()
                .As<IDenominationDataProvider>()
                .AsSelf()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot268DenominationInitComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268DenominationStateComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot278DenominationComponent>().InstancePerLifetimeScope();
        }
    }
}
