using Autofac;
using Autofac.Core;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Conditions;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Popups.Configuration
{
    /// <summary>
    /// The default re-trigger set-up: the "IsFreeSpinsReTrigger" condition, the re-trigger popup
    /// controller, and the start controller that shows it on a re-trigger, wrapping the start
    /// controller registered under the name "FreeSpinsStartController".
    /// </summary>
    public class FreeSpinsReTriggerConfigurationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<FreeSpinsReTriggerConditionRegistrar>()
                .As<IConditionRegistrar>()
                .InstancePerLifetimeScope();

            builder.RegisterType<FreeSpinsReTriggerController>()
                .As<IFreeSpinsReTriggerController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<FreeSpinsStartWithReTriggerController>()
                .As<IFreeSpinStartController>()
                .WithParameter(ResolvedParameter.ForNamed<IFreeSpinStartController>("FreeSpinsStartController"))
                .InstancePerLifetimeScope();
        }
    }
}
