/*
 * Wires the Autofac container for slot machine 272: its game state machine, reel engines, mega
 * symbols, battle feature, in-game bonus, leaderboard contests, landing animators, anticipation
 * and transition controllers. Load runs the inherited multi-engine registrations first, then adds
 * modules and type registrations, then calls one private helper per feature area. Most services
 * live once per lifetime scope, so a type exposed under several services is one shared object
 * there. A single Slot272Config, loaded by machine id, is split into per-section services. Keys
 * built from leaderboard category names tie contest configs, processors and UI processors
 * together.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.Anticipation.ReelAnticipator;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers;
using TelmeRia.Shared.Slot.LeaderBoard.Config;
using TelmeRia.Shared.Slot.LeaderBoard.Controller;
using TelmeRia.Shared.Slot.LeaderBoard.Processors;
using TelmeRia.Shared.Slot.LeaderBoard.Processors.Ui;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.Slot272.LeaderBoard;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Slot.Slot.Slot256.FeatureBet;
using TelmeRia.Slot.Slot.Slot261.Anticipation;
using TelmeRia.Slot.Slot.Slot272;
using TelmeRia.Slot.Slot.Slot272.AnimEngine;
using TelmeRia.Slot.Slot.Slot272.Animations;
using TelmeRia.Slot.Slot.Slot272.Anticipation;
using TelmeRia.Slot.Slot.Slot272.Battle;
using TelmeRia.Slot.Slot.Slot272.Battle.BulbAnimator;
using TelmeRia.Slot.Slot.Slot272.Battle.Controller;
using TelmeRia.Slot.Slot.Slot272.Battle.Bonus;
using TelmeRia.Slot.Slot.Slot272.Battle.Factory;
using TelmeRia.Slot.Slot.Slot272.Battle.Indicator;
using TelmeRia.Slot.Slot.Slot272.Battle.Popups;
using TelmeRia.Slot.Slot.Slot272.Battle.Providers;
using TelmeRia.Slot.Slot.Slot272.Battle.Sound;
using TelmeRia.Slot.Slot.Slot272.Battle.SpinProcessor;
using TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons;
using TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.EngineInteractor;
using TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.StickyLoader;
using TelmeRia.Slot.Slot.Slot272.Config;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using TelmeRia.Slot.Slot.Slot272.Config.MegaSymbol;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using TelmeRia.Slot.Slot.Slot272.Config.SmartFakeReels;
using TelmeRia.Slot.Slot.Slot272.Conditions;
using TelmeRia.Slot.Slot.Slot272.Footer;
using TelmeRia.Slot.Slot.Slot272.IconEnumerator;
using TelmeRia.Slot.Slot.Slot272.Landing;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.BackgroundChanger;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Controller;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Factory;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Processor;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Processor.Multiplier;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.RandomProvider;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Sound;
using TelmeRia.Slot.Slot.Slot272.ReelsEngine;
using TelmeRia.Slot.Slot.Slot272.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot272.StateMachine;
using TelmeRia.Slot.Slot.Slot272.StateMachine.StateControllers;
using TelmeRia.Slot.Slot.Slot272.StateMachine.TransitionControllers.FreeSpins;
using TelmeRia.Slot.Slot.Slot272.StateMachine.TransitionControllers.Regular;
using TelmeRia.Slot.Slot.Slot272.SmartFakeReels;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Controller;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Factory;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups.CategoryPopup;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups.WinHistoryPopup;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Processors.Ui;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Sound;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Ui;
using ReelsEngine;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Autofac calls Load when this module is registered. For a single resolve Autofac returns the
    /// last registration of a service, so anything registered here after the base call replaces a
    /// base default for the same service.
    /// </summary>
    public class Slot272BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Passed both to LoadCustomConfig and to the MultiEngineSpinRequestor constructor; the
        /// expression body returns the same constant on every read.
        /// </summary>
        private int MachineId => 272;

        protected override void Load(ContainerBuilder builder)
        {
            // Must stay first so the Slot272 registrations below come later than the base ones and
            // become the defaults for single resolves.
            base.Load(builder);

            // These modules are closed over SpinResponse, the same response type used by the spin
            // requestor, state machine behavior and landing animator below.
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
            builder.RegisterModule<ExtraWinStateBehaviorModule<SpinResponse>>();
            builder.RegisterModule<AnticipationModule>();

            builder.RegisterType<Slot272SlotParams>().InstancePerLifetimeScope();
            // IGraphicsSlotParams is not built directly: the registration returns what
            // PostConstructionFactory.Create produces from a lambda resolving the scoped
            // Slot272SlotParams. The scatter icon lists used by the landing and anticipation
            // registrations are read from this service.
            builder
                .Register(c =>
                    PostConstructionFactory.Create(() =>
                        c.Resolve<Slot272SlotParams>()))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();
            // Each line maps a Slot272 or multi-engine implementation onto a base component type,
            // so every consumer of, for example, FooterComponent in one scope shares one instance.
            builder.RegisterType<FooterWithGameStateMachine<FooterWithTotalWinWithoutLines>>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineSingleHolderLineRendererComponent>().As<LineRendererComponent>().InstancePerLifetimeScope();
            // Two service types backed by one instance per scope. Code asking for
            // TotalWinAnimationComponent and code asking for ISlot272TotalWinAnimator reach the
            // same object and see the same state.
            builder.RegisterType<Slot272TotalWinAnimationComponent>().As<TotalWinAnimationComponent>().As<ISlot272TotalWinAnimator>().InstancePerLifetimeScope();
            builder.RegisterType<NewGameStateMachineAdapterComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272AnimEngineController>().As<ISlot272AnimEngineController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272AnimReelEngineComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272ReelEngineComponent>().As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272StateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272IconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272SmartFakeReelsController>().As<ISlot272SmartFakeReelsController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272SlotSwitcherController>().As<ISlotSwitcherController>().InstancePerLifetimeScope();
            // One of three IStateMachineStateController registrations in this module, with the
            // base game and mega symbol ones. Resolving IEnumerable<IStateMachineStateController>
            // yields each of them; a plain resolve yields the last one registered.
            builder.RegisterType<Slot272FreeSpinFeatureStateController>().As<IStateMachineStateController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272FreeSpinFeatureController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272FreeSpinsController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272BaseGameFeatureStateController>().As<IStateMachineStateController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272BaseGameFeatureController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272ReelEngineSynchronizer>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272BulbAnimator>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272SoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ConditionalWelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ConditionalRandomSlotSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot155JackpotTooltipComponent>().InstancePerLifetimeScope();
            // Built by hand because the constructor takes a string, which the container cannot
            // supply; the literal is passed unchanged.
            builder.Register(c => new StartSlotPopupComponent("show")).InstancePerLifetimeScope();

            builder.RegisterModule<DefaultStartFreeSpinConfigurationModule>();
            builder.RegisterModule<DefaultEndFreeSpinPopupConfigurationModule>();
            // No lifetime is set, so each resolve creates a new controller. ExternallyOwned means
            // the container never disposes it, which leaves cleanup to whoever resolved it.
            builder.RegisterType<FreeSpinsStartPopupController>().ExternallyOwned();
            builder.RegisterType<Slot272FreeSpinsEndPopupController>().ExternallyOwned();

            // The helpers only add registrations, and their lambdas run at resolve time. Their
            // call order therefore matters only where two helpers register the same service, in
            // which case the later one wins.
            RegisterConfigs(builder);
            RegisterSpinRequestor(builder);
            RegisterAnimationComponents(builder);
            RegisterMegaSymbols(builder);
            RegisterBattle(builder);
            RegisterBonus(builder);
            RegisterLeaderBoard(builder);
            RegisterLandingAnimators(builder);
            RegisterAnticipators(builder);
            RegisterTransitionControllers(builder);
        }

        /// <summary>
        /// Each config section is exposed as its own service, so feature code depends on its
        /// section rather than on the whole Slot272Config.
        /// </summary>
        private void RegisterConfigs(ContainerBuilder builder)
        {
            // Every section registration below resolves this component, so within one scope all
            // sections come from one loaded Slot272Config instead of a fresh load per section.
            builder
                .Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot272Config>(MachineId))
                .InstancePerLifetimeScope();

            // Register infers the service type from the lambda's return type, so each section is
            // registered as the declared type of its property. Changing that declared type changes
            // what consumers must ask for.
            builder
                .Register(c => c.Resolve<Slot272Config>().Regular)
                .InstancePerLifetimeScope();

            builder
                .Register(c => c.Resolve<Slot272Config>().MegaSymbol)
                .InstancePerLifetimeScope();

            builder
                .Register(c => c.Resolve<Slot272Config>().Battle)
                .InstancePerLifetimeScope();

            builder
                .Register(c => c.Resolve<Slot272Config>().Anticipation)
                .InstancePerLifetimeScope();

            builder
                .Register(c => c.Resolve<Slot272Config>().AnticipationCalculator)
                .InstancePerLifetimeScope();

            builder
                .Register(c => c.Resolve<Slot272Config>().Switcher)
                .InstancePerLifetimeScope();

            builder
                .Register(c => c.Resolve<Slot272Config>().SmartFakeReels)
                .InstancePerLifetimeScope();

            builder
                .Register(c => c.Resolve<Slot272Config>().LeaderBoardConfig)
                .InstancePerLifetimeScope();

            builder
                .Register(c => c.Resolve<Slot272Config>().LeaderBoardUiConfig)
                .InstancePerLifetimeScope();

            // The three contest configs share the ILeaderBoardContestConfig service and are told
            // apart only by key. The key is the category's ToString() result, and
            // RegisterLeaderBoard builds its keys with the same expression, so the two sides stay
            // matched.
            builder
                .Register(c => c.Resolve<Slot272Config>().LeaderBoardContestsConfig.MostFreeSpinsConfig)
                .Keyed<ILeaderBoardContestConfig>(Slot272LeaderBoardCategory.MostFreeSpins.ToString())
                .InstancePerLifetimeScope();

            builder
                .Register(c => c.Resolve<Slot272Config>().LeaderBoardContestsConfig.TopFreeSpinsWinConfig)
                .Keyed<ILeaderBoardContestConfig>(Slot272LeaderBoardCategory.TopFreeSpinsWin.ToString())
                .InstancePerLifetimeScope();

            builder
                .Register(c => c.Resolve<Slot272Config>().LeaderBoardContestsConfig.MostBattlesWonConfig)
                .Keyed<ILeaderBoardContestConfig>(Slot272LeaderBoardCategory.MostBattlesWon.ToString())
                .InstancePerLifetimeScope();
        }

        private void RegisterAnimationComponents(ContainerBuilder builder)
        {
            builder.RegisterType<Slot272RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();

            // The constructor's IReelSoundModel argument comes from the registration keyed
            // FreeSpinsSounds. The mega symbol sound provider, battle spin processor, anticipator
            // factory and regular stop transition use the RegularSounds key instead.
            builder.RegisterType<Slot272FreeSpinAnimationComponent>().WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("FreeSpinsSounds")).As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot272ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot272BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Built by hand because the constructor mixes container services with two plain values:
        /// MachineId and the AnimEngineIndex from the regular config section. Dependencies are
        /// resolved when a scope first needs an ISpinRequestor&lt;SpinResponse&gt;, and that
        /// requestor is then reused for the rest of the scope.
        /// </summary>
        private void RegisterSpinRequestor(ContainerBuilder builder)
        {
            builder.Register(c => new MultiEngineSpinRequestor(c.Resolve<ISpinFacadeProvider>(),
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
                    c.Resolve<ISlot272RegularConfig>().AnimEngineIndex))
                .As<ISpinRequestor<SpinResponse>>()
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Apart from the controller and the feature state controller, every mega symbol type is
        /// registered by its concrete type, with one instance per lifetime scope.
        /// </summary>
        private void RegisterMegaSymbols(ContainerBuilder builder)
        {
            builder.RegisterType<Slot272MegaSymbolFactory>().InstancePerLifetimeScope();

            builder.RegisterType<Slot272MegaSymbolSpinProcessor>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272MegaSymbolStopProcessor>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272MegaSymbolWinProcessor>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272MegaSymbolMultiplierProcessor>().InstancePerLifetimeScope();

            builder.RegisterType<Slot272MegaSymbolRandomProvider>().InstancePerLifetimeScope();

            builder.RegisterType<Slot272MegaSymbolBackgroundChanger>().InstancePerLifetimeScope();

            builder.RegisterType<Slot272MegaSymbolController>().As<ISlot272MegaSymbolController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot272MegaSymbolComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot272MegaSymbolFeatureStateController>().As<IStateMachineStateController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272MegaSymbolFeatureController>().InstancePerLifetimeScope();

            builder.RegisterType<Slot272MegaSymbolSoundProvider>()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"))
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Only the battle controller and the sticky controller are exposed through interfaces
        /// here; the other battle types are resolved by concrete type, one instance each per scope.
        /// </summary>
        private void RegisterBattle(ContainerBuilder builder)
        {
            builder.RegisterType<Slot272BattleController>().As<ISlot272BattleController>().InstancePerLifetimeScope();

            builder.RegisterType<Slot272CharacterFactory>().InstancePerLifetimeScope();

            // Gets the RegularSounds reel sound model through a keyed constructor parameter, like
            // the mega symbol sound provider.
            builder.RegisterType<Slot272BattleSpinProcessor>()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot272HunterProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272MonsterProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272MonsterIndicatorAnimator>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272LoseAnimationProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272ReviveAnimationProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272SlotAnimationProvider>().InstancePerLifetimeScope();


            builder.RegisterType<Slot272BattleCounterAnimator>().InstancePerLifetimeScope();

            builder.RegisterType<Slot272EngineInteractor>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272StickyController>().As<ISlot272StickyController>().InstancePerLifetimeScope();

            builder.RegisterType<Slot272StickyLoader>().InstancePerLifetimeScope();

            builder.RegisterType<Slot272FreeSpinsIndicatorController>().InstancePerLifetimeScope();

            builder.RegisterType<Slot272IconReplacer>().InstancePerLifetimeScope();
            builder.RegisterType<DefaultConfigReelsPreparer>().As<IConfigReelsPreparer>().InstancePerLifetimeScope();

            builder.RegisterType<Slot272BattleComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272BattleSoundProvider>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Bonus services are closed over Slot272BonusResult. A request for
        /// InGameBonusControllerBase or IInGameProcessorFactory with another result type will not
        /// match these registrations.
        /// </summary>
        private void RegisterBonus(ContainerBuilder builder)
        {
            builder.RegisterType<Slot272StartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272InGameProcessorFactory>().As<IInGameProcessorFactory<object, Slot272BonusResult>>().InstancePerLifetimeScope();
            builder.RegisterType<Slot272InGameBonusController>().As<InGameBonusControllerBase<Slot272BonusResult>>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Each leaderboard category forms a chain: its keyed contest config from RegisterConfigs
        /// feeds a keyed LeaderBoardProcessor, and that processor feeds the category's UI
        /// processor.
        /// </summary>
        private void RegisterLeaderBoard(ContainerBuilder builder)
        {
            builder.RegisterType<Slot272LeaderBoardController>().InstancePerLifetimeScope();
            builder.RegisterType<LeaderBoardContestsController>().InstancePerLifetimeScope();

            builder.RegisterType<Slot272LeaderBoardFactory>().InstancePerLifetimeScope();

            builder.RegisterType<Slot272LeaderBoardComponent>().InstancePerLifetimeScope();

            // Supplies the IMultiplierDataProvider resolved by the spin requestor unless a later
            // registration overrides it.
            builder.RegisterType<FeatureBetMultiplierDataProvider>()
                .As<IMultiplierDataProvider>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot272LeaderBoardSoundProvider>()
                .InstancePerLifetimeScope();
            
            // The same LeaderBoardProcessor type is registered three times, each with a different
            // keyed contest config. Each registration is keyed by its category and also exposed
            // unkeyed as ILeaderBoardProcessor. Enumerating ILeaderBoardProcessor therefore gives
            // three instances, one per category.
            builder.RegisterType<LeaderBoardProcessor>()
                .WithParameter(ResolvedParameter.ForKeyed<ILeaderBoardContestConfig>(Slot272LeaderBoardCategory.MostFreeSpins.ToString()))
                .Keyed<ILeaderBoardProcessor>(Slot272LeaderBoardCategory.MostFreeSpins.ToString())
                .As<ILeaderBoardProcessor>()
                .InstancePerLifetimeScope();
            builder.RegisterType<LeaderBoardProcessor>()
                .WithParameter(ResolvedParameter.ForKeyed<ILeaderBoardContestConfig>(Slot272LeaderBoardCategory.TopFreeSpinsWin.ToString()))
                .Keyed<ILeaderBoardProcessor>(Slot272LeaderBoardCategory.TopFreeSpinsWin.ToString())
                .As<ILeaderBoardProcessor>()
                .InstancePerLifetimeScope();
            builder.RegisterType<LeaderBoardProcessor>()
                .WithParameter(ResolvedParameter.ForKeyed<ILeaderBoardContestConfig>(Slot272LeaderBoardCategory.MostBattlesWon.ToString()))
                .Keyed<ILeaderBoardProcessor>(Slot272LeaderBoardCategory.MostBattlesWon.ToString())
                .As<ILeaderBoardProcessor>()
                .InstancePerLifetimeScope();
            builder.RegisterType<LeaderBoardProcessorAggregator>()
                .InstancePerLifetimeScope();
            // Bound by key to its category's processor, which is the same scoped instance the
            // unkeyed ILeaderBoardProcessor enumeration exposes. AsSelf keeps the concrete type
            // resolvable as well as ILeaderBoardUiProcessor.
            builder.RegisterType<Slot272LeaderBoardMostFreeSpinsUiProcessor>()
                .WithParameter(ResolvedParameter.ForKeyed<ILeaderBoardProcessor>(Slot272LeaderBoardCategory.MostFreeSpins.ToString()))
                .As<ILeaderBoardUiProcessor>()
                .AsSelf()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot272LeaderBoardTopFreeSpinsWinUiProcessor>()
                .WithParameter(ResolvedParameter.ForKeyed<ILeaderBoardProcessor>(Slot272LeaderBoardCategory.TopFreeSpinsWin.ToString()))
                .As<ILeaderBoardUiProcessor>()
                .AsSelf()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot272LeaderBoardMostBattlesWonUiProcessor>()
                .WithParameter(ResolvedParameter.ForKeyed<ILeaderBoardProcessor>(Slot272LeaderBoardCategory.MostBattlesWon.ToString()))
                .As<ILeaderBoardUiProcessor>()
                .AsSelf()
                .InstancePerLifetimeScope();
            builder.RegisterType<LeaderBoardUiProcessorAggregator>()
                .InstancePerLifetimeScope();

            // Like the free spins popups, these are created fresh on each resolve and are never
            // disposed by the container.
            builder.RegisterType<Slot272LeaderBoardCategoryPopupController>().ExternallyOwned();
            builder.RegisterType<Slot272LeaderBoardWinHistoryPopupController>().ExternallyOwned();

            // One decorator instance per scope answers for five panel interfaces, so the general
            // panel and the three category panels are the same object.
            builder.RegisterType<Slot272LeaderBoardPanelDecorator>()
                .As<ISlot272LeaderBoardPanelDecorator>()
                .As<ISlot272LeaderBoardPanel>()
                .As<ISlot272LeaderBoardMostFreeSpinsPanel>()
                .As<ISlot272LeaderBoardTopFreeSpinsWinPanel>()
                .As<ISlot272LeaderBoardMostBattlesWonPanel>()
                .InstancePerLifetimeScope();

            // The feature-bet manager from the Slot256 namespace serves GameFeatureManager,
            // FeatureBetFeatureManager and its own type through one shared instance per scope.
            builder.RegisterType<Slot256BetManager>()
                .As<GameFeatureManager>()
                .As<FeatureBetFeatureManager>()
                .AsSelf()
                .InstancePerLifetimeScope();
        }

        private void RegisterLandingAnimators(ContainerBuilder builder)
        {
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            // Scatter icons from IGraphicsSlotParams are reduced to their IconIndex values and
            // passed with the two literal strings shown.
            builder.Register(c => new LandedIconComponent(c.Resolve<IGraphicsSlotParams>().ScatterIcons
                   .ToConvertedList(i => i.IconIndex), "anim", "anticipation"))
               .InstancePerLifetimeScope();
            // SelectMany flattens the nested DiagonalEngineStrip in order, so [[a,b],[c]] becomes
            // [a,b,c]. The boolean, the 4 and the nine-entry array laid out as three rows of three
            // are passed as constants. They are followed by the scatter icon indices as an array,
            // the regular config and the spin response provider.
            builder.Register(c => new Slot272LandingAnimationComponent<Slot272LandingAnimator>(
                   c.Resolve<ISlot272RegularConfig>()
                       .DiagonalEngineStrip.SelectMany(x => x)
                       .ToList(),
                   false,
                   4,
                   new[]
                   {
                       1, 0, 0,
                       0, 2, 0,
                       0, 0, 1,
                   },
                   c.Resolve<IGraphicsSlotParams>().ScatterIcons // icons
                       .Select(i => i.IconIndex)
                       .ToArray(),
                   c.Resolve<ISlot272RegularConfig>(),
                   c.Resolve<IResponseProvider<SpinResponse>>()))
               .As<ILandingAnimator>()
               .InstancePerLifetimeScope();
        }

        private void RegisterAnticipators(ContainerBuilder builder)
        {
            builder.RegisterType<Slot272AnticipationCalculator>().As<IAnticipatorCalculator>().InstancePerLifetimeScope();
            // Built by hand to pass the scatter IconIndex list. The calculator it resolves is the
            // Slot272AnticipationCalculator registered just above, unless a later registration
            // overrides it.
            builder.Register(c => new AnticipationController(
                    c.Resolve<IGraphicsSlotParams>().ScatterIcons.ToConvertedList(i => i.IconIndex),
                    c.Resolve<IAnticipatorCalculator>(),
                    c.Resolve<IAnticipationProvider>()))
                .As<IAnticipationController>()
                .InstancePerLifetimeScope();
            // The reel anticipator factory comes from the Slot261 namespace and receives the
            // RegularSounds reel sound model.
            builder.RegisterType<Slot261AnticipatorFactory>()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"))
                .As<IReelAnticipatorFactory>()
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// All transition controllers are exposed as ITransitionController. A controller type that
        /// appears as a ReferenceTransitionController type argument is also registered AsSelf. Each
        /// reference registration gets a TransitionIndex that names a transition type and two state
        /// names.
        /// </summary>
        private void RegisterTransitionControllers(ContainerBuilder builder)
        {
            // Because of AsSelf plus the scope lifetime, resolving the concrete type and
            // enumerating ITransitionController give the same instance. Placing WithParameter
            // after the lifetime call does not change its effect.
            builder.RegisterType<Slot272RegularStopTransitionController>()
                .AsSelf()
                .As<ITransitionController>()
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"));
            // TypedParameter fills the TransitionIndex constructor argument by type; here it names
            // MakeRequestToStopScatter<SpinResponse> with the strings MakeRequest and Stop.
            builder.RegisterType<ReferenceTransitionController<Slot272RegularStopTransitionController>>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope()
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopScatter<SpinResponse>>("MakeRequest", "Stop")));

            builder.RegisterType<Slot272BeginFreeSpinsTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot272FreeSpinsRecoveryTransitionController>()
                .AsSelf()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<ReferenceTransitionController<Slot272FreeSpinsRecoveryTransitionController>>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope()
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("InitGame", "FreeSpinRecovery")));

            builder.RegisterType<Slot272BonusRecoveryToFreeSpinTransitionController>()
                .AsSelf()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot272EndFreeSpinsTransitionController>()
                .AsSelf()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            // Two reference registrations share the end-of-free-spins controller type: this one
            // for Bonus to EndOfFreeSpins, and the next for BonusRecovery to EndOfFreeSpins. They
            // are separate components, so each scope holds two ReferenceTransitionController
            // instances with different indices.
            builder.RegisterType<ReferenceTransitionController<Slot272EndFreeSpinsTransitionController>>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope()
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<BonusToEndFreeSpin<SpinResponse>>("Bonus", "EndOfFreeSpins")));
            builder.RegisterType<ReferenceTransitionController<Slot272EndFreeSpinsTransitionController>>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope()
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("BonusRecovery", "EndOfFreeSpins")));
        }
    }
}
