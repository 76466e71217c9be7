/*
 * Registers with Autofac the services that run machine 273 on the multi-engine slot stack, on top
 * of whatever the base multi-engine module registers. One custom config object is loaded by
 * machine id and acts as the root most other registrations read. Its sections are exposed as their
 * own services and passed into constructors for landing animators, backgrounds, jackpot and
 * free-spin pieces. Every registration here is per lifetime scope, so components resolved in one
 * scope share one instance of each config, bet manager and progress object. Lambdas run only when
 * a service is first resolved, so registration order matters only where a service is registered
 * more than once.
 */
namespace TelmeRia.Slot.BootstrapperModules
{
    using Autofac;
    using TelmeRia.Core.BaseGame.GameStateMachine;
    using TelmeRia.Core.BaseGame.GenericStateMachine;
    using TelmeRia.Core.Conditions;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared;
    using TelmeRia.Shared.BootstrapperModules;
    using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
    using TelmeRia.Shared.Managers;
    using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
    using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
    using TelmeRia.Shared.Slot.MultiEngine;
    using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
    using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
    using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
    using TelmeRia.Shared.Slot.SlotCommon.Slot273;
    using TelmeRia.Shared.Slot.SlotCommon.Slot273.Chest;
    using TelmeRia.Shared.Slot.SlotCommon.Slot273.FakeReel;
    using TelmeRia.Shared.Slot.SlotCommon.Slot273.FreeSpins;
    using TelmeRia.Shared.Slot.SlotCommon.Slot273.Jackpot;
    using TelmeRia.Shared.Slot.SlotCommon.Slot273.Regular;
    using TelmeRia.Shared.Slot.SlotCommon.Slot273.Scatter;
    using TelmeRia.Shared.Slot.SlotCommon.Slot273.Switcher;
    using TelmeRia.Shared.Slot.SoundsComponents;
    using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
    using TelmeRia.Slot.Actions.Lines.Animations;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.Components.FeatureBet;
    using TelmeRia.Slot.Components.LandingAnimator;
    using TelmeRia.Slot.EnvironmentComponents;
    using TelmeRia.PririTix;
    using TelmeRia.Slot.Footer;
    using TelmeRia.Slot.MultiEngine;
    using TelmeRia.Slot.Paytable;
    using TelmeRia.Slot.Slot.Slot125.Animations;
    using TelmeRia.Slot.Slot.Slot203;
    using TelmeRia.Slot.Slot.Slot221.FeatureBet;
    using TelmeRia.Slot.Slot.Slot237;
    using TelmeRia.Slot.Slot.Slot237.Animations;
    using TelmeRia.Slot.Slot.Slot237.Progress;
    using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
    using TelmeRia.Slot.Slot.Slot237.Progress.Component;
    using TelmeRia.Slot.Slot.Slot237.Progress.Data;
    using TelmeRia.Slot.Slot.Slot273;
    using TelmeRia.Slot.Slot.Slot273.Animations;
    using TelmeRia.Slot.Slot.Slot273.Behavior;
    using TelmeRia.Slot.Slot.Slot273.FeatureBet;
    using TelmeRia.Slot.Slot.Slot273.Footer;
    using TelmeRia.Slot.Slot.Slot273.FreeSpins;
    using TelmeRia.Slot.Slot.Slot273.Icons;
    using TelmeRia.Slot.Slot.Slot273.Jackpot;
    using TelmeRia.Slot.Slot.Slot273.LandingAnimator;
    using TelmeRia.Slot.Slot.Slot273.Paytable;
    using TelmeRia.Slot.Slot.Slot273.Progress;
    using TelmeRia.Slot.Slot.Slot273.Progress.Accumulator;
    using TelmeRia.Slot.Slot.Slot273.Progress.Component;
    using TelmeRia.Slot.Slot.Slot273.Progress.Workers;
    using TelmeRia.Slot.Slot.Slot273.ScatterGame;
    using TelmeRia.Slot.Slot.Slot273.SlotSwitcher;
    using TelmeRia.Slot.SlotCommon;
    using TelmeRia.Slot.SlotCommon.Slot125.Config;
    using TelmeRia.Slot.SlotCommon.Slot237;
    using Slots.Common.StagesBase;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Autofac module; the container builder calls Load when the module is registered, and all
    /// wiring happens there.
    /// </summary>
    public class Slot273BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Used both to pick the custom config and as the machine argument of the spin requestor,
        /// so configuration and spin requests stay tied to the same machine.
        /// </summary>
        private const int MachineId = 273;

