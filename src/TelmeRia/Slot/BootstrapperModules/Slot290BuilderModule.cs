/*
 * Registers with Autofac the services one slot game needs: its config, the spin-request pipeline,
 * the visual components, and the workers that run during state machine transitions. The game
 * config is loaded once per lifetime scope for the current slot id, and its sections are exposed
 * under several interfaces. A spin request passes through a ModifiableSpinRequestor, which carries
 * the response modifier, and a multi-engine decorator wraps it. Workers are registered under
 * string names and action providers under a spin-type key. Transition controllers then pick
 * workers by those names and bind each one to a transition index given as a source and a target
 * state.
 */
using System.Linq;
using Autofac;
using Autofac.Core;
using Autofac.Features.AttributeFilters;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.ExtraWinsComponents.Configurations;
using TelmeRia.Shared.Popups.Paytable.Configurations;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot.Anticipation.Animation.Configurations;
using TelmeRia.Shared.Slot.Anticipation.Configs;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.Anticipation.Services;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Switcher;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot200;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot278.Animations;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic;
using TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers;
using TelmeRia.Slot.Slot.Slot280.Landing;
using TelmeRia.Slot.Slot.Slot280.Landing.Calculator;
using TelmeRia.Slot.Slot.Slot288.Animations.Worker;
using TelmeRia.Slot.Slot.Slot288.Config.Reel;
using TelmeRia.Slot.Slot.Slot290;
using TelmeRia.Slot.Slot.Slot290.Action;
using TelmeRia.Slot.Slot.Slot290.Condition;
using TelmeRia.Slot.Slot.Slot290.Config;
using TelmeRia.Slot.Slot.Slot290.Config.Anticipation;
using TelmeRia.Slot.Slot.Slot290.Config.FeatureBet;
using TelmeRia.Slot.Slot.Slot290.Config.FreeSpins;
using TelmeRia.Slot.Slot.Slot290.Config.Regular;
using TelmeRia.Slot.Slot.Slot290.Response;
using TelmeRia.Slot.Slot.Slot290.Scatter.Component;
using TelmeRia.Slot.Slot.Slot290.StateMachine;
using TelmeRia.Slot.Slot.Slot290.Worker;
using TelmeRia.Slot.Slot.Slot290.WinLineAction;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot290.Modules;
using TelmeRia.Slot.Components;
using Slots.Common.Utils;

namespace TelmeRia.Slot.BootstrapperModules
{
	/// <summary>
	/// An Autofac module. Nothing here builds objects while Load runs; each lambda and type is
	/// resolved lazily, once per lifetime scope, when something first asks for it.
	/// </summary>
	public class Slot290BuilderModule : MultiEngineComponentsBuilderModule
	{
        /// <summary>
        /// Holds the names used for worker registrations. The same constant is used both to
        /// register a worker and to resolve it, so the two strings can't drift apart.
        /// </summary>
        private class Workers
        {
            /// <summary>
            /// Also passed as the string argument of WorkerStateMachineController, together with
            /// the worker registered under this name.
            /// </summary>
            public const string InitGame = "InitGame";
            /// <summary>
            /// Names the worker that runs on the Stop to ScatterCounters transition.
            /// </summary>
            public const string ScatterWinLine = "ScatterWinLine";
            /// <summary>
            /// One worker under this name serves two transitions: Stop to EndOfFreeSpins and Stop
            /// to FreeSpin.
            /// </summary>
            public const string FreeSpinWinLine = "FreeSpinWinLine";
        }

        /// <summary>
        /// Holds the name of the stop worker, which is driven by the stop action provider and kept
        /// apart from the game-flow workers above.
        /// </summary>
        private class ActionProviders
        {
            /// <summary>
            /// The three MakeRequest to Stop transition controllers resolve this name. Because the
            /// worker is per lifetime scope, all three share one instance.
            /// </summary>
            public const string StopSlot = "StopSlot";
        }

