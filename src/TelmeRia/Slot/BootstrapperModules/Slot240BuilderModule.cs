/*
 * Sets up the game services for machine 240 in an Autofac container, on top of the multi-engine
 * base module. The config is loaded for id 240 and exposed as IReelSets. Fixed icon ids drive the
 * landed-icon component, two landing animators and the draw order. The remaining registrations
 * cover the footer, free spins, rapid jackpots, event senders and sound, each shared within a
 * lifetime scope.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.Slot240;
using TelmeRia.Shared.Slot.SlotCommon.Slot240.FreeSpins;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot240;
using TelmeRia.Slot.Slot.Slot240.FreeSpins;
using TelmeRia.Slot.Slot.Slot240.Rapids;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules;

public class Slot240BuilderModule : MultiEngineComponentsBuilderModule
{
    protected override void Load(ContainerBuilder builder)
    {
        // Must come first: later registrations of the same service become Autofac's default and so
        // replace the base ones.
        base.Load(builder);
        builder.RegisterModule<ExtraWinPopupModule>();

        // The id is written here directly, not taken from a MachineId property.
        builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot240Config>(240))
            .AsSelf()
            .As<IReelSets>()
            .InstancePerLifetimeScope();
        builder.Register(c => PostConstructionFactory.Create(() => new Slot240SlotParams()))
            .As<IGraphicsSlotParams>()
            .InstancePerLifetimeScope();

        // Unlike machine 238, it gets only two animation names here, and the icon ids are fixed:
        // 12, 11 and 13.
        builder.Register(c => new LandedIconComponent(
                new List<int> { 12, 11, 13 },
                "anim", "anticipation"))
            .InstancePerLifetimeScope();
        // Both ILandingAnimator registrations can be resolved as a collection, while a single
        // resolve returns the later one, for icon 13.
        builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                TypeExtensions.GetArray(0),
                false,
                3,
                new[] { 0, 1, 1, 1, 0 },
                new[] { 12 }))
            .As<ILandingAnimator>()
            .InstancePerLifetimeScope();
        // Differs from the previous animator in its count (1 instead of 3), its five-entry array
        // and its icon (13 instead of 12).
        builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                TypeExtensions.GetArray(0),
                false,
                1,
                new[] { 0, 0, 0, 0, 1 },
                new[] { 13 }))
            .As<ILandingAnimator>()
            .InstancePerLifetimeScope();
        builder.RegisterType<CompositeLandingAnimatorComponent>()
            .InstancePerLifetimeScope();
        // Draw order is given by this fixed list of icon ids: 1, 12, 11, 13 and 14.
        builder.Register(c => new MultiEngineIconsDrawOrderComponent(new List<int> {1, 12, 11, 13, 14}))
            .InstancePerLifetimeScope();
        builder.RegisterType<InitialReelsSetter>()
            .As<IInitialReelsSetter>()
            .InstancePerLifetimeScope();
        
        builder.RegisterType<FooterWithGameStateMachine<Slot240Footer>>()
            .As<FooterComponent>()
            .InstancePerLifetimeScope();
        builder.RegisterType<MultiEngineLineRendererComponent>()
            .InstancePerLifetimeScope();
        
        // The TypedParameter supplies 0 to the constructor parameter of type int; other parameters
        // are still resolved from the container.
        builder.RegisterType<Slot218MultiEngineDefaultReelEngineComponent>()
            .WithParameter(new TypedParameter(typeof(int), 0))
            .InstancePerLifetimeScope();
        builder.RegisterType<StartSlotPopupComponent>()
            .InstancePerLifetimeScope();
        builder.RegisterType<TotalWinAnimationComponent>()
            .InstancePerLifetimeScope();

        builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
        builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
        builder.RegisterType<Slot240RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();

        builder.RegisterType<Slot240ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
        // Exposed as both the interface and its own type under one registration, so both resolve
        // to the same instance within a scope.
        builder.RegisterType<Slot240FreeSpinsAnimatorWrapper>().As<IFreeSpinsAnimator>().As<Slot240FreeSpinsAnimatorWrapper>().InstancePerLifetimeScope();
        // Like the free-spins wrapper, it is one shared instance whether it is resolved through
        // the interface or the class.
        builder.RegisterType<Slot240SpinnedReelsComponent>().As<ISpinnedReelsComponent>().As<Slot240SpinnedReelsComponent>().InstancePerLifetimeScope();
        builder.RegisterType<Slot240FreeSpinsComponent>().InstancePerLifetimeScope();

        builder.RegisterType<Slot240FooterEventSenderComponent>()
            .As<FooterEventSenderComponent>()
            .InstancePerLifetimeScope();
        
        builder.RegisterType<Slot240RapidJackpotsComponent>().InstancePerLifetimeScope();
        
        builder.RegisterType<Slot240PopupEventSenderComponent>()
            .As<PopupEventSenderComponent>()
            .InstancePerLifetimeScope();

        // The three strings go to constructor parameters 0 to 2 in the order listed.
        builder.RegisterType<Slot137SoundComponent>()
            .WithParameters(new[] { "free_spins_bg", "reels_spin_1", "respin_background" }.Select((i, index) => new PositionalParameter(index, i)))
            .InstancePerLifetimeScope();
    }
}
