/*
 * Registers the Slot101 game's services in Autofac on a DynamicGameStateMachineBuilderModule base.
 * It first pulls in nested modules for the extra-win popup, free-spin start and end popups and
 * their configuration, the paytable and the start popup. It then registers the game's params,
 * wild, jackpot, anticipation, footer and sound components. Slot101Params fills
 * IGraphicsSlotParams, which the draw-order registration reads when it is resolved. Every type
 * registration except the jackpot controller is per lifetime scope.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Popups.StartSlot;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot101;
using TelmeRia.Slot.Slot.Slot101.Footer;
using TelmeRia.Slot.Slot.Slot101.Jackpot;
using TelmeRia.Slot.Slot.Slot101.MysteryWilds;
using TelmeRia.Slot.Slot.Slot101.Wilds;
using TelmeRia.Slot.SoundsComponents;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot101BuilderModule : DynamicGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            // RegisterModule runs each nested module's Load on this same builder, so their
            // registrations join the ones below.
            builder.RegisterModule<CustomExtraWinPopupModule>();
            builder.RegisterModule<FreeSpinsStartPopupModule>();
            builder.RegisterModule<FreeSpinsEndPopupModule>();
            builder.RegisterModule<DefaultStartFreeSpinConfigurationModule>();
            builder.RegisterModule<DefaultEndFreeSpinPopupConfigurationModule>();
            builder.RegisterModule<PaytableModule>();
            builder.RegisterModule<StartSlotPopupModule>();
            builder.RegisterType<OutOfCoinsComponent>().InstancePerLifetimeScope();
            // One registration is exposed under three services, so the class,
            // IStackedIconsSlotParams and IGraphicsSlotParams resolve to the same object within a
            // scope.
            builder.RegisterType<Slot101Params>().AsSelf().As<IStackedIconsSlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<StaticLinesBetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
            builder.RegisterType<Slot101WildActivatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            // The lambda fixes the constructor argument itself, and the container injects nothing
            // else into this component.
            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new string[] { "fs_bg_sound" })).InstancePerLifetimeScope();
            builder.RegisterType<CustomAnticipatorsReelSoundModelComponent>().InstancePerLifetimeScope();
            // The id list is built at resolve time: the ComplexIndex of each super symbol from
            // IGraphicsSlotParams, in order, followed by the six fixed ids. With two super symbols
            // of indices 30 and 31, the list would be 30, 31, 13, 14, 16, 18, 17, 15.
            builder.Register(c => new UpperOrderedIconsDrawOrderComponent(c.Resolve<IGraphicsSlotParams>().SuperSymbols.Select(x => x.ComplexIndex).Concat(new List<int>{13, 14, 16, 18, 17, 15}).ToList())).InstancePerLifetimeScope();
            builder.RegisterType<Slot101FreeSpinsBgComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot101CrabWildsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot101WhaleWildsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot101JackpotIconComponent>().InstancePerLifetimeScope();
            // No lifetime is set, so Autofac's default applies and every resolution creates a new
            // controller.
            builder.RegisterType<Slot101JackpotController>().AsSelf();
            builder.RegisterType<Slot101JackpotPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot101StackedWildActivator>().InstancePerLifetimeScope();
            builder.RegisterType<Slot101StackedWildActivatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<BaseActionPlanBuilderComponent<Slot101ActionPlanBuilder>>().InstancePerLifetimeScope();
            builder.RegisterType<CustomAutoSpinsListener>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot101FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot101AnticipationActivatorComponent>().InstancePerLifetimeScope();
            // The TypedParameter supplies 5 to the constructor's int parameter. The component is
            // exposed only as SpinSoundModelsComponent, not under its own type.
            builder.RegisterType<NReelSpinSoundComponent>().As<SpinSoundModelsComponent>().WithParameter(new TypedParameter(typeof(int), 5)).InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
        }
    }
}