		/// <summary>
		/// The order of registrations matters wherever several components share a service. Autofac
		/// gives a single-service resolve the last registration and gives an IEnumerable resolve
		/// all of them in order.
		/// </summary>
		protected override void Load(ContainerBuilder builder)
		{
			// Runs first so the base module's registrations exist before this method adds to or
			// overrides them.
			base.Load(builder);

			//Modules
			builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
			// This module and the extra-win state transition behavior below share the SpinResponse
			// type argument.
			builder.RegisterModule<ExtraWinModule<SpinResponse>>();
			// Adds the paytable popup services.
			builder.RegisterModule<PaytableModule>();

            // S290 modules
            builder.RegisterModule<Slot290AnticipationModule>();
            // Registers the module for scatter counters; the ScatterCounters state is the target
            // of the scatter win-line transition further down.
            builder.RegisterModule<Slot290ScatterCounterModule>();
            // Registers the free-spins logic services.
            builder.RegisterModule<Slot290FreeSpinsLogicModule>();
            // Registers the free-spins popup services.
            builder.RegisterModule<Slot290FreeSpinsPopupModule>();
            // Registers the feature bet services. Their config section comes from the FeatureBet
            // property further down.
            builder.RegisterModule<Slot290FeatureBetModule>();

            // This line and the two after it register three IStateMachineBehavior implementations.
            // A consumer that takes an IEnumerable gets all three, in this order.
            builder.RegisterType<ExtraWinStateTransitionBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            //IGameStateMachine
            builder.RegisterType<ReSpinGameStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            // If a consumer resolves a single IStateMachineBehavior, this one is returned, because
            // it is registered last.
            builder.RegisterType<Slot290StateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();

            //Config
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot290Config>(c.Resolve<ICurrentSlotIdStorage>().CurrentSlotId)).InstancePerLifetimeScope();
            // Each section is read from the one Slot290Config per scope. Every interface listed on
            // a line therefore resolves to the same section object inside a scope.
            builder.Register(c => c.Resolve<Slot290Config>().FreeSpins).AsSelf().As<ISlot290ReplaceIconsConfig>().InstancePerLifetimeScope();
            // The Regular section serves as both the landing icon config and the reel config. The
            // landing components below read their icon lists from it.
            builder.Register(c => c.Resolve<Slot290Config>().Regular).AsSelf().As<ILandingIconsConfig>().As<ISlot288ReelConfig>().InstancePerLifetimeScope();

            // One FeatureBet object answers four services: its own type and three indicator config
            // interfaces.
            builder.Register(c => c.Resolve<Slot290Config>().FeatureBet).AsSelf().As<ISlot273FeatureBetIndicatorConfig>().As<ISlot290IndicatorButtonConfig>().As<ISlot273IndicatorStatesConfig>().InstancePerLifetimeScope();
            // Registered only as its own section type, with no interface.
            builder.Register(c => c.Resolve<Slot290Config>().ScatterAnticipation).InstancePerLifetimeScope();
            // Registered only as IAnticipationConfig, so consumers can't resolve the concrete
            // section type from this registration.
            builder.Register(c => c.Resolve<Slot290Config>().Anticipation).As<IAnticipationConfig>().InstancePerLifetimeScope();

            //Commons
            builder.RegisterType<Slot290SlotParams>().InstancePerLifetimeScope();
            // IGraphicsSlotParams is built through PostConstructionFactory from a deferred resolve
            // of the Slot290SlotParams registration above.
            builder.Register(c => PostConstructionFactory.Create(() => c.Resolve<Slot290SlotParams>()))
                .As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            // The partial name Core.Conditions resolves through the enclosing TelmeRia namespace
            // to TelmeRia.Core.Conditions.
            builder.RegisterType<Slot290ConditionRegistrar>().As<Core.Conditions.IConditionRegistrar>().InstancePerLifetimeScope();

            // The spin requestor below receives this as its multiplier data provider.
            builder.RegisterType<FeatureBetMultiplierDataProvider>().As<IMultiplierDataProvider>().InstancePerLifetimeScope();
            // The spin requestor below receives this modifier through its IResponseModifier
            // argument.
            builder.RegisterType<Slot290IconsReplaceResponseModifier>().As<IResponseModifier<SpinResponse>>().InstancePerLifetimeScope();

            // Built by hand, not through automatic wiring, because the slot id is a plain value
            // read from ICurrentSlotIdStorage when the requestor is resolved. The constructor
            // arguments are positional, so their order must match the constructor.
            builder.Register(c => new ModifiableSpinRequestor(c.Resolve<ISpinFacadeProvider>(), c.Resolve<IBetManagerProvider>(), c.Resolve<IMultiplierDataProvider>(),
                    c.Resolve<ICheatAreaProvider>(), c.Resolve<ICurrentSlotIdStorage>().CurrentSlotId, c.Resolve<IResponseModifier<SpinResponse>>(), c.Resolve<Slots.Common.StagesBase.IStageHolder>()))
                .As<ISpinRequestor<SpinResponse>>()
                .InstancePerLifetimeScope();

            // Every resolve of ISpinRequestor returns a MultiEngineDecoratorSpinRequestor, and
            // that decorator gets the ModifiableSpinRequestor above as its inner requestor.
            builder.RegisterDecorator<MultiEngineDecoratorSpinRequestor, ISpinRequestor<SpinResponse>>();

            // This and the next lines register concrete types under base-class or interface
            // services. Consumers that ask for the base type get these implementations.
            builder.RegisterType<GameStateMachineAdapterComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();

