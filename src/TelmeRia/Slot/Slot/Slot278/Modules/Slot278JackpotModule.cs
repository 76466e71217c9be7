/*
 * Registers the Slot278 jackpot services: a generic jackpot panel closed over the Slot221 panel
 * item, the jackpot component and the jackpot data provider, each per lifetime scope.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot278.Jackpot;

namespace TelmeRia.Slot.Slot.Slot278.Modules
{
    public class Slot278JackpotModule : Module
    {
        #region Overrides of Module

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<JackpotPanel<Slot221JackpotPanelItem>>().As<IJackpotPanel<Slot221JackpotPanelItem>>().InstancePerLifetimeScope();
            builder.RegisterType<Slot278JackpotComponent>().InstancePerLifetimeScope();
            // As plus AsSelf make the interface and the concrete type resolve to one scoped
            // instance, and its average-bet dependency comes from the AverageBetProvider named
            // registration.
            builder.RegisterType<Slot278JackpotDataProviderComponent>()
                .As<IJackpotDataProvider>().AsSelf()
                .WithParameter(ResolvedParameter.ForNamed<IAverageBetDataProvider>("AverageBetProvider"))
                .InstancePerLifetimeScope();
        }

        #endregion
    }
}
