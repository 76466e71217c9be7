/*
 * Autofac module that registers the super bonus data provider and the bonus resources loader, each
 * as one instance per lifetime scope.
 */
using Autofac;
using TelmeRia.Slot.Slot.Slot277.SuperBonus;

namespace TelmeRia.Slot.Slot.Slot283
{
    public class Slot283BonusModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<Slot277SuperBonusDataProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Bonus283ManuallyResourcesLoaderComponent>().InstancePerLifetimeScope();
        }
    }
}