            builder.RegisterType<RespinsGenericGameStateMachineAdapter<SpinResponse>>().As<IGameStateMachineAdapter>().InstancePerLifetimeScope();
            builder.RegisterType<Slot218MultiEngineRespinFreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<PortraitFooterBottomAlignedComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Components.SlotCenteringComponentLayout>().As<Components.SlotCenteringComponent>().InstancePerLifetimeScope();

            //Components
            builder.RegisterType<Slot200IconModelComponentWithoutRecreation>()
                .As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            // The range and the two integer arguments are passed by position to the icon
            // enumerator constructor.
            builder.Register(c => new Slot218MultiEngineIconEnumeratorComponent(new TelmeRia.Range(2, 12), 22, 0)).As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            // Registered as its own type only.
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            // Registered as its own type only.
            builder.RegisterType<OutOfCoinsComponent>().InstancePerLifetimeScope();
            //worker
            builder.RegisterType<FreeDoubleXpStmComponent>().InstancePerLifetimeScope();
            //Service
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>().InstancePerLifetimeScope();
            // Registered as its own type only.
            builder.RegisterType<Slot290CustomBackgroundComponent>().InstancePerLifetimeScope();

            // Takes only the ScatterAnticipation icon list and copies it into a new List.
            // Resolving it therefore depends on the landing icon config having an entry under that
            // key.
            builder.Register(c => new MultiEngineStickyIconsDrawOrderComponent(c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.ScatterAnticipation].ToList()))
                .InstancePerLifetimeScope();
            // Registered as its own type.
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            // Collects the icons of every landing type into one list with duplicates removed,
            // keeping the order of first appearance. For example, lists [a, b] and [b, c] give [a,
            // b, c].
            builder.Register(c => new LandedIconComponent(c.Resolve<ILandingIconsConfig>().LandingIcons.SelectMany(kvp => kvp.Value).Distinct().ToList(), string.Empty, new[] { "anticipation" }))
               .InstancePerLifetimeScope();
            // The landing animation component below receives this factory as its calculator
            // factory.
            builder.RegisterType<Slot280WHCalculatorFactory>().As<ISlot280LandingCalculatorFactory>().InstancePerLifetimeScope();
            // Gets the reel layout from the Regular section's DefaultReelEngine and the
            // ScatterAnticipation icons as an array. The literal flag, count and five-entry array
            // are positional constructor arguments and must keep their order.
            builder.Register(c => new Slot280LandingAnimationComponent(c.Resolve<Slot290RegularConfig>().DefaultReelEngine.GetArray(),
                                                                       false,
                                                                       c.Resolve<ISlot280LandingCalculatorFactory>(),
                                                                       c.Resolve<IMultiIconModel>(),
                                                                       3,
                                                                       new[] { 0, 3, 3, 3, 0 },
                                                                       c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.ScatterAnticipation].ToArray())
            ).As<ILandingAnimator>().InstancePerLifetimeScope();

            // Keyed by SpinType.Regular so the stop worker can select it. Its sound model is the
            // one named RegularSounds, which keeps it apart from other IReelSoundModel
            // registrations.
            builder.RegisterType<Slot290SlotStopActionProvider>().Keyed<ISlotActionProvider>(SpinType.Regular)
                .WithParameter(new ResolvedParameter((p, c) => p.ParameterType == typeof(Core.Sounds.IReelSoundModel), (p, c) => c.ResolveNamed<Core.Sounds.IReelSoundModel>("RegularSounds")))
                .InstancePerLifetimeScope();

            // The state machine controller registration resolves this worker by name as its
            // IWorker argument.
            builder.RegisterType<Slot290InitGameWorker>().Named<IWorker>(Workers.InitGame).InstancePerLifetimeScope();
            // The Stop to ScatterCounters transition controller resolves this worker by name.
            builder.RegisterType<Slot278ScatterWinLinesWorker>().Named<IWorker>(Workers.ScatterWinLine).InstancePerLifetimeScope();
            // The two free-spin stop transition controllers resolve this worker by name and share
            // the one instance in the scope.
            builder.RegisterType<Slot278FreeSpinsWinLinesWorker>().Named<IWorker>(Workers.FreeSpinWinLine).InstancePerLifetimeScope();
            // The stop worker is resolved by the ActionProviders key, not a Workers key. Its
            // ISlotActionProvider constructor argument is filled with the provider keyed under
            // SpinType.Regular, so it always gets Slot290SlotStopActionProvider and not some other
            // registered provider.
            builder.RegisterType<Slot288SlotStopWorker>()
               .Named<IWorker>(ActionProviders.StopSlot)
               .WithParameter(new ResolvedParameter(
                   (p, c) => p.ParameterType == typeof(ISlotActionProvider),
                   (p, c) => c.ResolveKeyed<ISlotActionProvider>(SpinType.Regular)))
               .InstancePerLifetimeScope();

            //State machine controller
            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(new ResolvedParameter((p, c) => p.ParameterType == typeof(IWorker), (p, c) => c.ResolveNamed<IWorker>(Workers.InitGame)))
                .WithParameter(TypedParameter.From(Workers.InitGame))
                .InstancePerLifetimeScope();
            //State mahine transition controller
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(new ResolvedParameter((p, c) => p.ParameterType == typeof(IWorker), (p, c) => c.ResolveNamed<IWorker>(ActionProviders.StopSlot)))
                .WithParameter(new TypedParameter(typeof(TransitionIndex), TransitionIndex.FromType<MakeRequestToStopRegularSpin<SpinResponse>>("MakeRequest", "Stop")))
                .InstancePerLifetimeScope();
            // Uses the same stop worker as the regular-spin stop transition, but is bound to the
            // scatter stop transition.
            builder.RegisterType<WorkerTransitionController>()
               .As<ITransitionController>()
               .WithParameter(new ResolvedParameter((p, c) => p.ParameterType == typeof(IWorker), (p, c) => c.ResolveNamed<IWorker>(ActionProviders.StopSlot)))
               .WithParameter(new TypedParameter(typeof(TransitionIndex), TransitionIndex.FromType<MakeRequestToStopScatter<SpinResponse>>("MakeRequest", "Stop")))
               .InstancePerLifetimeScope();
            // The third controller that shares the stop worker, bound here to the free-spin stop
            // transition.
            builder.RegisterType<WorkerTransitionController>()
               .As<ITransitionController>()
               .WithParameter(new ResolvedParameter((p, c) => p.ParameterType == typeof(IWorker), (p, c) => c.ResolveNamed<IWorker>(ActionProviders.StopSlot)))
               .WithParameter(new TypedParameter(typeof(TransitionIndex), TransitionIndex.FromType<MakeRequestToStopFreeSpin<SpinResponse>>("MakeRequest", "Stop")))
               .InstancePerLifetimeScope();

            // The Stop to ScatterCounters step is a ConditionalResponseTransition, and this
            // controller attaches the scatter win-line worker to it.
            builder.RegisterType<WorkerTransitionController>()
               .As<ITransitionController>()
               .WithParameter(new ResolvedParameter((p, c) => p.ParameterType == typeof(IWorker), (p, c) => c.ResolveNamed<IWorker>(Workers.ScatterWinLine)))
               .WithParameter(new TypedParameter(typeof(TransitionIndex), TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("Stop", "ScatterCounters")))
               .InstancePerLifetimeScope();
            // Attaches the free-spin win-line worker when free spins end.
            builder.RegisterType<WorkerTransitionController>()
               .As<ITransitionController>()
               .WithParameter(new ResolvedParameter((p, c) => p.ParameterType == typeof(IWorker), (p, c) => c.ResolveNamed<IWorker>(Workers.FreeSpinWinLine)))
               .WithParameter(new TypedParameter(typeof(TransitionIndex), TransitionIndex.FromType<StopToEndFreeSpin<SpinResponse>>("Stop", "EndOfFreeSpins")))
               .InstancePerLifetimeScope();
            // Attaches the same free-spin win-line worker when a free spin follows another, so
            // both free-spin paths run one worker instance.
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(new ResolvedParameter((p, c) => p.ParameterType == typeof(IWorker), (p, c) => c.ResolveNamed<IWorker>(Workers.FreeSpinWinLine)))
                .WithParameter(new TypedParameter(typeof(TransitionIndex), TransitionIndex.FromType<StopToFreeSpin<SpinResponse>>("Stop", "FreeSpin")))
                .InstancePerLifetimeScope();

            // One of two registrations for ISlotActionProvider<WinLineActionType>. This one is
            // given the RegularSounds sound model.
            builder.RegisterType<Slot290ScatterWinLineActionProvider>()
                .As<ISlotActionProvider<WinLineActionType>>()
                .WithParameter(new ResolvedParameter((p, c) => p.ParameterType == typeof(Core.Sounds.IReelSoundModel), (p, c) => c.ResolveNamed<Core.Sounds.IReelSoundModel>("RegularSounds")))
                .InstancePerLifetimeScope();
            // Registered last, so it wins when a single provider is resolved; an IEnumerable gets
            // both. TypedParameter.From(0) supplies 0 for the int constructor argument, and the
            // sound model is the one named FreeSpinsSounds.
            builder.RegisterType<Slot278FreeSpinWinLineActionProvider>()
                .As<ISlotActionProvider<WinLineActionType>>()
                .WithParameter(TypedParameter.From(0))
                .WithParameter(new ResolvedParameter((p, c) => p.ParameterType == typeof(Core.Sounds.IReelSoundModel), (p, c) => c.ResolveNamed<Core.Sounds.IReelSoundModel>("FreeSpinsSounds")))
                .InstancePerLifetimeScope();
        }
    }
}
