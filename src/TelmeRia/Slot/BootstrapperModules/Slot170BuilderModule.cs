/*
 * Configures an Autofac container for sub-game 170 on top of the registrations from
 * MultiEngineComponentsBuilderModule. Almost every service is registered per lifetime scope, so
 * all consumers in one scope share a single instance. Many Slot170 types are exposed under
 * base-class or interface keys from other games (Slot137, Slot155, Slot166), so code written
 * against those keys gets the game-170 variants. The loaded Slot170Config serves ISlot137Config
 * consumers and also supplies the respin counter panel's update delay.
 */
#region Usings

using System.Collections.Generic;
using Autofac;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.ProgressPanel.IconsFinders;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.Components.ReferenceAnimation;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Interfaces;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot129;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Animations;
using TelmeRia.Slot.Slot.Slot137.ReelsEngine;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Slot.Slot.Slot155.Landing;
using TelmeRia.Slot.Slot.Slot166.Progress;
using TelmeRia.Slot.Slot.Slot170;
using TelmeRia.Slot.Slot.Slot170.Animations;
using TelmeRia.Slot.Slot.Slot170.Detectors;
using TelmeRia.Slot.Slot.Slot170.Footer;
using TelmeRia.Slot.Slot.Slot170.Helpers;
using TelmeRia.Slot.Slot.Slot170.Jackpot;
using TelmeRia.Slot.Slot.Slot170.Respins;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Slots.Common;
using Slots.Common.Utils;

