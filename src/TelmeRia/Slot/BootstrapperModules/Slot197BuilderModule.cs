/*
 * Wires the dependency-injection container for slot game 197 by running the shared multi-engine
 * registrations first and then adding or replacing services with game-specific ones. Every
 * registration uses per-lifetime-scope sharing, so all consumers within one scope get the same
 * instance. Configuration is loaded once per scope from the config manager and feeds several later
 * registrations. Four wheel-feature items are registered under names, each paired with an icon
 * mapping that receives that named item. The random-feature configuration then gathers all four
 * mappings as a list.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Core;
using Monosyne;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.CommonInterfaces;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.RandomFeature;
using TelmeRia.Slot.Components.RandomFeature.Holder;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Footer;
using TelmeRia.Slot.Slot.Slot151.Jackpot;
using TelmeRia.Slot.Slot.Slot177.BigMegaWin;
using TelmeRia.Slot.Slot.Slot197;
using TelmeRia.Slot.Slot.Slot197.Jackpot;
using TelmeRia.Slot.Slot.Slot197.Minigame;
using TelmeRia.Slot.Slot.Slot197.Respins;
using TelmeRia.Slot.Slot.Slot197.Scoops;
using TelmeRia.Slot.Slot.Slot197.WheelFeature;
using TelmeRia.Slot.Slot.Slot212.Animations;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Autofac module whose registrations are added after those of the multi-engine base module.
    /// </summary>
    public class Slot197BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// This name and the next three are only registration keys that tie each wheel-feature item
        /// to its icon mapping, so they must stay distinct from one another.
        /// </summary>
        private const string MysteryMiniGameFeatureName = "MysteryMiniGameFeatureName";
        private const string CoinsPopupFeatureName = "CoinsPopupFeatureName";
        private const string JackpotFeatureName = "JackpotFeatureName";
        private const string FreeSpinsFeatureName = "FreeSpinsFeatureName";
        /// <summary>
        /// Identifier passed to the config manager to select which custom configuration to load.
        /// </summary>
        private const int SubGameId = 197;

        /// <summary>
        /// Autofac calls this when the module is registered with a container builder.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so that any service registered again below becomes the default, since
            // Autofac resolves the last registration of a service when a single instance is
            // requested.
            base.Load(builder);

            // One config object per scope; the auto-play value, the lucky component and the
            // random-feature configuration below all read from this same instance.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<global::TelmeRia.Slot.Slot.Slot197.Slot197Config>(SubGameId))
                .InstancePerLifetimeScope();

            // Exposes the config's AutoPlayGame value as a service of its own declared type, so
            // consumers can depend on it without taking the whole config.
            builder.Register(c => c.Resolve<global::TelmeRia.Slot.Slot.Slot197.Slot197Config>().AutoPlayGame)
                .InstancePerLifetimeScope();

            // The slot parameters receive the re-spin detector, which resolves to the scoped
            // ReSpinsActivityEngineDetector registered further down.
            builder.Register(c => PostConstructionFactory.Create(
                    () => new global::TelmeRia.Slot.Slot.Slot197.Slot197SlotParams(
                        c.Resolve<IActivityReSpinDetector>()
                        )))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            builder.RegisterType<global::TelmeRia.Slot.Slot.Slot197.Respins.Slot197EventSender>()
                .InstancePerLifetimeScope();

            builder.RegisterType<global::TelmeRia.Slot.Slot.Slot197.Jackpot.Slot197JackpotComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<global::TelmeRia.Slot.Slot.Slot197.Respins.Slot197SlotSwitcherComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot151TooltipComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot197CustomBackgroundComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot197InfoPanelComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot197UpdateResponseComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot197WheelFeatureComponent>()
                .InstancePerLifetimeScope();

            // Registered as its concrete type only, so it does not take the place of the
            // ReelEngineComponentBase registration below.
            builder.Register(c=>new MultiEngineDefaultReelEngineComponent(0))
                .InstancePerLifetimeScope();

            builder.Register(c => new ScaleComponent(new Vector2D(-15, 10), new Vector2D(1.05f, 1.05f)))
                .InstancePerLifetimeScope();

            // Lucky probability comes from the loaded config; the "lucky" string is passed to the
            // component as given.
            builder.Register(c => new Slot197LuckyComponent(c.Resolve<Slot197Config>().LuckyProbability, "lucky"))
                .InstancePerLifetimeScope();

            builder.Register(c => new Slot137SoundComponent("reels_spin_0", "reels_spin_0", "respin_background"))
                .InstancePerLifetimeScope();
            
            // The icon ids are copied into an array for this constructor, while the landed-icon
            // component below receives the collection itself.
            builder.Register(c => new BaseLandingAnimationComponent(new[] {0}, false, Slot197Constants.IceCreamIconIds.ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            
            builder.Register(c => new LandedIconComponent(Slot197Constants.IceCreamIconIds, 
                    "anim", new []{"anticipation"}))
                .InstancePerLifetimeScope();

            // AsSelf plus the interface means that both the concrete type and IStateRequestHelper
            // resolve to one shared instance within a scope.
            builder.RegisterType<Slot197RequestHelperComponent>()
                .AsSelf()
                .As<IStateRequestHelper>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot197WheelFeatureHolderFactory>()
                .AsSelf()
                .As<IRandomFeatureHolderFactory<IWheelFeatureItem>>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RandomFeatureStateController<IWheelFeatureItem>>()
                .As<IStateController<IWheelFeatureItem>>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot197JackpotHelper>()
                .As<IBaseJackpotHelper>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot197PrizeStateHelper>()
                .AsSelf()
                .As<IPrizeStateHelper>()
                .InstancePerLifetimeScope();

            // One scoped instance serves both detector interfaces, so the slot parameters and any
            // IActivityEngineDetector consumer see the same re-spin state.
            builder.RegisterType<ReSpinsActivityEngineDetector>()
                .As<IActivityEngineDetector>()
                .As<IActivityReSpinDetector>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot197WheelFeatureDetector>()
                .As<IRandomFeatureDetector<IWheelFeatureItem>>()
                .InstancePerLifetimeScope();

            builder.RegisterType<NetAPIProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();

            builder.RegisterType<Slot197ScoopsComponent>()
                .AsSelf()
                .As<IUpdatableComponent>()
                .InstancePerLifetimeScope();

            // From here on, game-specific subclasses are registered under shared base-class
            // services; because this module runs after the base module, these become the resolved
            // defaults.
            builder.RegisterType<Slot177BigWinComponent>()
                .As<BigWinComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot177MegaWinComponent>()
                .As<MegaWinComponent>()
                .InstancePerLifetimeScope();

            builder.Register(c => new MultiEngineReelEngineComponent(true))
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();

            builder.RegisterType<IconModelComponentWithoutRecreation>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot197IconEnumeratorComponent>()
                .As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot197GameStateMachineComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RespinExperienceComponent>()
                .As<ExperienceComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot197FooterComponent>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot212CommonScatterAnimationComponent>()
                .As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot197RegularSpinAnimationComponent>()
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot137FooterEventSenderComponent>()
                .As<FooterEventSenderComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot197ReSpinAnimationComponent>()
                .As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            // The item is also registered as an auto-play awaiter. Its named registration can only
            // be resolved by that name, not as an unnamed IWheelFeatureItem, and it shares one
            // scoped instance with the self registration.
            builder.RegisterType<Slot197MysteryMiniGameComponent>()
                .AsSelf()
                .As<IAutoPlayGameAwaiter>()
                .Named<IWheelFeatureItem>(MysteryMiniGameFeatureName)
                .InstancePerLifetimeScope();

            // The named item is supplied as the constructor argument of type IWheelFeatureItem.
            // This mapping and the three others below are separate registrations of the same type,
            // each bound to a different item.
            builder.RegisterType<RandomFeatureIconMapping<IWheelFeatureItem>>()
                .WithParameter(ResolvedParameter.ForNamed<IWheelFeatureItem>(MysteryMiniGameFeatureName))
                .InstancePerLifetimeScope();

            // Same pattern as the mystery mini-game: a named item paired with its own icon
            // mapping.
            builder.RegisterType<Slot197CoinsPopupComponent>()
                .AsSelf()
                .Named<IWheelFeatureItem>(CoinsPopupFeatureName)
                .InstancePerLifetimeScope();

            builder.RegisterType<RandomFeatureIconMapping<IWheelFeatureItem>>()
                .WithParameter(ResolvedParameter.ForNamed<IWheelFeatureItem>(CoinsPopupFeatureName))
                .InstancePerLifetimeScope();

            // Named jackpot popup item, paired with the mapping on the following registration.
            builder.RegisterType<Slot197JackpotPopupComponent>()
                .AsSelf()
                .Named<IWheelFeatureItem>(JackpotFeatureName)
                .InstancePerLifetimeScope();

            builder.RegisterType<RandomFeatureIconMapping<IWheelFeatureItem>>()
                .WithParameter(ResolvedParameter.ForNamed<IWheelFeatureItem>(JackpotFeatureName))
                .InstancePerLifetimeScope();

            // Named free-spins item. Because its mapping is registered last of the four, a single
            // resolve of RandomFeatureIconMapping without a list would return that mapping.
            builder.RegisterType<Slot197FreeSpinsComponent>()
                .AsSelf()
                .Named<IWheelFeatureItem>(FreeSpinsFeatureName)
                .InstancePerLifetimeScope();

            builder.RegisterType<RandomFeatureIconMapping<IWheelFeatureItem>>()
                .WithParameter(ResolvedParameter.ForNamed<IWheelFeatureItem>(FreeSpinsFeatureName))
                .InstancePerLifetimeScope();

            // Resolving the IList collects all four icon mappings in registration order: mystery
            // mini-game, coins popup, jackpot, then free spins. The two durations are read from
            // the same scoped config instance.
            builder.Register(c => new RandomFeatureConfig<IWheelFeatureItem>(6, 1, 5,
                    c.Resolve<Slot197Config>().PrizeMoveDuration,
                    c.Resolve<Slot197Config>().PrizeAnimDuration, 10, 
                    c.Resolve<IList<RandomFeatureIconMapping<IWheelFeatureItem>>>()))
                .InstancePerLifetimeScope();

        }
    }
}
