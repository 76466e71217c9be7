/*
 * Registers the Slot277 average-bet parts in Autofac, each as one instance per lifetime scope.
 * Denomination data comes from the Slot268 provider. Code that asks for IAverageBetController gets
 * a ConditionalAverageBetControllerDecorator built around the concrete Slot277AverageBetController
 * and the "IsSuperFreeSpins" condition.
 */
using Autofac;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Slot.Slot.Slot268.Jackpot.Denomination;
using TelmeRia.Slot.Slot.Slot277.AverageBet;

namespace TelmeRia.Slot.Slot.Slot277.Modules
{
    public class Slot277AverageBetModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<Slot277AverageBetIndicatorInitComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot277AverageBetIndicatorUpdateComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268DenominationDataProvider>().As<IDenominationDataProvider>().InstancePerLifetimeScope();

            builder.RegisterType<Slot277AverageBetController>().InstancePerLifetimeScope();
            // This lambda resolves the concrete controller registered on the line above, so that
            // registration must stay or resolving the interface fails.
            builder.Register(c => new ConditionalAverageBetControllerDecorator(c.Resolve<Slot277AverageBetController>(),
                c.Resolve<IConditionProvider>().GetCondition<ICondition>("IsSuperFreeSpins"))).As<IAverageBetController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot277AverageBetProvider>().As<IAverageBetDataProvider>().InstancePerLifetimeScope();

            builder.RegisterType<Slot277AverageBetIndicatorScreen>().InstancePerLifetimeScope();
            builder.RegisterType<Slot277AverageBetIndicatorController>().InstancePerLifetimeScope();
        }
    }
}
