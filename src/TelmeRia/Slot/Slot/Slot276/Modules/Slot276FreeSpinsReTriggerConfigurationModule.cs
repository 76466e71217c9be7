/*
 * Registers free-spins re-trigger support for Slot276: a condition registrar, a re-trigger
 * controller and a start controller, each shared per lifetime scope.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Slot.Slot.Slot276.Conditions;

namespace TelmeRia.Slot.Slot.Slot276.Modules
{
    public class Slot276FreeSpinsReTriggerConfigurationModule: Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<Slot276FreeSpinsReTriggerConditionRegistrar>()
                .As<Core.Conditions.IConditionRegistrar>()
                .InstancePerLifetimeScope();
        
            builder.RegisterType<FreeSpinsReTriggerController>()
                .As<IFreeSpinsReTriggerController>()
                .InstancePerLifetimeScope();

            // The re-trigger-aware start controller takes the registration named
            // "FreeSpinsStartController" as its inner IFreeSpinStartController. That named
            // registration must exist for resolution to succeed.
            builder.RegisterType<FreeSpinsStartWithReTriggerController>()
                .As<IFreeSpinStartController>()
                .WithParameter(ResolvedParameter.ForNamed<IFreeSpinStartController>("FreeSpinsStartController"))
                .InstancePerLifetimeScope();
        }
    }
}
