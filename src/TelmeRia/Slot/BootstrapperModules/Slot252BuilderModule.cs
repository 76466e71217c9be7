/*
 * Wires up the Autofac container for machine 252, a multi-engine slot with regular play, free
 * spins and respins. Load first runs the base multi-engine registrations, then adds state-machine
 * behaviours, transition controllers, data providers, animation and footer components and landing
 * animators. Most services are registered InstancePerLifetimeScope, so every consumer in one scope
 * shares a single instance, including the Slot252Config built from the custom config keyed by
 * MachineId. Registration order inside Load does not limit the lambdas, because Autofac runs them
 * only at resolve time, after the whole container is built.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Minigame.RespinsMinigame;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.RespinsSlot.ExtraWin;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Footer;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Slot.Slot.Slot204.Jackpot;
using TelmeRia.Slot.Slot.Slot218.Animations;
using TelmeRia.Slot.Slot.Slot223.Animations;
using TelmeRia.Slot.Slot.Slot242.CashIcons;
using TelmeRia.Slot.Slot.Slot242.Footer;
using TelmeRia.Slot.Slot.Slot245;
using TelmeRia.Slot.Slot.Slot252;
using TelmeRia.Slot.Slot.Slot252.Animations;
using TelmeRia.Slot.Slot.Slot252.DataProviders.Engine;
using TelmeRia.Slot.Slot.Slot252.DataProviders.FakeReels;
using TelmeRia.Slot.Slot.Slot252.DataProviders.Icons;
using TelmeRia.Slot.Slot.Slot252.DataProviders.Mappings;
using TelmeRia.Slot.Slot.Slot252.DataProviders.UserData;
using TelmeRia.Slot.Slot.Slot252.Footer;
using TelmeRia.Slot.Slot.Slot252.GameStateMachine;
using TelmeRia.Slot.Slot.Slot252.IconEnumerator;
using TelmeRia.Slot.Slot.Slot252.Jackpot;
using TelmeRia.Slot.Slot.Slot252.Popups;
using TelmeRia.Slot.Slot.Slot252.RespinAnimation;
using TelmeRia.Slot.Slot.Slot252.ResponseProvider;
using TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Provider;
using TelmeRia.Slot.Slot.Slot252.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot252.StickyIcons;
using TelmeRia.Slot.Slot.Slot252.TransitionControllers.FreeSpins;
using TelmeRia.Slot.Slot.Slot252.TransitionControllers.ReSpins;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot252;
using Monosyne.Content;
using Slots.Common;
using Slots.Common.StagesBase;
using Slots.Common.Utils;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Extends the shared multi-engine module, so any registration made here for a service the base
    /// also registers wins when a single instance of that service is resolved.
    /// </summary>
    public class Slot252BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Used both as the key for loading the custom config and as the machine id passed to the
        /// spin requestor; because it is virtual, a subclass overriding it changes both values
        /// together.
        /// </summary>
        protected virtual int MachineId => 252;

        protected override void Load(ContainerBuilder builder)
        {
            // Runs the base module's registrations first, so the registrations below come later
            // and take precedence for single resolves of the same service.
            base.Load(builder);

            // The generic state machine and extra-win modules are specialised on SpinResponse,
            // matching the response type used by the requestor and providers below.
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
            builder.RegisterModule<ExtraWinStateBehaviorModule<SpinResponse>>();
            // Three behaviours are registered against IStateMachineBehavior; Autofac returns all
            // of them when an IEnumerable of that service is requested, and only the last one for
            // a single resolve.
            builder.RegisterType<ReSpinGameStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            builder.RegisterType<ReSpinExtraWinStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            builder.RegisterType<Slot252GameStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            // Adds the begin, pre-process, process, end, recovery and retrigger respin controllers
            // and the free-spin controllers, all as ITransitionController.
            RegisterTransitionControllers(builder);

            // Provides the IMultiplierDataProvider that the spin requestor lambda below resolves.
            builder.RegisterType<NullMultiplierDataProvider>().As<IMultiplierDataProvider>().InstancePerLifetimeScope();
            // Built by hand rather than by reflection because the constructor also takes the plain
            // integers MachineId and -1, which the container cannot supply.
            builder.Register(c =>
                    new MultiEngineSpinRequestor(
                        c.Resolve<ISpinFacadeProvider>()
                        , c.Resolve<ICheatAreaProvider>()
                        , c.Resolve<IMultiplierDataProvider>()
                        , c.Resolve<IBetManagerProvider>()
                        , c.Resolve<IStageHolder>()
                        , c.Resolve<IMultiEngineResponseHolder>()
                        , c.Resolve<IMultiEngineReelMapping>()
                        , c.Resolve<IMultiReelEngine>()
                        , c.Resolve<IMultiEngineSlotParams>()
                        , c.Resolve<IResponseProvider<SpinResponse>>()
                        , MachineId,
                        -1
                    )
            ).As<ISpinRequestor<SpinResponse>>().InstancePerLifetimeScope();
            // Slot params depend on the config loaded in the next registration and on the fake
            // reels data provider; the factory wraps the construction of Slot252SlotParams.
            builder.Register(c => PostConstructionFactory.Create(() => new Slot252SlotParams(c.Resolve<Slot252Config>(), c.Resolve<ISlot252FakeReelsDataProvider>()))).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            // Loads the machine-specific config once per lifetime scope; every
            // c.Resolve<Slot252Config>() in this module, including repeated calls inside one
            // lambda, returns this same instance.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot252Config>(MachineId)).InstancePerLifetimeScope();

            // The boolean passed to the reel engine component is fixed here and cannot come from
            // configuration.
            builder.Register(c => new MultiEngineReelEngineComponent(true)).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            // A second FooterComponent registration appears further down; for a single resolve
            // Autofac returns the later one.
            builder.RegisterType<FooterWithGameStateMachine<FooterWithTotalWinWithoutLines>>().As<FooterComponent>().InstancePerLifetimeScope();
            // Registered as its own type only, so consumers must ask for the concrete class.
            builder.RegisterType<IconModelComponentWithoutRecreation>().InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineSingleHolderLineRendererComponent>().As<LineRendererComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinsAutoSpinAnimationComponent>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
            builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

            // The regular spin animation is keyed by SpinType.Regular, which is how the
            // begin-respins controller fetches it with ResolveKeyed.
            builder.RegisterType<Slot218RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().Keyed<ISlotActionProvider>(SpinType.Regular).InstancePerLifetimeScope();
            // One registration exposes the component as FreeSpinAnimationComponent, as the
            // ISlotActionProvider keyed SpinType.ReSpin and as ISlot252SlotActionProvider, so the
            // respin pre-process and process controllers receive the same per-scope instance.
            builder.RegisterType<Slot252RespinFreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().Keyed<ISlotActionProvider>(SpinType.ReSpin).As<ISlot252SlotActionProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot223ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();

            // The registrar, reel modifier provider and factory make up the provider setup for
            // machine 252.
            builder.RegisterType<Slot252ProviderRegistrar>().As<IProviderRegistrar>().InstancePerLifetimeScope();
            builder.RegisterType<Slot252ReelModifierProvider>().As<ISlot252ReelModifierProvider>().InstancePerLifetimeScope();
            builder.RegisterType<ProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();

            builder.RegisterType<Slot252TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot252RespinAnimationController>().As<ISlot252RespinAnimationController>().InstancePerLifetimeScope();
            // The game-state-machine component reused from machine 245 serves as the
            // BaseGameLogicComponent here.
            builder.RegisterType<Slot245GameStateMachineComponent<SpinResponse>>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot252IconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot155IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            // Replaces the footer registered earlier for single resolves of FooterComponent, since
            // Autofac uses the last registration.
            builder.RegisterType<Slot137FooterComponent<Slot242Footer>>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot252FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot242IconsValueProvider>().As<ICashIconsController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot252PopupController>().As<ISlot252PopupController>().InstancePerLifetimeScope();
            // ExternallyOwned means the container will not dispose ActionLauncher instances; with
            // no scope set, each resolve creates a new one.
            builder.RegisterType<ActionLauncher>().ExternallyOwned();
            // The cash icon ids are the first tuple items of the white-pearl and giant white-pearl
            // ids, joined in that order; for example {10, 11} and {20} give {10, 11, 20}. The
            // component is limited to the single regular engine index.
            builder.Register(c => new Slot137IconsCashComponent(c.Resolve<ICashIconsController>(),
                c.Resolve<Slot252Config>().Respins.WhitePearlIconIds.Item1.ToList().Concat(c.Resolve<Slot252Config>().Respins.GiantWhitePearlIconIds.Item1.ToList()).ToArray(),
                new[] { c.Resolve<Slot252Config>().Regular.RegularEngineIndex }
            )).InstancePerLifetimeScope();
            // Each data provider is per scope, so components reading icon ids, mappings or user
            // data all see the same provider state.
            builder.RegisterType<Slot252EngineDataProvider>().As<ISlot252EngineDataProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot252FakeReelsDataProvider>().As<ISlot252FakeReelsDataProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot252IconsDataProvider>().As<ISlot252IconsDataProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot252MappingsDataProvider>().As<ISlot252MappingsDataProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot252UserDataProvider>().As<ISlot252UserDataProvider>().InstancePerLifetimeScope();
            builder.RegisterType<ConditionalWelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ConditionalRandomSlotSoundComponent>().InstancePerLifetimeScope();
            // Machine-specific conditions go through the IConditionRegistrar used by the
            // conditional sound components registered around it.
            builder.RegisterType<Slot252ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();
            builder.RegisterType<Slot137SoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot204JackpotTooltipComponent>().InstancePerLifetimeScope();

            // The sticky controller is shared by the begin, pre-process and end respin transition
            // controllers in the same scope.
            builder.RegisterType<Slot252StickyController>().As<ISlot252StickyController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot252StickyIconComponent>().InstancePerLifetimeScope();

            // Exposed under both interfaces on a single registration, so the begin-respins
            // controller (ISlot252SlotSwitcherController) and the end-respins controller
            // (ISlotSwitcherController) get the same switcher instance.
            builder.RegisterType<Slot252SlotSwitcherController>().As<ISlot252SlotSwitcherController>().As<ISlotSwitcherController>().InstancePerLifetimeScope();
            // The popup controller also acts as the respin recovery controller, sharing one
            // instance per scope.
            builder.RegisterType<Slot252EventReSpinsPopupController>().As<IReSpinsPopupController>().As<IReSpinsRecoveryController>().InstancePerLifetimeScope();
            // The switcher settings are the Switcher section of the loaded config, handed out as
            // ISlot252SlotSwitcherConfig.
            builder.Register(c => c.Resolve<Slot252Config>().Switcher).As<ISlot252SlotSwitcherConfig>().InstancePerLifetimeScope();

            // Jackpot progressive icon ids come from the icons data provider, while the component
            // also reads the config, the respin animation controller and the current response.
            builder.Register(c => new Slot252JackpotComponent(
                c.Resolve<ISlot252IconsDataProvider>().JackpotProgressiveIds,
                c.Resolve<Slot252Config>(),
                c.Resolve<ISlot252RespinAnimationController>(),
                c.Resolve<IResponseProvider<SpinResponse>>()
            )).InstancePerLifetimeScope();

            // Registered only as its concrete type, which is how the begin-respins controller
            // resolves it. It uses the sound model keyed "FreeSpinsSounds" and the regular engine
            // index from config.
            builder.Register(c => new Slot245WinLinesActionProvider(
                c.Resolve<IResponseProvider<SpinResponse>>(),
                c.Resolve<IMultiReelEngine>(),
                c.Resolve<ILineModelProvider>(),
                c.Resolve<IReelsLinesObject>(),
                c.Resolve<IMultiGameConfig>(),
                c.ResolveKeyed<IReelSoundModel>("FreeSpinsSounds"),
                c.Resolve<IEventAggregator>(),
                c.Resolve<Slot252Config>().Regular.RegularEngineIndex)
            ).InstancePerLifetimeScope();

            // One instance serves both the concrete type and ISlot137RespinCounterPanel, so every
            // respin controller updates the same counter panel, with the counter update delay read
            // from config.
            builder.Register(c => new Slot137RespinCounterPanelComponent(new Slot137RespinCounterNameConvention(),
                c.Resolve<Slot252Config>().Respins.RespinCounterUpdateDelay
            )).As<Slot137RespinCounterPanelComponent>()
            .As<ISlot137RespinCounterPanel>()
            .InstancePerLifetimeScope();

            // The reels modifier is gated by a detector composed of the free-spins and respins
            // detectors with ActiveOnAny. It gets the giant reel bounds, giant icon ids and empty
            // icon id from config and the icons provider, plus the regular reel and line counts.
            builder.Register(c => new Slot252ResponseReelsModifier(
                new CompositeActivityEngineDetector(
                    new FreeSpinsActivityEngineDetector(),
                    new ReSpinsActivityEngineDetector()
                ).ActiveOnAny(),
                c.Resolve<Slot252Config>().Respins.GiantReelBounds,
                c.Resolve<ISlot252IconsDataProvider>().GiantIconsIds,
                c.Resolve<Slot252Config>().Respins.EmptyIconId,
                c.Resolve<Slot252Config>().Regular.ReelCount,
                c.Resolve<Slot252Config>().Regular.LineCount
            )).As<IResponseModifier<SpinResponse>>()
            .InstancePerLifetimeScope();

            // The animation name "anim" and the list containing "anticipation" are passed as
            // literals together with every landed icon id.
            builder.Register(c => new LandedIconComponent(
                c.Resolve<ISlot252IconsDataProvider>().AllLandedIconsIds,
                "anim",
                new[] { "anticipation"}
        )).InstancePerLifetimeScope();

            // This landing animator and the two after it all register as ILandingAnimator, so a
            // consumer asking for the whole collection gets all three. This one targets the
            // scatter icon on the regular engine, with the count argument 3 and a five-entry array
            // that is 0 at its first and last positions.
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                new List<int>{c.Resolve<Slot252Config>().Regular.RegularEngineIndex},
                false,
                3,
                new []{0, 1, 1, 1, 0 },
                new []{ c.Resolve<Slot252Config>().Regular.ScatterIconId })
            ).As<ILandingAnimator>()
            .InstancePerLifetimeScope();

            // Same regular engine as the scatter animator, but for the small landed icon ids, with
            // count 1 and a five-entry array of all ones.
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                new List<int>{c.Resolve<Slot252Config>().Regular.RegularEngineIndex},
                false,
                1,
                new []{1, 1, 1, 1, 1 },
                c.Resolve<ISlot252IconsDataProvider>().SmallLandedIconsIds.ToArray())
            ).As<ILandingAnimator>()
            .InstancePerLifetimeScope();

            // Targets the free-spin giant engine id instead of the regular engine, with a
            // single-entry array, for the giant landed icon ids.
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                new List<int>{c.Resolve<Slot252Config>().Regular.FreeSpinGiantEngineId},
                false,
                1,
                new []{1},
                c.Resolve<ISlot252IconsDataProvider>().GiantLandedIconsIds.ToArray())
            ).As<ILandingAnimator>()
            .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Every controller here is registered as ITransitionController; the lambdas may resolve
        /// services registered later in Load, such as the win-lines provider, because they run only
        /// when resolved.
        /// </summary>
        private void RegisterTransitionControllers(ContainerBuilder builder)
        {
            // The begin-respins controller takes the regular-keyed action provider, the win-lines
            // provider, the switcher, the popup, the counter panel, the sticky and animation
            // controllers and the stage holder.
            builder.Register(c => new Slot252BeginReSpinsTransitionController(
                c.Resolve<Slot252Config>(),
                c.Resolve<ISlot252SlotSwitcherController>(),
                c.Resolve<IReSpinsPopupController>(),
                c.Resolve<ISpinStopFooter>(),
                c.ResolveKeyed<ISlotActionProvider>(SpinType.Regular),
                c.Resolve<Slot245WinLinesActionProvider>(),
                c.Resolve<ISlot137RespinCounterPanel>(),
                c.Resolve<IResponseProvider<SpinResponse>>(),
                c.Resolve<ISlot252RespinAnimationController>(),
                c.Resolve<ISlot252StickyController>(),
                c.Resolve<IStageHolder>()
            )).As<ITransitionController>().InstancePerLifetimeScope();

            // Receives the respin animation component through ISlot252SlotActionProvider, the same
            // object the process controller gets by key.
            builder.Register(c => new Slot252RespinPreProcessTransitionController(
                c.Resolve<Slot252Config>(),
                c.Resolve<ISlot252SlotActionProvider>(),
                c.Resolve<ISlot137RespinCounterPanel>(),
                c.Resolve<IResponseProvider<SpinResponse>>(),
                c.Resolve<ISlot252StickyController>(),
                c.Resolve<ISlot252RespinAnimationController>()
            )).As<ITransitionController>().InstancePerLifetimeScope();

            // Resolves the ReSpin-keyed action provider, which is the
            // Slot252RespinFreeSpinAnimationComponent instance.
            builder.Register(c => new Slot252RespinProcessTransitionController(
                c.ResolveKeyed<ISlotActionProvider>(SpinType.ReSpin)
            )).As<ITransitionController>().InstancePerLifetimeScope();

            // Resolves the switcher through the general ISlotSwitcherController interface and also
            // takes the user data provider and the event aggregator.
            builder.Register(c => new Slot252EndReSpinsTransitionController(
                c.Resolve<Slot252Config>(),
                c.Resolve<IEventAggregator>(),
                c.Resolve<ISlotSwitcherController>(),
                c.Resolve<IReSpinsPopupController>(),
                c.Resolve<ISlot137RespinCounterPanel>(),
                c.Resolve<IResponseProvider<SpinResponse>>(),
                c.Resolve<ISlot252RespinAnimationController>(),
                c.Resolve<ISlot252StickyController>(),
                c.Resolve<ISlot252UserDataProvider>(),
                c.Resolve<IStageHolder>()
            )).As<ITransitionController>().InstancePerLifetimeScope();

            // Recovery and retrigger controllers are built by reflection, so Autofac chooses the
            // constructor whose parameters it can resolve.
            builder.RegisterType<Slot252RespinsRecoveryTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot252RespinsRetriggerTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();

            // The free-spin begin, end and recovery controllers are likewise built by reflection
            // from their registered dependencies.
            builder.RegisterType<Slot252BeginFreeSpinsTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot252EndFreeSpinsTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot252FreeSpinsRecoveryTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
        }
    }
}
