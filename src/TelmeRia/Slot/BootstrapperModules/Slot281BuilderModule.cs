/*
 * Configures the Autofac container for slot machine 281, mostly by reusing components and
 * configuration types built for machines 273, 237, 221, 203 and 125. One Slot273Config is loaded
 * for machine id 281, and its sections are registered as separate services so that consumers
 * depend on a single section instead of the whole config. On top of that sit the spin requestor,
 * animation overrides, landing animators, the feature-bet manager, jackpot and good-fortune
 * components, and a progress pipeline assembled from nested composite progress steps. Each
 * registration made directly here is InstancePerLifetimeScope, so every resolve within one
 * lifetime scope shares a single instance.
 */
using Autofac;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.ExternalBonusGame;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.ExtraWinsComponents.Configurations;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.Slot273;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Chest;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FakeReel;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Jackpot;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Regular;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Switcher;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Scatter;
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
using TelmeRia.Slot.ReelNetAPI;
using TelmeRia.Slot.ReplaceWithCommonClasses;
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
using TelmeRia.Slot.Slot.Slot281;
using TelmeRia.Slot.Slot.Slot281.Bonus;
using TelmeRia.Slot.Slot.Slot281.Progress;
using TelmeRia.Slot.Slot.Slot281.ResponseProvider;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Slot.SlotCommon.Slot237;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot281BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// The machine id is passed in three places: loading the custom config, the spin
        /// requestor's constructor and GameInfo.
        /// </summary>
        private const int MachineId = 281;

        protected override void Load(ContainerBuilder builder)
        {
            // The base module loads first. Any service it also registers is overridden by the
            // registrations below, because Autofac hands out the last registration as the default
            // for a single resolve.
            base.Load(builder);

            // The custom config is loaded lazily, on the first request in each scope. The section
            // registrations below all read this one scoped instance, so they share the same loaded
            // data.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot273Config>(MachineId)).InstancePerLifetimeScope();

            builder.RegisterModule<ExtraWinPopupModule>();
            builder.RegisterModule<StateMachineExtraWinPopupModule>();
            // The state machine module is closed over SpinResponse, the same response type used by
            // the spin requestor, the response provider and the extra-win and bonus adapter
            // modules registered later.
            builder.RegisterModule(new GenericGameStateMachineModule<SpinResponse>());

            // The adapter for the newer game state machine is what consumers receive when they ask
            // for BaseGameLogicComponent.
            builder.RegisterType<NewGameStateMachineAdapterComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            // This component is built in a lambda because its last two arguments, MachineId and
            // -1, are plain values the container cannot resolve. Every other argument comes from
            // the context, including the IMultiplierDataProvider registered just below.
            builder.Register(c => new MultiEngineSpinRequestor(
                    c.Resolve<ISpinFacadeProvider>(),
                    c.Resolve<ICheatAreaProvider>(),
                    c.Resolve<IMultiplierDataProvider>(),
                    c.Resolve<IBetManagerProvider>(),
                    c.Resolve<Slots.Common.StagesBase.IStageHolder>(),
                    c.Resolve<IMultiEngineResponseHolder>(),
                    c.Resolve<IMultiEngineReelMapping>(),
                    c.Resolve<IMultiReelEngine>(),
                    c.Resolve<IMultiEngineSlotParams>(),
                    c.Resolve<IResponseProvider<SpinResponse>>(),
                    MachineId,
                    -1))
                .As<ISpinRequestor<SpinResponse>>()
                .InstancePerLifetimeScope();

            // The feature-bet multiplier provider fills the IMultiplierDataProvider dependency of
            // the spin requestor above.
            builder.RegisterType<FeatureBetMultiplierDataProvider>()
                .As<IMultiplierDataProvider>()
                .InstancePerLifetimeScope();

            // The graphics slot params receive the Regular and FreeSpins sections registered right
            // after this, plus the condition provider, and are exposed only as
            // IGraphicsSlotParams.
            builder.Register(c => PostConstructionFactory.Create(() =>
                new Slot273SlotParams(
                    c.Resolve<Slot273RegularConfig>(),
                    c.Resolve<Slot273FreeSpinsConfig>(),
                    c.Resolve<IConditionProvider>())))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();
            // Register with a lambda uses the lambda's return type as the service. Each config
            // section therefore becomes resolvable by its own type, and each is read from the
            // scoped Slot273Config.
            builder.Register(c => c.Resolve<Slot273Config>().Regular).InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot273Config>().FreeSpins).InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot273Config>().FakeReelConfig).InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot273Config>().ScatterGame).InstancePerLifetimeScope();
            // The Switcher section is one scoped instance, exposed under its own type and under
            // both indicator config interfaces.
            builder.Register(c => c.Resolve<Slot273Config>().Switcher)
                .AsSelf()
                .As<ISlot273FeatureBetIndicatorConfig>()
                .As<ISlot273IndicatorStatesConfig>()
                .InstancePerLifetimeScope();

            // Jackpot config and chest config are exposed only through their interfaces. The chest
            // section serves both the 237 and the 273 chest interfaces.
            builder.Register(c => c.Resolve<Slot273Config>().JackpotConfig).As<IJackpotConfig>().InstancePerLifetimeScope();
            // This panel-config registration is followed later by Slot281JackpotPanelConfig under
            // the same interface. Because the later registration wins, a single resolve of
            // ISlot273JackpotPanelConfig returns the Slot281 type.
            builder.Register(c => c.Resolve<Slot273Config>().JackpotPanelConfig).As<ISlot273JackpotPanelConfig>().InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot273Config>().ChestConfig).As<ISlot237ChestConfig>()
                .As<ISlot273ChestConfig>().InstancePerLifetimeScope();

            // These machine-specific animation components replace the generic animation base
            // types, which consumers resolve by the base type.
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

            // Four landing animators share the ILandingAnimator service. A single resolve returns
            // the last one, and resolving IEnumerable<ILandingAnimator> returns all four. The two
            // single-reel variants take only the reel engine. The other two also take
            // ReelEngineIndexes from the free-spins config.
            builder.Register(
                    c => new Slot273ParametricSingleLandingAnimationComponent(c.Resolve<IMultiReelEngine>(), false, 3,
                        new int[] { 1, 1, 1, 1, 1 }, c.Resolve<Slot273FreeSpinsConfig>().LandingIcons.ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            builder.Register(
                    c => new Slot273ParametricLandingAnimationComponent(c.Resolve<IMultiReelEngine>(), c.Resolve<Slot273FreeSpinsConfig>().ReelEngineIndexes,
                        false, 3, new int[] { 1, 1, 1, 1, 1 }, c.Resolve<Slot273FreeSpinsConfig>().LandingIcons.ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            // Both wild landing animators take FeatureBetFeatureManager. That service resolves to
            // the scoped Slot221BetManager registered further down, so they see the same
            // feature-bet state as the jackpot and good-fortune components.
            builder.Register(c => new Slot273WildSingleLandingAnimationComponent(
                    c.Resolve<IMultiReelEngine>(), c.Resolve<FeatureBetFeatureManager>(),
                    false, new[] { 2 }))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            builder.Register(c => new Slot273WildLandingAnimationComponent(
                    c.Resolve<FeatureBetFeatureManager>(),
                    c.Resolve<IMultiReelEngine>(),
                    c.Resolve<Slot273FreeSpinsConfig>().ReelEngineIndexes, false, new[] { 2 }))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // LandedIconComponent receives the LandingIcons collection itself, not an array copy,
            // together with the "anim" animation name and an "anticipation" name list.
            builder.Register(c => new LandedIconComponent(
                    c.Resolve<Slot273FreeSpinsConfig>().LandingIcons, "anim", new[] { "anticipation" }))
                .InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<MultiEngineDefaultReelEngineComponent>()
                .InstancePerLifetimeScope();

            // Icon models are resolved as DefaultIconModelComponent but implemented by the variant
            // without recreation.
            builder.RegisterType<IconModelComponentWithoutRecreation>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            // The draw-order component is given a fixed one-element list instead of a value from
            // config.
            builder.Register(c => new MultiEngineIconsDrawOrderComponent(new System.Collections.Generic.List<int> { 1 }))
                .InstancePerLifetimeScope();

            // The Slot273 footer is wrapped in the state-machine-aware footer and exposed as
            // FooterComponent.
            builder.RegisterType<FooterWithGameStateMachine<Slot273Footer>>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            // Both total-win animation components are registered by concrete type, so each
            // consumer names the one it needs.
            builder.RegisterType<Slot237TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273TotalWinAnimationComponent>().InstancePerLifetimeScope();

            // IConditionRegistrar is registered again later with Slot281ConditionRegistrar. A
            // single resolve gets the Slot281 one, and IEnumerable<IConditionRegistrar> gets both.
            builder.RegisterType<Slot273ConditionRegistrar>()
                .As<IConditionRegistrar>()
                .InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot203JackpotTooltipComponent>().InstancePerLifetimeScope();

            // A single scoped Slot221BetManager is exposed as FeatureBetFeatureManager, as
            // GameFeatureManager and as itself. Every consumer of any of these names shares one
            // feature-bet state.
            builder.RegisterType<Slot221BetManager>()
                .As<FeatureBetFeatureManager>()
                .AsSelf()
                .As<GameFeatureManager>()
                .InstancePerLifetimeScope();

            // The switcher, icon, free-spins accumulator, feature-bet, scatter and fake-reel
            // pieces are registered by concrete type only, so they are resolved by class name.
            builder.RegisterType<Slot273SlotSwitcher>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273SwitcherComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ConditionalWelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273IconsSwitcherComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273FreeSpinsAccumulatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273FeatureBetComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273FeatureBetPanelController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273FreeSpinsAccumulatorController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273FreeSpinsCounterSwitchController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273ScatterGameSelectorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273IconsCalculator>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273IconsSwitcher>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273IconEnumeratorComponent>()
                .As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot273FakeReelsController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273FakeReelsComponent>().InstancePerLifetimeScope();

            // Random slot sounds are resolved as RandomSlotSoundsComponent but implemented by the
            // conditional variant.
            builder.RegisterType<ConditionalRandomSlotSoundComponent>()
                .As<RandomSlotSoundsComponent>()
                .InstancePerLifetimeScope();
            // The alternative auto-spins sound component is built with two fixed sound names,
            // "free_spins_bg" and "reels_spin".
            builder.Register(c => new AlternativeAutoSpinsSoundComponent("free_spins_bg", "reels_spin"))
                .InstancePerLifetimeScope();
            builder.RegisterModule(new ExternalBonusGameToCommonBonusAdapterModule<SpinResponse>());

            // The Slot281 state machine behavior is closed over SpinResponse to match the generic
            // state machine module registered above.
            builder.RegisterType<Slot281StateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();
            // This registration comes after the config-section one for the same interface, so it
            // becomes the default ISlot273JackpotPanelConfig.
            builder.RegisterType<Slot281JackpotPanelConfig>()
                .As<ISlot273JackpotPanelConfig>()
                .InstancePerLifetimeScope();
            // Enumerable.Range(2, 5) starts at 2 and yields five values, 2, 3, 4, 5 and 6. That
            // array goes to the jackpot component alongside the shared feature-bet manager and
            // jackpot config.
            builder.Register(c => new Slot273JackpotComponent(c.Resolve<FeatureBetFeatureManager>(),
                    Enumerable.Range(2, 5).ToArray(),
                    c.Resolve<IJackpotConfig>()))
                .InstancePerLifetimeScope();
            // The probability and minimal win multiplier are read once, when the component is
            // constructed. Both reads resolve the same scoped Slot273RegularConfig.
            builder.Register(c => new Slot273GoodFortuneComponent(c.Resolve<FeatureBetFeatureManager>(),
                c.Resolve<Slot273RegularConfig>().GoodFortuneProbability,
                c.Resolve<Slot273RegularConfig>().GoodFortuneMinimalWinMultiplier))
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot273PaytableController>()
                .As<IPaytableController>()
                .InstancePerLifetimeScope();
            // PaytableListenerComponent is registered by concrete type alongside the Slot273
            // paytable controller exposed as IPaytableController.
            builder.RegisterType<PaytableListenerComponent>()
                .InstancePerLifetimeScope();

            // The fly-progress processor comes from 237. Its factory is the Slot281 implementation
            // of the 237 factory interface.
            builder.RegisterType<Slot237FlyProgressProcessor>()
                .As<ISlot237FlyProgressProcessor>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot281FlyProgressFactory>()
                .As<ISlot237FlyProgressFactory>()
                .InstancePerLifetimeScope();
            // These Slot281 progress steps are registered by concrete type, because the composite
            // progress lambda below resolves them by class.
            builder.RegisterType<Slot281AccumulatorStateProgress>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot281AccumulatorUpdateProgress>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot281AccumulatorWaitProgress>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot281FlyProgress>()
                .InstancePerLifetimeScope();

            // This later registration makes Slot281ConditionRegistrar the default
            // IConditionRegistrar.
            builder.RegisterType<Slot281ConditionRegistrar>()
                .As<IConditionRegistrar>()
                .InstancePerLifetimeScope();

            // TypedParameter.From(0) makes Autofac supply 0 to the constructor parameter of type
            // int. The single scoped accumulator serves both the 237 and the 273 progress-data
            // interfaces.
            builder.RegisterType<Slot281ProgressAccumulator>()
                .WithParameter(TypedParameter.From(0))
                .As<ISlot237ProgressAccumulatorProgressData>()
                .As<ISlot273ProgressAccumulatorProgressData>()
                .InstancePerLifetimeScope();
            // The progress pipeline is built as one tree. An outer parallel composite holds a
            // sequence composite and the sound progress. The sequence gets, in this order: icon
            // animation, fly, accumulator state, an inner parallel composite of reels shadow and
            // accumulator win, accumulator activate, accumulator update, and accumulator wait.
            // Each step is a scoped instance, so it is shared with any other consumer in the
            // scope.
            builder.Register(c => new CompositeParallelProgress<Slot237ProgressData>(
                    new CompositeSequenceProgress<Slot237ProgressData>(
                        c.Resolve<Slot273IconAnimationProgress>(),
                        c.Resolve<Slot281FlyProgress>(),
                        c.Resolve<Slot281AccumulatorStateProgress>(),
                        new CompositeParallelProgress<Slot237ProgressData>(
                            c.Resolve<Slot273ReelsShadowProgress>(),
                            c.Resolve<Slot237AccumulatorWinProgress>()
                        ),
                        c.Resolve<Slot273AccumulatorActivateProgress>(),
                        c.Resolve<Slot281AccumulatorUpdateProgress>(),
                        c.Resolve<Slot281AccumulatorWaitProgress>()
                    ),
                    c.Resolve<Slot273SoundProgress>()
                ))
                .As<IProgress<Slot237ProgressData>>()
                .InstancePerLifetimeScope();
            // The state machine controller pairs the update-progress worker with the stage holder
            // under the fixed name "FreeSpinRecovery". It is exposed as
            // IStateMachineStateController.
            builder.Register(c => new WorkerStateMachineController(
                    c.Resolve<Slot273UpdateProgressWorker>(),
                    c.Resolve<Slots.Common.StagesBase.IStageHolder>(),
                    "FreeSpinRecovery"))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
            // The bonus ended, extra-win, canceled and completed progress components from 273 and
            // 237 are registered by concrete type next to their Slot281 counterparts below.
            builder.RegisterType<Slot273ProgressBonusEndedComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273ProgressBonusExtraWinComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot237ProgressBonusCanceledComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot237ProgressBonusCompletedComponent>().InstancePerLifetimeScope();

            // GameInfo is built from MachineId, so it carries the same id used to load the config
            // and to create the spin requestor.
            builder.Register(c => new GameInfo(MachineId)).InstancePerLifetimeScope();
            builder.RegisterType<ResponseConverter>().InstancePerLifetimeScope();
            builder.RegisterType<Slot281ProgressBonusEndedComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot281ExtraWinAfterBonusComponent>().InstancePerLifetimeScope();
            // The Slot281 provider registrar is exposed only as IProviderRegistrar.
            builder.RegisterType<Slot281ProviderRegistrar>()
                .As<IProviderRegistrar>().InstancePerLifetimeScope();
            builder.RegisterType<Slot281ExternalBonusCompletedComponent>().InstancePerLifetimeScope();

            // The data provider, controller and runner are all closed over Slot237ProgressData,
            // the same type as the IProgress pipeline above.
            builder.RegisterType<Slot237ProgressDataProvider>()
                .As<IProgressDataProvider<Slot237ProgressData>>()
                .InstancePerLifetimeScope();
            builder.RegisterType<ProgressController<Slot237ProgressData>>()
                .As<IProgressController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot237ProgressRunnerComponent>()
                .InstancePerLifetimeScope();
            // These concrete registrations are the instances resolved by the progress pipeline and
            // the state machine controller above. Removing any of them would leave those lambdas
            // with an unregistered dependency.
            builder.RegisterType<Slot273UpdateProgressWorker>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273AccumulatorUpdateProgress>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273AccumulatorActivateProgress>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273SoundProgress>().InstancePerLifetimeScope();
            builder.RegisterType<Slot237AccumulatorWinProgress>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273IconAnimationProgress>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273ReelsShadowProgress>().InstancePerLifetimeScope();

            // The extra-win module is registered last and closed over SpinResponse, like the other
            // generic modules in this file.
            builder.RegisterModule(new ExtraWinModule<SpinResponse>());
        }
    }
}
