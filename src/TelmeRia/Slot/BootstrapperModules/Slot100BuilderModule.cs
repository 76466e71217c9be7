/*
 * Registers the Slot100 game's services in Autofac on top of the common state-machine module. It
 * swaps in respin-aware versions for footer events, game logic and auto-spin listening, and
 * game-specific versions for anticipators, bonus start and icon handling. Every registration is
 * InstancePerLifetimeScope, so each scope shares one instance per registration.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.SlotCommon;
using System.Collections.Generic;
using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.Slot.BootstrapperModules
{
    using Shared.Slot.StickyIcons;
    using TelmeRia.Slot.Slot.Slot100;

    public class Slot100BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // This runs first, so where the base registers the same service, the mappings below
            // are registered later, and Autofac returns the last one when a single instance is
            // resolved.
            base.Load(builder);
            builder.RegisterType<FooterWithGameStateMachine<FooterWithTotalWinWithoutLines>>().As<FooterComponent>().InstancePerLifetimeScope();
            // A single registration exposed both as its own class and as IGraphicsSlotParams, so
            // within a scope both services give the same object.
            builder.RegisterType<JackAndBeanSlotParams>().AsSelf().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<RespinFooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ReferenceAnticipatorsActivatorComponent>().As<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<JackAndBeanStartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinsAutoSpinLogicComponentListener>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            // Registered through a lambda with no As clause, so it is exposed only as
            // UpperOrderedIconsDrawOrderComponent. Its id list is fixed here rather than taken
            // from the container.
            builder.Register(c => new UpperOrderedIconsDrawOrderComponent(new List<int>() { 3, 1, 22,23,24,25,16,17,18,19,20,21})).InstancePerLifetimeScope();
            // Types registered without As can be resolved only by their own class.
            builder.RegisterType<EndFreeSpinToRespinRecoveryComponent>().InstancePerLifetimeScope();
            builder.RegisterType<JackAndBeanReSpinsAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CustomBonusActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<StickyIconComponent>().InstancePerLifetimeScope();
            // Exposed both as itself and as GameFeatureManager, so either service returns the same
            // instance within a scope.
            builder.RegisterType<StaticLinesBetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
        }
    }
}
