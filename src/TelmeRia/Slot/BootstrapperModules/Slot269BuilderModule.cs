/*
 * Registers machine 269's game pieces in an Autofac container: respin, sticky-icon, cash-chip,
 * jackpot, good-fortune, footer, bet, animation and transition components. Most components are
 * registered as one instance per lifetime scope. The machine's custom config is loaded once per
 * scope and then handed out section by section under the interfaces its consumers ask for. The
 * spin requestor and a few animation and transition pieces are built by lambdas, because they need
 * values from config or fixed arguments that the container cannot supply. Load finishes by calling
 * the landing-animation and transition helpers, which add to the same builder.
 */
using Autofac;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.RespinsSlot.ExtraWin;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.IconEnumerator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot189.Animations;
using TelmeRia.Slot.Slot.Slot200;
using TelmeRia.Slot.Slot.Slot214.Animations;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot218.Animations;
using TelmeRia.Slot.Slot.Slot245;
using TelmeRia.Slot.Slot.Slot253.Animations;
using TelmeRia.Slot.Slot.Slot253.Footer;
using TelmeRia.Slot.Slot.Slot253.Jackpot;
using TelmeRia.Slot.Slot.Slot253.Respin;
using TelmeRia.Slot.Slot.Slot253.Sticky;
using TelmeRia.Slot.Slot.Slot253.StateMachine;
using TelmeRia.Slot.Slot.Slot253.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot269;
using TelmeRia.Slot.Slot.Slot269.Chips;
using TelmeRia.Slot.Slot.Slot269.Config;
using TelmeRia.Slot.Slot.Slot269.FeatureBet;
using TelmeRia.Slot.Slot.Slot269.Footer;
using TelmeRia.Slot.Slot.Slot269.Fortune;
using TelmeRia.Slot.Slot.Slot269.Jackpot;
using TelmeRia.Slot.Slot.Slot269.Respin;
using TelmeRia.Slot.Slot.Slot269.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot269.Sticky;
using TelmeRia.Slot.Slot.Slot269.Transitions;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.FeatureBet;
using Slots.Common.StagesBase;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Extends the multi-engine base module, so the shared multi-engine services come from the base
    /// and this class adds or replaces the machine-specific ones.
    /// </summary>
    public class Slot269BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Used as the source state name in both good-fortune stop transitions registered near the
        /// end of BuildTransition.
        /// </summary>
        private const string GoodFortune = "GoodFortune";

        /// <summary>
        /// One id drives both the custom config lookup and the spin requestor, so they always refer
        /// to the same machine.
        /// </summary>
        private int MachineId => 269;

        protected override void Load(ContainerBuilder builder)
        {
            // The base runs first. Autofac treats the last registration of a service as its
            // default, so registrations below replace any base default for the same service.
            base.Load(builder);

            // Pulls in the generic state machine and the extra-win behaviours as whole modules,
            // both closed over SpinResponse like the rest of the state-machine types here.
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
            builder.RegisterModule<Slot253ExtraWinStateBehaviorModule<SpinResponse>>();
            
            builder.RegisterType<Slot253RespinPanelComponent>().InstancePerLifetimeScope();
            builder
                .RegisterType<Slot269RespinLightsDataProvider>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot269RespinController>()
                .As<IRespinController>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<RespinExperienceComponent>()
                .As<ExperienceComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot253RespinPanelController>()
                .As<IRespinPanelController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot269RespinLightsRootController>()
                .As<IRespinLightsController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot269RespinLightsController>()
                .As<ISlot269RespinLightsController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot269RespinPopupController>()
                .As<ISlot269RespinPopupController>()
                .InstancePerLifetimeScope();

            // Several types are registered as IStateMachineBehavior. A consumer that takes the
            // collection receives all of them, while a single resolve returns only the last one
            // registered.
            builder.RegisterType<ReSpinGameStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RespinFreeSpinEndOverlapBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot245GameStateMachineComponent<SpinResponse>>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            // Activity detectors
            builder
                .RegisterType<ReSpinsActivityEngineDetector>()
                .As<IActivityEngineDetector>()
                .As<IActivityReSpinDetector>()
                .InstancePerLifetimeScope();

            // Registered per lifetime scope, so the config is loaded once per scope. Every section
            // registration below resolves this same object rather than loading again.
            builder.Register(c => c
                .Resolve<ISlotConfigManager>()
                .LoadCustomConfig<Slot269Config>(MachineId))
                .InstancePerLifetimeScope();

            // Exposes one section of the loaded config as its own service, so consumers depend on
            // the section type and not on the whole Slot269Config.
            builder.Register(c => c
                .Resolve<Slot269Config>().CommonConfig)
                .As<Slot269CommonConfig>()
                .InstancePerLifetimeScope();

            builder.Register(c => c
                .Resolve<Slot269Config>().EngineConfig)
                .As<ISlot269EngineConfig>()
                .InstancePerLifetimeScope();

            builder.Register(c => c
                .Resolve<Slot269Config>().LandingConfig)
                .As<ILandingIconsConfig>()
                .InstancePerLifetimeScope();

            builder.Register(c => c
                    .Resolve<Slot269Config>().JackpotConfig)
                .As<Slot269JackpotConfig>()
                .InstancePerLifetimeScope();

            builder.Register(c => c
                .Resolve<Slot269Config>().SwitcherConfig)
                .As<ISlotSwitchEngineConfig>()
                .InstancePerLifetimeScope();

            // One registration with two service types, so chip consumers and cash-icon consumers
            // share the same config object.
            builder.Register(c => c
                .Resolve<Slot269Config>().ChipsConfig)
                .As<ISlot269ChipsConfig>()
                .As<ICashIconConfig>()
                .InstancePerLifetimeScope();

            // OnActivated runs after Autofac has built and injected the instance. Because the
            // instance is scoped, PostConstruction runs once per scope, not on every resolve.
            builder
                .RegisterType<Slot269SlotParams>()
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope()
                .OnActivated(h => h.Instance.PostConstruction());

            builder.RegisterType<Slot269ConditionRegistrar>()
                .As<IConditionRegistrar>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot269GameFieldModifier>()
                .As<IGameFieldModifier>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot269ViewReelsModifier>()
                .As<IViewReelsModifier>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot200IconModelComponentWithoutRecreation>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            // Registered as its concrete type only, so consumers must ask for
            // Slot218MultiEngineDefaultReelEngineComponent itself to receive it.
            builder
                .Register(c => new Slot218MultiEngineDefaultReelEngineComponent(0))
                .InstancePerLifetimeScope();

            builder
                .Register(c => new MultiEngineReelEngineComponent(false))
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot269FeatureBetComponent>()
                .InstancePerLifetimeScope();

            // A single scoped registration under three services, so the feature manager, the
            // feature-bet manager and the concrete bet manager all resolve to the same object
            // within a scope.
            builder
                .RegisterType<Slot269BetManager>()
                .As<GameFeatureManager>()
                .As<FeatureBetFeatureManager>()
                .AsSelf()
                .InstancePerLifetimeScope();
            // The spin requestor below takes this provider through IMultiplierDataProvider.
            builder.RegisterType<FeatureBetMultiplierDataProvider>()
                .As<IMultiplierDataProvider>()
                .InstancePerLifetimeScope();

            // Built by hand because MachineId and defaultEngineId are plain values that the
            // container cannot resolve. All other arguments come from the container, including the
            // view-reels modifier registered above.
            builder.Register(c => new Slot269SpinRequestor(
                    c.Resolve<ISpinFacadeProvider>(),
                    c.Resolve<ICheatAreaProvider>(),
                    c.Resolve<IMultiplierDataProvider>(),
                    c.Resolve<IBetManagerProvider>(),
                    c.Resolve<IStageHolder>(),
                    c.Resolve<IMultiEngineResponseHolder>(),
                    c.Resolve<IMultiEngineReelMapping>(),
                    c.Resolve<IMultiReelEngine>(),
                    c.Resolve<IMultiEngineSlotParams>(),
                    c.Resolve<IResponseProvider<SpinResponse>>(), c.Resolve<IViewReelsModifier>(),

                    MachineId, defaultEngineId: -1))
                .As<ISpinRequestor<SpinResponse>>()
                .InstancePerLifetimeScope();

            // Each string becomes a PositionalParameter at its array index, so the array order
            // must match the constructor's parameter order. For example, "reel_bg_0" binds to
            // parameter 0 and "fs" to parameter 2.
            builder.RegisterType<CustomBackgroundComponent>()
                .WithParameters(new[]
                {
                    "reel_bg_0", "default", "fs", string.Empty
                }.Select((i, index) => new PositionalParameter(index, i)))
                .InstancePerLifetimeScope();

            // The same footer instance also acts as the total-win controller, so win totals and
            // footer display share state.
            builder.RegisterType<Slot269FooterComponent>()
                .As<FooterComponent>()
                .As<ITotalWinController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253EventSender>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot269RespinWinStorageController>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot269WinUpdater>()
                .As<ISlot253WinUpdater>()
                .InstancePerLifetimeScope();

            // AsSelf lets callers resolve the concrete switcher and receive the same scoped
            // instance as ISlotSwitcher users.
            builder.RegisterType<Slot269SlotSwitcherComponent>()
                .As<ISlotSwitcher>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot269GoodFortuneController>()
                .As<ISlot269GoodFortuneController>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot269GoodFortuneDataProvider>()
                .As<ISlot269GoodFortuneDataProvider>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot269GoodFortuneStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot269StickyIconsComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot269StickyIconsUiControl>()
                .As<ISlot269StickyUiControl>()
                .InstancePerLifetimeScope();

            // One controller instance serves both the sticky-icon interface and the fireworks
            // interface.
            builder.RegisterType<Slot269StickyIconsController>()
                .As<IStickyIconsController>()
                .As<ISlot269FireworksController>()
                .InstancePerLifetimeScope();

            // Also registered as itself, so code that needs the concrete provider shares the
            // instance used through IChipsValuesProvider.
            builder.RegisterType<Slot269ChipsValuesProvider>()
                .As<IChipsValuesProvider>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.RegisterType<FireworkPositionsCalculator>()
                .As<IFireworkPositionsCalculator>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot269IconsController>()
                .As<ICashIconsController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot269CashIconsComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RespinsAutoSpinAnimationComponent>()
                .As<SpinGameLogicComponentListener>()
                .InstancePerLifetimeScope();

            // One instance acts as both the free-spin animation component and a line animator.
            builder.RegisterType<Slot253RespinFreeSpinAnimationComponent>()
                .As<FreeSpinAnimationComponent>()
                .As<ILineAnimator>()
                .InstancePerLifetimeScope();

            // Registered as both the regular spin animation and a slot action provider, sharing
            // one scoped instance.
            builder.RegisterType<Slot218RegularSpinAnimationComponent>()
                .As<RegularSpinAnimationComponent>()
                .As<ISlotActionProvider>()
                .InstancePerLifetimeScope();

            // Autofac's implicit collection support fills IList<ILandingAnimator> with every
            // ILandingAnimator registration, including the two coin and crash animators from
            // BuildLandingAnimation. The engine index is read from the engine config section at
            // resolve time.
            builder.Register(c => new Slot189ScatterAnimationComponent(
                    c.Resolve<IList<ILandingAnimator>>(),
                    c.Resolve<ISlot269EngineConfig>().RegularEngineIndex))
                .As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot269JackpotComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot269MultiJackpotWinController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253LastJackpotWonProvider>()
                .As<ILastJackpotWonProvider>()
                .InstancePerLifetimeScope();

            // The same jackpot data provider backs jackpot data, multi-win data and direct
            // concrete use.
            builder.RegisterType<Slot269JackpotDataProvider>()
                .As<IJackpotDataProvider>()
                .As<ISlot269JackpotMultiWinProvider>()
                .AsSelf()
                .InstancePerLifetimeScope();


            // Closes the generic jackpot panel over the panel item type, so consumers ask for
            // IJackpotPanel<Slot253JackpotPanelItem>.
            builder
                .RegisterType<JackpotPanel<Slot253JackpotPanelItem>>()
                .As<IJackpotPanel<Slot253JackpotPanelItem>>()
                .InstancePerLifetimeScope();

            // TypedParameter binds "info_button" to the constructor parameter of type string,
            // whatever its position.
            builder.RegisterType<InfoTooltipComponent>()
                .WithParameter(TypedParameter.From<string>("info_button"))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot137SoundComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<FreeDoubleXpStmComponent>()
                .InstancePerLifetimeScope();

            // Both helpers only add registrations. Autofac resolves at runtime, so the lambdas
            // inside them may refer to types registered anywhere in this module.
            BuildLandingAnimation(builder);
            BuildTransition(builder);
        }

        /// <summary>
        /// Registers the composite landing animator, the landed-icon component and two conditional
        /// landing animators, one per landing icon type, each fed from the landing config section.
        /// </summary>
        private void BuildLandingAnimation(ContainerBuilder builder)
        {
            builder
                .RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();

            // Flattens every landing icon list in the config into one list without duplicates. For
            // example, Coin {A, B} and Crash {B, C} give [A, B, C].
            builder
                .Register(c => new LandedIconComponent(
                    c.Resolve<ILandingIconsConfig>().LandingIcons.SelectMany(kvp => kvp.Value).Distinct().ToList(),
                    "anim",
                    new[] { "anticipation" }))
                .InstancePerLifetimeScope();
            // The coin animator and the crash animator below are registered under the same
            // service, so both appear when ILandingAnimator is resolved as a collection. Each
            // takes only the icons listed under its own landing type.
            builder
                .Register(c => new BaseSingleLandingAnimationComponent<ConditionalLandingAnimator>(
                    false, 
                    c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Coin].ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            builder
                .Register(c => new BaseSingleLandingAnimationComponent<ConditionalLandingAnimator>(
                    false, 
                    c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Crash].ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Registers every transition controller as ITransitionController, so a consumer resolving
        /// the collection sees all of them. Some are also wrapped in ReferenceTransitionController
        /// to serve extra transition indexes.
        /// </summary>
        private void BuildTransition(ContainerBuilder builder)
        {
            builder.RegisterType<Slot269ReSpinsTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot269EndReSpinsTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            // AsSelf exposes the concrete controller alongside its ITransitionController
            // registration, and within a scope both resolve to one instance.
            builder
                .RegisterType<Slot269BeginReSpinsTransitionController>()
                .As<ITransitionController>()
                .AsSelf()
                .InstancePerLifetimeScope();

            // The concrete registration is what the reference wrapper below resolves, so the
            // restore logic is shared rather than duplicated.
            builder.RegisterType<Slot269RestoreRespinsTransitionController>()
                .As<ITransitionController>()
                .AsSelf()
                .InstancePerLifetimeScope();

            // Pairs the restore controller with the index from FreeSpinRecovery to
            // RespinsRecovery, so recovering from free spins into respins reuses the same
            // controller instance.
            builder
                .Register(c => new ReferenceTransitionController(
                    c.Resolve<Slot269RestoreRespinsTransitionController>(),
                    TransitionIndex.FromType<FreeSpinRecoveryToRespinsRecovery<SpinResponse>>(
                        "FreeSpinRecovery", "RespinsRecovery")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            // Resolved by concrete type in the two wrappers below, so both stop transitions share
            // this scoped instance.
            builder.RegisterType<Slot269GoodFortuneTransition>()
                .As<ITransitionController>()
                .AsSelf()
                .InstancePerLifetimeScope();
            builder
                .RegisterType<Slot269BeforeGoodFortuneTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            // Routes the scatter stop transition out of GoodFortune through the good-fortune
            // controller.
            builder
                .Register(c => new ReferenceTransitionController(
                    c.Resolve<Slot269GoodFortuneTransition>(),
                    TransitionIndex.FromType<MakeRequestToStopScatter<SpinResponse>>(
                        GoodFortune, "Stop")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            // Same wrapper for the free-spin stop transition out of GoodFortune. The two wrappers
            // differ only in the transition type passed to FromType.
            builder
                .Register(c => new ReferenceTransitionController(
                    c.Resolve<Slot269GoodFortuneTransition>(),
                    TransitionIndex.FromType<MakeRequestToStopFreeSpin<SpinResponse>>(
                        GoodFortune, "Stop")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
        }
    }
}
