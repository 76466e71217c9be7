using Autofac;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.BootstrapperModules
{
    /// <summary>
    /// Adds what CommonGameStateMachineBuilderNew puts in the list: the environment decorators
    /// (SlotEnvironmentModule) and the experience and event-sender components.
    /// </summary>
    public class CommonGameStateMachineBuilderModule : CommonComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterModule<SlotEnvironmentModule>();

            builder.RegisterType<ExperienceComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<PopupEventSenderComponent>().InstancePerLifetimeScope();
        }
    }
}
