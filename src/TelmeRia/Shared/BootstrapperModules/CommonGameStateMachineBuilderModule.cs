using Autofac;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Shared.BootstrapperModules
{
    /// <summary>
    /// Adds what CommonGameStateMachineBuilderNew puts in the list: the environment decorators
    /// (SlotEnvironmentModule) and the experience and event-sender components, with the free spins start and end popups
    /// that answer the popup event sender (their listeners hear its messages; a machine that takes the sender out
    /// registers the default listeners, which hold its own states, after this); the footer as IFooterWithTotalWin and its free spins total win controller,
    /// which the total win components take.
    /// </summary>
    public class CommonGameStateMachineBuilderModule : CommonComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterModule<SlotEnvironmentModule>();

            builder.RegisterType<NewGameStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();

            builder.RegisterType<ExperienceComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<PopupEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterModule<FreeSpinsStartPopupModule>();
            builder.RegisterModule<FreeSpinsEndPopupModule>();
            builder.RegisterModule<DefaultStartFreeSpinConfigurationModule>();
            builder.RegisterType<FreeSpinStartMessageListener>().As<IFreeSpinStartPopupListener>().InstancePerLifetimeScope();
            builder.RegisterType<FreeSpinEndMessageListener>().As<IFreeSpinEndPopupListener>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinDecorator>().As<IFooterWithTotalWin>().InstancePerLifetimeScope();
            builder.RegisterType<FooterFreeSpinsTotalWinController>().As<IFooterFreeSpinsTotalWinController>().InstancePerLifetimeScope();
        }
    }
}