#endregion

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Extends the multi-engine module so that shared multi-engine registrations are in place
    /// before the game-specific ones below.
    /// </summary>
    public class Slot170BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Passed to LoadCustomConfig to select which custom configuration is loaded; the value
        /// matches the game number used in the type names.
        /// </summary>
        private const int SubGameId = 170;

        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so the registrations below come later. In Autofac the last registration
            // for a service is its default, so any service that both modules register resolves to
            // this module's version.
            base.Load(builder);

            // Exposed both as itself and as ISlot137Config, so the Slot137 consumers and code
            // reading Slot170Config directly share one loaded instance per scope.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot170Config>(SubGameId))
                .AsSelf()
                .As<ISlot137Config>()
                .InstancePerLifetimeScope();

            // Built through PostConstructionFactory.Create instead of by reflection, and exposed
            // only as IGraphicsSlotParams, not as its concrete type.
            builder.Register(c => PostConstructionFactory.Create(() => new Slot170SlotParams()))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            // Registered only under its concrete type, so consumers must ask for this exact class;
            // the same holds for the plain RegisterType calls that follow.
            builder.RegisterType<Slot166ProgressPanelComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot166BoostComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ReferenceFliyngAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot170StickyIconComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot170SubstituteIconComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot137SoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot155FreeSpinsBgComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot170JackpotComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot170ReSpinStickyIconComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot166ProgressMapComponent>().InstancePerLifetimeScope();

            // A lambda is used because the constructor takes the landing ID list and two literal
            // strings, which Autofac cannot resolve by itself.
            builder.Register(c => new LandedIconComponent(Slot170Constants.LandingIds, "anim", "anticipation")).InstancePerLifetimeScope();

            // Passes the ordered icon list and an empty int array as the second argument.
            builder.Register(c => new MultiEngineStickyIconsDrawOrderComponent(Slot170Constants.OrderedIcons, new int[0])).InstancePerLifetimeScope();

            builder.Register(c => new ScaleComponent(new Vector2D(-48, 0), new Vector2D(1.1f, 1.1f))).InstancePerLifetimeScope();

            // Resolves ICashIconsController lazily when the component is built, so it gets the
            // Slot137IconsValueProvider registered further down no matter where that line appears
            // in the method.
            builder.Register(c => new Slot137IconsCashComponent(c.Resolve<ICashIconsController>(), Slot170Constants.FastCashIds, 0, 5)).InstancePerLifetimeScope();

            // TypedParameter.From(false) fills the constructor's bool parameter by type. The type
            // is exposed only under the StartBonusComponent key.
            builder.RegisterType<ProgressiveStateMachineStartBonusComponent>().WithParameter(TypedParameter.From(false)).As<StartBonusComponent>().InstancePerLifetimeScope();

            // TypedParameter.From(5) supplies the int constructor argument; the same 5 is passed
            // to the anim reel engine, the free-spins animation and the default multi-engine reel
            // engine.
            builder.RegisterType<Slot137ReelEngineComponent>().WithParameter(TypedParameter.From(5)).As<Shared.Slot.EnvironmentComponents.ReelEngineComponentBase>().InstancePerLifetimeScope();
            // Registered under three keys that map to one instance per scope, so Slot137 consumers
            // and the free-spins animation, which asks for Slot137AnimReelEngineComponent, drive
            // the same engine.
            builder.RegisterType<Slot170AnimReelEngineComponent>().WithParameter(TypedParameter.From(5)).AsSelf().As<Slot137AnimReelEngineComponent>().As<ISlot137AnimReelEngine>().InstancePerLifetimeScope();
            // Each line in this group puts a game-specific subclass behind a base component key,
            // replacing whatever the base module registered for that key.
            builder.RegisterType<MultiEngineSingleHolderLineRendererComponent>().As<LineRendererComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinsAutoSpinAnimationComponent>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
            builder.RegisterType<Slot137ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot170RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot170FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot155IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot170GameStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot170FooterEventSenderComponent>().As<Shared.Slot.SlotEventSenders.FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot170RespinSoundsComponent>().AsSelf().As<ISlot137RespinSoundsProvider>().InstancePerLifetimeScope();

            // Exposed as IReelsEffect, which is the key the free-spins animation resolves for its
            // last argument.
            builder.RegisterType<Slot170FrameGlowEffect>().AsSelf().As<IReelsEffect>().InstancePerLifetimeScope();

            // Built by hand because the constructor mixes resolved services with the literals 5
            // and 0. IList<ILandingAnimator> uses Autofac's implicit collection support and
            // collects every ILandingAnimator registration, such as the scatter landing animator
            // registered below.
            builder.Register(c =>
                    new Slot170FreeSpinsAnimationComponent(
                        c.Resolve<Slot137AnimReelEngineComponent>(),
                        c.Resolve<IList<ILandingAnimator>>(),
                        c.Resolve<ISlot137Config>(),
                        c.Resolve<IRespinHelper>(),
                        c.Resolve<ISlot137RespinCounterPanel>(),
                        c.Resolve<ISlot137RespinSoundsProvider>(),
                        5,
                        0,
                        c.Resolve<IActivityStickyIconsWithJackpotDetector>(),
                        c.Resolve<Slot170ReSpinsActivityEngineDetector>(),
                        c.Resolve<Slot170JackpotComponent>(),
                        c.Resolve<Slot170ReSpinStickyIconComponent>(),
                        c.Resolve<Slot170JackpotTokenListenerHelper>(),
                        c.Resolve<IReelsEffect>()))
                .As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            // Reads RespinCounterUpdateDelay from the scope's Slot170Config, so building the panel
            // requires the custom config to load.
            builder.Register(c => new Slot170RespinCounterPanelComponent(
                    c.Resolve<ISlot137RespinCounterNameConvention>(),
                    c.Resolve<Slot170Config>().RespinCounterUpdateDelay))
                .AsSelf()
                .As<ISlot137RespinCounterPanel>()
                .InstancePerLifetimeScope();

            // Registered as ILandingAnimator so that it is included in the animator list handed to
            // the free-spins animation.
            builder.Register(c => new BaseLandingAnimationComponent<Slot155ScatterLandingAnimator>(
                    0.GetArray(),
                    false,
                    1))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot166ProgressPanel>().InstancePerLifetimeScope();
            builder.RegisterType<Slot166ProgressPanelView>().InstancePerLifetimeScope();

            builder.RegisterType<AnimationNameConvention>().InstancePerLifetimeScope();
            builder.RegisterType<Slot170JackpotTokenListenerHelper>().InstancePerLifetimeScope();
            // AsSelf plus the interface gives one shared instance per scope. The free-spins
            // animation receives it by concrete type, and the sticky activity detector receives it
            // through IActivityReSpinDetector.
            builder.RegisterType<Slot170ReSpinsActivityEngineDetector>().AsSelf().As<IActivityReSpinDetector>().InstancePerLifetimeScope();
            builder.RegisterType<Slot170StickyIconHelper>().As<IStickyIconHelper>().InstancePerLifetimeScope();
            builder.RegisterType<ReferenceObjectActivator>().As<IReferenceObjectActivator>().InstancePerLifetimeScope();
            builder.RegisterType<Slot170Helper>().As<IRespinHelper>().InstancePerLifetimeScope();
            builder.RegisterType<Slot170RespinCounterNameConvention>().As<ISlot137RespinCounterNameConvention>().InstancePerLifetimeScope();
            builder.RegisterType<RandomIconsFinder>().As<IProgressIconsFinder>().InstancePerLifetimeScope();
            builder.RegisterType<Game170NetApiProviderFactory>().As<Core.ReelNetAPI.IProviderFactory>().InstancePerLifetimeScope();
            builder.RegisterType<Slot137IconsValueProvider>().As<ICashIconsController>().InstancePerLifetimeScope();

            // TypedParameter.From(8) fills this helper's int constructor parameter; the sticky
            // wild helper below receives 25 the same way.
            builder.RegisterType<Slot170JackpotHelper>().WithParameter(TypedParameter.From(8)).InstancePerLifetimeScope();
            builder.RegisterType<BaseStickyWildHelper>().WithParameter(TypedParameter.From(25)).InstancePerLifetimeScope();

            // Built with the literals 13 and 4 and the scope's respin detector, and exposed only
            // as IActivityStickyIconsWithJackpotDetector.
            builder.Register(c => new Slot170StickyActivityEngineDetector(13, 4, c.Resolve<IActivityReSpinDetector>())).As<IActivityStickyIconsWithJackpotDetector>().InstancePerLifetimeScope();
            // WithIds is applied after construction and its result is cast back, so the
            // registration's type stays Slot166ProgressMiniGame. The mini-game shares the scope's
            // Slot166BoostComponent instance.
            builder.Register(c => new Slot166ProgressMiniGame(c.Resolve<IEventAggregator>(), c.Resolve<Slot166BoostComponent>()).WithIds(Slot170Constants.ProgressiveMiniGames) as Slot166ProgressMiniGame).InstancePerLifetimeScope();
            // Registered only under its concrete type; the ReelEngineComponentBase key is held by
            // Slot137ReelEngineComponent instead.
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>().WithParameter(TypedParameter.From(5)).InstancePerLifetimeScope();
        }
    }
}
