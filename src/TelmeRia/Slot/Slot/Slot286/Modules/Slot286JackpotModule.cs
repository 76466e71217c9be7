/*
 * Registers this slot's jackpot services in Autofac, each with one shared instance per lifetime
 * scope. As a result, the component, the panel builder and the panel items work with the same data
 * provider, panel and counter provider.
 */
using Autofac;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Slot.Slot.Slot286.Jackpot;

namespace TelmeRia.Slot.Slot.Slot286.Modules
{
    public class Slot286JackpotModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // Also registered as itself, so it can be resolved by its concrete type as well as
            // through IJackpotDataProvider.
            builder.RegisterType<Slot286JackpotDataProviderComponent>()
                .As<IJackpotDataProvider>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.RegisterType<JackpotPanel<Slot286JackpotPanelItem>>()
                .As<IJackpotPanel<Slot286JackpotPanelItem>>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot286JackpotComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot286JackpotCounterProvider>()
                .As<ISlot286JackpotCounterProvider>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot286CellPropsProvider>()
                .InstancePerLifetimeScope();
        }
    }
}