        public Slot273BuilderModule()
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Runs the base registrations first. For any service registered both there and below,
            // a plain Resolve returns the registration made here, because Autofac hands out the
            // last registration of a service.
            base.Load(builder);

            // Root config for this machine. Each section registration below resolves it and reads
            // one property, so within a scope all sections come from the same loaded object.
            builder
                .Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot273Config>(MachineId))
                .InstancePerLifetimeScope();
            // Adds the generic state machine and the extra-win behavior, both typed on
            // SpinResponse so they match the ISpinRequestor<SpinResponse> registered below.
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
            builder.RegisterModule<ExtraWinStateBehaviorModule<SpinResponse>>();

            // Anything depending on BaseGameLogicComponent receives
            // NewGameStateMachineAdapterComponent, scoped like the rest.
            builder.RegisterType<NewGameStateMachineAdapterComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            // Built by hand because the last two arguments are plain values Autofac cannot supply:
            // the machine id and -1 are passed as given. IMultiplierDataProvider is resolved here
            // although its registration comes further down; that works because the lambda runs
            // only at resolve time, after the container is built.
            builder
                .Register(c => new MultiEngineSpinRequestor(
                    c.Resolve<ISpinFacadeProvider>(),
                    c.Resolve<ICheatAreaProvider>(),
                    c.Resolve<IMultiplierDataProvider>(),
                    c.Resolve<IBetManagerProvider>(),
                    c.Resolve<IStageHolder>(),
                    c.Resolve<IMultiEngineResponseHolder>(),
                    c.Resolve<IMultiEngineReelMapping>(),
                    c.Resolve<IMultiReelEngine>(),
                    c.Resolve<IMultiEngineSlotParams>(),
                    c.Resolve<IResponseProvider<SpinResponse>>(),
                    MachineId,
                    -1))
                .As<ISpinRequestor<SpinResponse>>()
                .InstancePerLifetimeScope();

            builder.RegisterType<FeatureBetMultiplierDataProvider>()
                .As<IMultiplierDataProvider>()
                .InstancePerLifetimeScope();

            // The params object is created through PostConstructionFactory from the regular and
            // free-spins config sections plus the condition provider. It is exposed only as
            // IGraphicsSlotParams.
            builder
                .Register(c => PostConstructionFactory.Create(() => new Slot273SlotParams(
                    c.Resolve<Slot273RegularConfig>(),
                    c.Resolve<Slot273FreeSpinsConfig>(),
                    c.Resolve<IConditionProvider>())))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            // Each section registration is exposed under the declared type of the property it
            // reads. That is how later lambdas can resolve Slot273RegularConfig,
            // Slot273FreeSpinsConfig and Slot273SwitcherConfig directly.
            builder.Register(c => c.Resolve<Slot273Config>().Regular)
                .InstancePerLifetimeScope();

            builder.Register(c =>
                c.Resolve<Slot273Config>().FreeSpins)
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot273Config>().FakeReelConfig)
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot273Config>().ScatterGame)
                .InstancePerLifetimeScope();

            // One registration with several services: within a scope, Slot273SwitcherConfig and
            // both indicator config interfaces resolve to the same switcher section object.
            builder.Register(c => c.Resolve<Slot273Config>().Switcher)
                .AsSelf()
                .As<ISlot273FeatureBetIndicatorConfig>()
                .As<ISlot273IndicatorStatesConfig>()
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot273Config>().JackpotConfig)
                .As<IJackpotConfig>()
                .InstancePerLifetimeScope();

            builder
                .Register(c => c.Resolve<Slot273Config>().JackpotPanelConfig)
                .As<ISlot273JackpotPanelConfig>()
                .InstancePerLifetimeScope();

            // The chest section is served to Slot237 code through ISlot237ChestConfig and to
            // Slot273 code through ISlot273ChestConfig, as one shared object.
            builder
                .Register(c => c.Resolve<Slot273Config>().ChestConfig)
                .As<ISlot237ChestConfig>()
                .As<ISlot273ChestConfig>()
                .InstancePerLifetimeScope();

            // The base animation types are filled with a mix of Slot125, Slot273 and Slot237
            // implementations, so consumers asking for a base type get these subclasses.
            builder.RegisterType<Slot125RegularSpinAnimationComponent>()
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273ScatterAnimationComponent>()
                .As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237FreeSpinsAnimationComponent>()
                .As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273BonusAnimationComponent>()
                .As<BonusAnimationComponent>()
                .InstancePerLifetimeScope();

            // This and the next three registrations all provide ILandingAnimator. A single
            // Resolve<ILandingAnimator> yields only the wild landing animator registered last. A
            // resolve of IEnumerable<ILandingAnimator> yields all four, in this order.
            builder.Register(c => new Slot273ParametricSingleLandingAnimationComponent(
                c.Resolve<IMultiReelEngine>(),
                playLandingAfterStopPressed: false,
                minIconsToWin: 3,
                maxIconOnReel: new int[] { 1, 1, 1, 1, 1 },
                c.Resolve<Slot273FreeSpinsConfig>().LandingIcons.ToArray()))
            .As<ILandingAnimator>()
            .InstancePerLifetimeScope();

            // Takes the same arguments as the single-engine version above, except for the added
            // free-spins reel engine index list. LandingIcons.ToArray() makes a new array on each
            // construction, so neither animator holds the config's own collection.
            builder.Register(c => new Slot273ParametricLandingAnimationComponent(
                c.Resolve<IMultiReelEngine>(),
                c.Resolve<Slot273FreeSpinsConfig>().ReelEngineIndexes,
                playLandingAfterStopPressed: false,
                minIconsToWin: 3,
                maxIconOnReel: new int[] { 1, 1, 1, 1, 1 },
                c.Resolve<Slot273FreeSpinsConfig>().LandingIcons.ToArray()))
            .As<ILandingAnimator>()
            .InstancePerLifetimeScope();

            // Both wild animators take FeatureBetFeatureManager, which resolves to the scoped
            // Slot221BetManager registered below, plus the icon id array passed as given.
            builder
                .Register(c => new Slot273WildSingleLandingAnimationComponent(
                    c.Resolve<IMultiReelEngine>(),
                    c.Resolve<FeatureBetFeatureManager>(),
                    playLandingAfterStopPressed: false,
                    iconsIds: new[] { 2 }))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            builder
                .Register(c => new Slot273WildLandingAnimationComponent(
                    c.Resolve<FeatureBetFeatureManager>(),
                    c.Resolve<IMultiReelEngine>(),
                    c.Resolve<Slot273FreeSpinsConfig>().ReelEngineIndexes,
                    playLandingAfterStopPressed: false,
                    iconsIds: new[] { 2 }))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // Unlike the parametric animators, this component receives the LandingIcons collection
            // itself rather than an array copy, along with the animation names "anim" and
            // "anticipation".
            builder
                .Register(c => new LandedIconComponent(
                    c.Resolve<Slot273FreeSpinsConfig>().LandingIcons,
                    repeatedAnimName: "anim",
                    additionalAnimations: new[] { "anticipation" }))
                .InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<MultiEngineDefaultReelEngineComponent>()
                .InstancePerLifetimeScope();

            // Anything depending on DefaultIconModelComponent gets
            // IconModelComponentWithoutRecreation instead.
            builder.RegisterType<IconModelComponentWithoutRecreation>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();
            
            // The draw-order component is built with a one-element list passed as given; a new
            // list is created each time a scope first resolves it.
            builder.Register(c => new MultiEngineIconsDrawOrderComponent(new List<int>() { 1 }))
                .InstancePerLifetimeScope();

            // The footer is the generic FooterWithGameStateMachine closed over Slot273Footer and
            // served as FooterComponent.
            builder.RegisterType<FooterWithGameStateMachine<Slot273Footer>>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            // The start-bonus component is the Slot237 implementation, constructed with the flag
            // true and served under the StartBonusComponent base type.
            builder.Register(c => new Slot237StartBonusComponent(true))
                .As<StartBonusComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273TotalWinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273ConditionRegistrar>()
                .As<IConditionRegistrar>()
                .InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot203JackpotTooltipComponent>()
                .InstancePerLifetimeScope();

            // One bet manager instance per scope answers for itself, FeatureBetFeatureManager and
            // GameFeatureManager. The jackpot, good-fortune and wild landing registrations all
            // resolve FeatureBetFeatureManager, so they share this instance.
            builder
                .RegisterType<Slot221BetManager>()
                .AsSelf()
                .As<FeatureBetFeatureManager>()
                .As<GameFeatureManager>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273SlotSwitcher>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot273SwitcherComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ConditionalWelcomeSoundComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273IconsSwitcherComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273FreeSpinsAccumulatorComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot273FeatureBetComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot273FeatureBetPanelController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot273FreeSpinsAccumulatorController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot273FreeSpinsCounterSwitchController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273ScatterGameSelectorComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273IconsCalculator>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273IconsSwitcher>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273IconEnumeratorComponent>()
                .As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273FakeReelsController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273FakeReelsComponent>()
                .InstancePerLifetimeScope();

            // Random slot sounds are served by the conditional subclass, next to the conditional
            // welcome sound registered above.
            builder.RegisterType<ConditionalRandomSlotSoundComponent>()
                .As<RandomSlotSoundsComponent>()
                .InstancePerLifetimeScope();

            // The two sound names are fixed strings handed straight to the constructor rather than
            // read from config.
            builder
                .Register(c => new AlternativeAutoSpinsSoundComponent("free_spins_bg", "reels_spin"))
                .InstancePerLifetimeScope();

            // The state machine behavior is closed over SpinResponse, matching the generic modules
            // added at the start of Load.
            builder
                .RegisterType<Slot273StateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            // Three background state names come from the switcher section, resolved three times;
            // each resolve returns the same scoped section object. The fourth name, "respin", is a
            // literal, not a config value.
            builder.Register(c => new CustomBackgroundComponent(
                c.Resolve<Slot273SwitcherConfig>().BackgroundStatesHolderName,
                c.Resolve<Slot273SwitcherConfig>().BackgroundDefaultState,
                c.Resolve<Slot273SwitcherConfig>().BackgroundFreeSpinState,
                "respin"))
            .InstancePerLifetimeScope();

            // The jackpot component gets the shared feature-bet manager, a fixed array of values
            // passed as given, and the jackpot section through its IJackpotConfig service.
            builder
                .Register(c => new Slot273JackpotComponent(
                    c.Resolve<FeatureBetFeatureManager>(),
                    new[] { 2, 3, 4, 5 },
                    c.Resolve<IJackpotConfig>()))
                .InstancePerLifetimeScope();

            // The good-fortune probability and minimal win multiplier are read from the regular
            // section when the component is first resolved in a scope.
            builder
                .Register(c => new Slot273GoodFortuneComponent(
                    c.Resolve<FeatureBetFeatureManager>(),
                    c.Resolve<Slot273RegularConfig>().GoodFortuneProbability,
                    c.Resolve<Slot273RegularConfig>().GoodFortuneMinimalWinMultiplier))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273PaytableController>()
                .As<IPaytableController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<PaytableListenerComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237FlyProgressProcessor>()
                .As<ISlot237FlyProgressProcessor>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237FlyProgressFactory>()
                .As<ISlot237FlyProgressFactory>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273AccumulatorStateProgress>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273AccumulatorDimmedProgress>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273FlyProgress>()
                .InstancePerLifetimeScope();

            // TypedParameter.From(0) supplies 0 to a constructor parameter of type int. The single
            // scoped accumulator backs both the Slot237 and the Slot273 progress data interfaces,
            // so code on either side reads the same state.
            builder.RegisterType<Slot273ProgressAccumulator>()
                .WithParameter(TypedParameter.From(0))
                .As<ISlot237ProgressAccumulatorProgressData>()
                .As<ISlot273ProgressAccumulatorProgressData>()
                .InstancePerLifetimeScope();

            // The progress tree is built by hand. The outer parallel composite holds a sequence
            // composite and the sound progress. The sequence lists icon animation, fly,
            // accumulator state, a nested parallel of reels shadow and accumulator win, then
            // activate, update and dimmed, in that order. Reordering these arguments reorders the
            // children the sequence receives. Each leaf is resolved from the container, so it is
            // the scoped instance registered below.
            builder.Register(c => new CompositeParallelProgress<Slot237ProgressData>(
                new CompositeSequenceProgress<Slot237ProgressData>(
                    c.Resolve<Slot273IconAnimationProgress>(),
                    c.Resolve<Slot273FlyProgress>(),
                    c.Resolve<Slot273AccumulatorStateProgress>(),
                    new CompositeParallelProgress<Slot237ProgressData>(
                        c.Resolve<Slot273ReelsShadowProgress>(),
                        c.Resolve<Slot237AccumulatorWinProgress>()),
                    c.Resolve<Slot273AccumulatorActivateProgress>(),
                    c.Resolve<Slot273AccumulatorUpdateProgress>(),
                    c.Resolve<Slot273AccumulatorDimmedProgress>()),
                c.Resolve<Slot273SoundProgress>()))
                .As<IProgress<Slot237ProgressData>>()
                .InstancePerLifetimeScope();

            // Binds the scoped update-progress worker and the stage holder to the string
            // "FreeSpinRecovery". The worker is registered further down, which is fine because
            // this lambda runs only at resolve time.
            builder.Register(c =>
                new WorkerStateMachineController(
                    c.Resolve<Slot273UpdateProgressWorker>(),
                    c.Resolve<IStageHolder>(),
                    "FreeSpinRecovery"))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273ProgressBonusEndedComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot273ProgressBonusExtraWinComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot237ProgressBonusCanceledComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot237ProgressBonusCompletedComponent>()
                .InstancePerLifetimeScope();
            // The data provider and the generic ProgressController are both closed over
            // Slot237ProgressData, the same type the progress tree above is built for.
            builder.RegisterType<Slot237ProgressDataProvider>()
                .As<IProgressDataProvider<Slot237ProgressData>>()
                .InstancePerLifetimeScope();
            builder.RegisterType<ProgressController<Slot237ProgressData>>()
                .As<IProgressController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot237ProgressRunnerComponent>()
                .InstancePerLifetimeScope();

            // The leaf progress types used by the tree above and the worker used by the state
            // machine controller are registered here as themselves. Without these registrations,
            // those resolves would fail when the lambdas run.
            builder.RegisterType<Slot273UpdateProgressWorker>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot273AccumulatorUpdateProgress>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot273AccumulatorActivateProgress>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot273SoundProgress>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot237AccumulatorWinProgress>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot273IconAnimationProgress>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot273ReelsShadowProgress>()
                .InstancePerLifetimeScope();
        }
    }
}
