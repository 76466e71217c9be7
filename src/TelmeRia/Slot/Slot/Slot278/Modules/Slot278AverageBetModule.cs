/*
 * Wires slot 278's average-bet handling. Slot278AverageBetController takes its data from the
 * Slot277 provider and is wrapped in a decorator gated by the IsAnySuperFeature condition. That
 * decorated controller is what both IAverageBetController consumers and the recovery component
 * receive.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Slot.Slot.Slot277.AverageBet;
using TelmeRia.Slot.Slot.Slot278.AverageBet;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot278.Modules
{
    public class Slot278AverageBetModule : Autofac.Module
    {
        public const string AverageTotalBetProvider = nameof(AverageTotalBetProvider);
        public const string AverageBetProvider = nameof(AverageBetProvider);
        
        protected override void Load(ContainerBuilder builder)
        {
            // Registered only as its own type, so it reaches IAverageBetController consumers only
            // through the decorator below. Its data provider is chosen by name, which resolves to
            // the Slot277 provider.
            builder.RegisterType<Slot278AverageBetController>()
                .WithParameter(ResolvedParameter.ForNamed<IAverageBetDataProvider>(AverageTotalBetProvider))
                .InstancePerLifetimeScope();
            
            builder.Register(c => new ConditionalAverageBetControllerDecorator(
                c.Resolve<Slot278AverageBetController>(),
                c.Resolve<IConditionProvider>().GetCondition<ICondition>("IsAnySuperFeature")))
                .As<IAverageBetController>()
                .InstancePerLifetimeScope();
            
            // Also the default IAverageBetDataProvider, since it is the only unnamed registration
            // of that service here.
            builder.RegisterType<Slot277AverageBetProvider>()
                .As<IAverageBetDataProvider>()
                .Named<IAverageBetDataProvider>(AverageTotalBetProvider)
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot278AverageBetProvider>()
                .Named<IAverageBetDataProvider>(AverageBetProvider)
                .InstancePerLifetimeScope();

            // Resolves IAverageBetController, so it gets the decorated controller; recovery is
            // additionally gated by the IsAverageBetRecovery condition.
            builder.Register(c => new AverageBetRecoveryComponent(
                c.Resolve<IAverageBetController>(), 
                c.Resolve<IEventAggregator>(), 
                c.Resolve<IConditionProvider>().GetCondition<ICondition>("IsAverageBetRecovery"))).InstancePerLifetimeScope();
        }
    }
}
