/*
 * Builds the Autofac registrations for a multi-engine slot game on
 * MultiEngineComponentsBuilderModule. Most lines replace a base service with a game-specific or
 * respin-aware type through As<T>(), such as the reel engine, game logic, footer, spin animations,
 * sound models, event senders, experience and provider factory. Other lines add the game's own
 * progress panel, scatter pay, sticky icon and free-spin components. A few registrations pass
 * fixed constructor values with TypedParameter or lambdas. Every registration is per lifetime
 * scope, so components that depend on each other within a scope share single instances.
 */
using System.Collections.Generic;

using Autofac;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.InnerJackpot;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot112;
using TelmeRia.Slot.Slot.Slot112.Animations;
using TelmeRia.Slot.Slot.Slot112.Footer;
using TelmeRia.Slot.Slot.Slot112.ProgressPanel;
using TelmeRia.Slot.Slot.Slot112.ScatterPay;
using TelmeRia.Slot.Slot.Slot94;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SoundsComponents;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using Monosyne;
using Slots.Common;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot112BuilderModule : MultiEngineComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // The base runs first, so each later registration of the same service overrides the
            // base one, because Autofac resolves the last registration.
            base.Load(builder);
            builder
                .Register(c => new ScaleComponent(new Vector2D(-25f, 18f), new Vector2D(1.049f, 1.049f)))
                .InstancePerLifetimeScope();
            // The parameters object is produced by PostConstructionFactory rather than by
            // Autofac's constructor injection. It is exposed only as IGraphicsSlotParams.
            builder.Register(c => PostConstructionFactory.Create<Slot112SlotParams>()).As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();
            // The constructor receives the literal 2 and two asset names as given. The list is
            // rebuilt for each scope.
            builder
                .Register(c => new InnerJackpotComponent(2, new List<string>() { "silver_jackpot", "gold_jackpot" }))
                .InstancePerLifetimeScope();
            // Each As<T>() registration in this block makes the component resolvable only through
            // the named base type. Asking for the concrete type would not find it.
            builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineSingleHolderLineRendererComponent>().As<LineRendererComponent>()
                .InstancePerLifetimeScope();
            // The Slot112ReelEngineComponent instance per scope serves every consumer of
            // ReelEngineComponentBase in that scope.
            builder.RegisterType<Slot112ReelEngineComponent>().As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.RegisterType<Slot112GameStateMachineComponent>().As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot112FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            // RespinsAutoSpinAnimationComponent is what this scope's
            // SpinGameLogicComponentListener consumers receive.
            builder.RegisterType<RespinsAutoSpinAnimationComponent>().As<SpinGameLogicComponentListener>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot112ProgressBonus>().InstancePerLifetimeScope();
            builder.RegisterType<Slot112ScatterPayComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot112ProgressPanelView>().InstancePerLifetimeScope();
            // An empty List<int> is supplied by type to the constructor. The panel is reachable
            // only through IProgressPanel, so dependants must ask for the interface.
            builder.RegisterType<Slot112ProgressPanel>().WithParameter(TypedParameter.From(new List<int>()))
                .As<IProgressPanel>().InstancePerLifetimeScope();
            builder.RegisterType<Slot112ProgressPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot112SilentReSpinComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot112AnimReelEngineComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot112TotalWinAnimationComponent>().InstancePerLifetimeScope();
            // The first argument is an empty list, and the second is an array containing only 12.
            builder
                .Register(
                    c =>
                        new MultiEngineStickyIconsDrawOrderComponent(new List<int>(),
                            new int[] { 12 }))
                .InstancePerLifetimeScope();
            // TypedParameter.From(4) fills the constructor parameter of type int. The other
            // parameters are resolved from the container.
            builder.RegisterType<Slot112StickyIconComponent>().WithParameter(TypedParameter.From(4))
                .InstancePerLifetimeScope();
            // The literal 6 goes to the int constructor parameter. The component is registered
            // only as SpinSoundModelsComponent, replacing that service for this game.
            builder
                .RegisterType<MultiEngineAnticipationSpinSoundComponent>()
                .WithParameter(TypedParameter.From(6)).As<SpinSoundModelsComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<AlternativeFreeSpinsBgSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot112AutoSpinsFreeSpinsBgSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            // This replaces the FooterEventSenderComponent service with the respin-aware sender.
            builder.RegisterType<RespinFooterEventSenderComponent>().As<FooterEventSenderComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<PopupEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot112ResponseProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();
            builder.RegisterType<Slot112RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot112ScatterAnimationComponent>().As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot112FreeSpinsAnimationComponent>().As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<StartSlotPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            // The lambda resolves the scope's IEventAggregator, constructs the scatter pay and
            // applies WithBonusId(12) before handing it back. The registration's type is
            // ISlotBonus, so it is exposed to resolvers as ISlotBonus.
            builder
                .Register<ISlotBonus>(
                    c => new Slot112ScatterPay(c.Resolve<Slots.Common.IEventAggregator>()).WithBonusId(12))
                .AsSelf().As<ISlotBonus>().InstancePerLifetimeScope();
        }
    }
}
