/*
 * Wires the components of slot machine 178 into an Autofac container by overriding Load, so every
 * piece is created and handed its dependencies when a lifetime scope resolves it, not when this
 * module runs. Every registration here is InstancePerLifetimeScope, so within one scope the sound
 * component, re-spin detector, denomination panel, config and the other shared services exist once
 * and are reused by each component that resolves them. Lambda registrations call c.Resolve lazily,
 * so their order in Load does not matter for resolution. Several services get a second
 * implementation here, and landing animators are collected as an array.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Minigame.Environment.ReelsApiProvider;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Interfaces;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.MultiEngine.StateMachine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Animations;
using TelmeRia.Slot.Slot.Slot137.ReelsEngine;
using TelmeRia.Slot.Slot.Slot170;
using TelmeRia.Slot.Slot.Slot170.Animations;
using TelmeRia.Slot.Slot.Slot170.Respins;
using TelmeRia.Slot.Slot.Slot178;
using TelmeRia.Slot.Slot.Slot178.Animation;
using TelmeRia.Slot.Slot.Slot178.Animation.Reference;
using TelmeRia.Slot.Slot.Slot178.Denomination;
using TelmeRia.Slot.Slot.Slot178.Denomination.Popup;
using TelmeRia.Slot.Slot.Slot178.Jackpot;
using TelmeRia.Slot.Slot.Slot178.ReSpin;
using TelmeRia.Slot.Slot.Slot178.Scatter;
using Slots.Common;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Extends the multi-engine builder module: it keeps the base registrations and adds or
    /// replaces the ones for this machine.
    /// </summary>
    public class Slot178BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Read inside the config lambda each time the config is resolved, so a derived module that
        /// overrides this value loads that machine's custom config with the same wiring.
        /// </summary>
        protected virtual int MachineId => 178;

        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so that registrations below come later. Autofac treats the last
            // registration of a service as its default, so where base.Load registers the same
            // service, this module's choice wins.
            base.Load(builder);

            builder.RegisterType<Slot178SoundComponent>().InstancePerLifetimeScope();

            builder.RegisterType<DenominationHelper>().As<IDenominationHelper>().InstancePerLifetimeScope();

            // One helper per scope, shared by the scatter feature selector and the free spins
            // animation component, which both resolve IRespinHelper.
            builder.Register(c => new Slot178RespinHelper(0, 5)).As<IRespinHelper>().InstancePerLifetimeScope();

            // This single detector instance is injected into the denomination panel, anim reel
            // engine, sticky icon, regular animation and free spins animation components below.
            builder.Register(c => new Slot178ReSpinsActivityEngineDetector(20)).As<IActivityReSpinDetector>().InstancePerLifetimeScope();

            // A lambda registration exposes the concrete type, which is why the sticky icon and
            // regular animation components can resolve Slot178DenominationPanelComponent directly.
            builder.Register(c => new Slot178DenominationPanelComponent(c.Resolve<IDenominationHelper>(), 
                                                                        c.Resolve<IActivityReSpinDetector>(),
                                                                        Slot178Constants.SelectScatterMiniGameIds,
                                                                        Slot178Constants.MightyCashIds))
                .InstancePerLifetimeScope();

            // Registered both as itself and as ISlot137AnimReelEngine, so the free spins animation
            // component receives the same instance as code resolving the concrete type.
            builder.Register(c => new Slot178AnimReelEngineComponent(c.Resolve<IActivityReSpinDetector>(),
                                                                     5, 
                                                                     0, 
                                                                     Slot178Constants.SelectScatterMiniGameIds))
                   .AsSelf()
                   .As<ISlot137AnimReelEngine>()
                   .InstancePerLifetimeScope();

            builder.Register(c => new Slot178ReSpinStickyIconComponent(c.Resolve<IActivityReSpinDetector>(),
                                                                       c.Resolve<Slot178DenominationPanelComponent>(),
                                                                       c.Resolve<Slot178SoundComponent>(),
                                                                       5,
                                                                       31))
                .InstancePerLifetimeScope();

            // Exposed only as its own type. The cash icons component below resolves it by that
            // type.
            builder.Register(c => new Slot178IconsValueProvider(31))
                .InstancePerLifetimeScope();

            // Loads the machine's custom Slot137Config through ISlotConfigManager once per scope
            // and exposes that one object under four service types, so jackpot, slot switcher and
            // respin counter code read identical settings.
            builder.Register(c => c.Resolve<ISlotConfigManager>()
                                   .LoadCustomConfig<Slot137Config>(MachineId))
                           .AsSelf()
                           .As<ISlot137Config>()
                           .As<IJackpotConfig>()
                           .As<ISlotSwitcherConfig>()
                           .InstancePerLifetimeScope();

            builder.RegisterType<Slot178StartSlotPopupsComponent>().InstancePerLifetimeScope();

            // OnActivated calls PostConstruction after Autofac has built the instance and its
            // dependencies, so that method may rely on them. Code that constructs
            // Slot178SlotParams outside the container has to call it itself.
            builder.RegisterType<Slot178SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope().OnActivated(p => p.Instance.PostConstruction());
            builder.RegisterType<Slot178IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();

            // Replaces the LineRendererComponent service with the multi-engine single-holder
            // renderer.
            builder.RegisterType<MultiEngineSingleHolderLineRendererComponent>().As<LineRendererComponent>().InstancePerLifetimeScope();
            // TypedParameter supplies 5 for a constructor parameter of type int. Its other
            // parameters are resolved from the container.
            builder.RegisterType<Slot137ReelEngineComponent>()
                    .As<ReelEngineComponentBase>()
                    .WithParameter(TypedParameter.From(5))
                    .InstancePerLifetimeScope();

            // The game logic service becomes a state machine component closed over the respin
            // state machine for SpinResponse.
            builder.Register(c => new CustomMultiEngineGameStateMachineComponent<Slot178RespinStateMachine<SpinResponse>>(5))
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            // Uses the named argument scale4X3 to set that scale, leaving the constructor's other
            // optional parameters at their defaults.
            builder.Register(
                c => new ScaleComponent(
                    new Monosyne.Vector2D(-31f, -13f),
                    scale4X3: new Monosyne.Vector2D(1.12f, 1.12f))).InstancePerLifetimeScope();

            builder.RegisterType<Slot178DeinitSlotVideosComponent>()
                   .WithParameter(TypedParameter.From(31))
                   .InstancePerLifetimeScope();

            // Exposed only as CashIconsComponent, so resolving Slot137IconsCashComponent by its
            // own type is not possible. The { 0, 5 } array matches the one given to the regular
            // animation component.
            builder.Register(c => new Slot137IconsCashComponent(c.Resolve<Slot178IconsValueProvider>(),
                                                                Slot178Constants.MightyCashIds,
                                                                new[] { 0, 5 }))
                .As<CashIconsComponent>()
                .InstancePerLifetimeScope();

            // Both Slot178Constants collections are copied with ToList and ToArray before they
            // reach the constructor.
            builder.Register(c =>
                             new MultiEngineStickyIconsDrawOrderComponent(Slot178Constants.LandingIds.ToList(),
                                                                          Slot178Constants.MightyCashIds.ToArray()))
                   .InstancePerLifetimeScope();

            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot137SoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot178FreeSpinsBgComponent>().InstancePerLifetimeScope();

            builder.Register(c =>
                             new Slot178RegularAnimationIconComponent(c.Resolve<IActivityReSpinDetector>(),
                                                                      c.Resolve<Slot178DenominationPanelComponent>(),
                                                                      c.Resolve<Slot178SoundComponent>(),
                                                                      5,
                                                                      new[] { 0, 5 }))
                   .InstancePerLifetimeScope();

            builder.RegisterType<Slot178JackpotComponent>().InstancePerLifetimeScope();

            // Depends on the regular animation icon component and the stage holder, both resolved
            // from the same scope.
            builder.Register(
                       c => new Slot178ScatterFeatureSelectorComponent(c.Resolve<IRespinHelper>(),
                                                                       c.Resolve<Slot178RegularAnimationIconComponent>(),
                                                                       Slot178Constants.SelectScatterMiniGameIds,
                                                                       c.Resolve<IStageHolder>()))
                   .InstancePerLifetimeScope();

            builder.Register(c => new Slot178ReferenceFliyngAnimationComponent())
                   .InstancePerLifetimeScope();

            builder.Register(c => new Slot178StaticReferenceAnimationComponent())
                .InstancePerLifetimeScope();

            // The icon replace rule and FreeSpinsActivityEngineDetector are created with new
            // inside the lambda. Unlike the shared re-spin detector, each replacer instance gets
            // its own copies. The two reference animation components are resolved from the
            // container and shared.
            builder.Register(c => new Slot178ReferenceFrespinWildReplacerComponent(
                                 new Slot178IconReplaceRule(),
                                 new FreeSpinsActivityEngineDetector(),
                                 c.Resolve<Slot178SoundComponent>(),
                                 c.Resolve<Slot178ReferenceFliyngAnimationComponent>(),
                                 c.Resolve<Slot178StaticReferenceAnimationComponent>())).InstancePerLifetimeScope();

            builder.RegisterType<Slot178FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();

            // Supplies this machine's IProviderFactory.
            builder.RegisterType<Game178NetApiProviderFactory>()
                .As<IProviderFactory>()
                .InstancePerLifetimeScope();

#region no_fly_anim_mainly
            // Passes the landing ids from Slot178Constants along with the literal names "anim" and
            // "anticipation".
            builder.Register(c => new LandedIconComponent(Slot178Constants.LandingIds,
                                                          "anim", 
                                                          "anticipation"))
                   .InstancePerLifetimeScope();

            // First of two ILandingAnimator registrations. Because both stay registered, resolving
            // ILandingAnimator[] yields both. Resolving a single ILandingAnimator yields only the
            // later one, registered next.
            builder.Register(c =>
                             new BaseLandingAnimationComponent<Slot137ScatterLandingAnimator>(
                                                               TypeExtensions.GetArray(0),
                                                               false,
                                                               new[] { 1 }))
                   .As<ILandingAnimator>()
                   .InstancePerLifetimeScope();

            // Second landing animator. It uses the non-generic BaseLandingAnimationComponent, so
            // it takes no landing animator type.
            builder.Register(c => new BaseLandingAnimationComponent(new[] { 0 },
                                                                    false,
                                                                    new[] { 33 }))
                   .As<ILandingAnimator>()
                   .InstancePerLifetimeScope();

            builder.RegisterType<MultiEngineDefaultReelEngineComponent>()
                .WithParameter(TypedParameter.From(5))
                .InstancePerLifetimeScope();
#endregion

            // Registered here without parameters, so its dependencies come from constructor
            // injection.
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot178FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot170RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot137ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();

            // The update delay is read from the scope's ISlot137Config when the panel is resolved,
            // so it follows whatever the custom config loaded for MachineId. The panel is exposed
            // as itself and as ISlot137RespinCounterPanel.
            builder.Register(c => new Slot170RespinCounterPanelComponent(new Slot178RespinCounterNameConvention(),
                                                                         c.Resolve<ISlot137Config>().RespinCounterUpdateDelay))
                   .AsSelf()
                   .As<ISlot137RespinCounterPanel>()
                   .InstancePerLifetimeScope();

            builder.RegisterType<Slot170RespinSoundsComponent>().InstancePerLifetimeScope();

            // Exposed as itself and as IReelsEffect, so the free spins animation component
            // receives this glow effect unless a later IReelsEffect registration replaces the
            // default.
            builder.RegisterType<Slot170FrameGlowEffect>().AsSelf().As<IReelsEffect>().InstancePerLifetimeScope();

            // Brings together the shared anim reel engine, every registered landing animator, the
            // config, respin helper, counter panel, sounds, re-spin detector, sticky icon
            // component and reels effect. All are resolved from the same scope, so they are the
            // instances the other components hold.
            builder.Register(c => new Slot178FreeSpinsAnimationComponent(c.Resolve<ISlot137AnimReelEngine>(),
                                                                         c.Resolve<ILandingAnimator[]>(),
                                                                         c.Resolve<ISlot137Config>(),
                                                                         c.Resolve<IRespinHelper>(),
                                                                         c.Resolve<ISlot137RespinCounterPanel>(),
                                                                         c.Resolve<Slot170RespinSoundsComponent>(),
                                                                         5,
                                                                         0,
                                                                         c.Resolve<IActivityReSpinDetector>(),
                                                                         c.Resolve<Slot178ReSpinStickyIconComponent>(),
                                                                         c.Resolve<Slot178SoundComponent>(),
                                                                         c.Resolve<IReelsEffect>()))
                   .As<FreeSpinAnimationComponent>()
                   .InstancePerLifetimeScope();

            builder.RegisterType<Slot178MegaWinComponent>().As<MegaWinComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot178BigWinComponent>().As<BigWinComponent>().InstancePerLifetimeScope();

            // Replaces the ExperienceComponent service with the re-spin aware variant.
            builder.RegisterType<RespinExperienceComponent>()
                .As<ExperienceComponent>()
                .InstancePerLifetimeScope();
        }
    }
}
