/*
 * Configures the Autofac container for slot machine 260 on top of the dynamic game-state-machine
 * base module. Load first runs the base registrations, then adds shared modules, per-scope
 * component types, and factory lambdas. The lambdas pull values from the machine's custom config,
 * slot params and other services. The last steps register state controllers and then transition
 * controllers. Several transition controllers are registered under a string name so that
 * ReferenceTransitionController registrations can receive those same instances for further
 * transitions. Nearly every registration is InstancePerLifetimeScope, so components resolved
 * within one scope share a single instance.
 */
using System.Linq;
using Autofac;
using Autofac.Core;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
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
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.Slot260;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot256.WinLines;
using TelmeRia.Slot.Slot.Slot260;
using TelmeRia.Slot.Slot.Slot260.Anticipation;
using TelmeRia.Slot.Slot.Slot260.Conditions;
using TelmeRia.Slot.Slot.Slot260.ExplosiveIcons;
using TelmeRia.Slot.Slot.Slot260.FooterEventSender;
using TelmeRia.Slot.Slot.Slot260.FreeSpinAnimation;
using TelmeRia.Slot.Slot.Slot260.StateControllers;
using TelmeRia.Slot.Slot.Slot260.StateMachine;
using TelmeRia.Slot.Slot.Slot260.TotalWin;
using TelmeRia.Slot.Slot.Slot260.TransitionControllers;
using TelmeRia.Slot.Slot.Slot260.TransitionControllers.FreeSpins;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using ReelsEngine;
using Slots.Common.StagesBase;
using Slots.Common.Utils;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot260BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <summary>
        /// Service names used to publish two transition controllers a second time as
        /// TransitionControllerBase, so the keyed ResolvedParameter lookups below can find them.
        /// </summary>
        private const string RegularStop = "RegularStop";
        private const string StickIconsToScatter = "StickIconsToScatter";
        
        /// <summary>
        /// Passed both to the config loader and to the spin requestor, so the custom config and
        /// spin requests use the same machine number.
        /// </summary>
        private int MachineId => 260;

        /// <summary>
        /// Registration order matters here: when several registrations expose the same service,
        /// Autofac resolves a single instance from the last one and enumerates collections in
        /// registration order.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so that, for any service the base module also registers, the
            // registrations below come later and win single-service resolution.
            base.Load(builder);
            builder.RegisterModule<AnticipationModule>();
            builder.RegisterModule(new ExtraWinStateBehaviorModule<SpinResponse>());
            builder.RegisterModule(new GenericGameStateMachineModule<SpinResponse>());
            // Types given an .As<T>() are resolvable only through T, not through their concrete
            // type; types without one are resolvable only as themselves.
            builder.RegisterType<NewGameStateMachineAdapterComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260GameStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();
            builder.RegisterType<FooterWithGameStateMachine<FooterWithTotalWinWithoutLines>>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<AnticipatorsActivatorComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<PopupEventSenderComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<StartSlotPopupComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260ExplosionChainFinder>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260InfoTooltipComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260StickyIconsController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260ExplosiveFeatureProvider>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260ExplosiveIconsController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260DynamicIconsController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260StickyComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260ScatterAnimationComponent>()
                .As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260SlotParams>()
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();
            builder.RegisterType<ReverseDynamicIconModifier<SpinResponse>>()
                .As<IResponseModifier<SpinResponse>>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260ExplosiveIconsController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260ConditionRegistrar>()
                .As<TelmeRia.Core.Conditions.IConditionRegistrar>()
                .InstancePerLifetimeScope();
            builder.RegisterType<OnePerReelCalculator>()
                .As<IAnticipatorCalculator>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260FreeSpinAnimationController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260FooterEventSenderComponent>()
                .As<FooterEventSenderComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260TotalWinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260ChangeBetTooltipComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260ExplosiveIconMovementController>()
                .InstancePerLifetimeScope();
            // The sound model is taken from the registration keyed "FreeSpinsSounds" rather than a
            // default IReelSoundModel.
            builder.RegisterType<Slot260FreeSpinLineActionProvider>()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("FreeSpinsSounds"))
                .As<ISlotActionProvider<WinLineActionType>>()
                .InstancePerLifetimeScope();
            // TypedParameter matches constructor parameters by type, so every bool parameter of
            // ReelEngineComponent receives true.
            builder.RegisterType<ReelEngineComponent>()
                .WithParameter(TypedParameter.From(true))
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();
            // Select pairs each string with its index, giving positional arguments: "bg" at
            // position 0, "bg_0" at 1, "bg_1" at 2, and the last array entry at 3. Reordering the
            // array reorders the constructor arguments.
            builder.RegisterType<CustomBackgroundComponent>()
                .WithParameters(new [] {"bg", "bg_0", "bg_1", ""}.Select((i, index) => new PositionalParameter(index, i)))
                .InstancePerLifetimeScope();
            // The config is loaded once per lifetime scope, and the single instance is exposed as
            // itself and as five interfaces. Resolving any of ILandingIconsConfig,
            // IAnticipationConfig or the two Slot260 interfaces in a scope yields that same loaded
            // object.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot260Config>(MachineId))
                .AsSelf()
                .As<ICustomGameConfig>()
                .As<ILandingIconsConfig>()
                .As<IAnticipationConfig>()
                .As<ISlot260RegularConfig>()
                .As<ISlot260ExplosiveIconsConfig>()
                .InstancePerLifetimeScope();
            builder.Register(c => new AlternativeAutoSpinsSoundComponent("free_spins_bg", "reels_spin_1"))
                .InstancePerLifetimeScope();
            // Flattens every value list of the LandingIcons map into one list without repeats. For
            // example, entries {a: [13, 2], b: [13]} produce [13, 2]. The two strings are passed
            // unchanged after the list.
            builder.Register(c => new LandedIconComponent(
                    c.Resolve<ILandingIconsConfig>()
                        .LandingIcons
                        .SelectMany(kvp => kvp.Value)
                        .Distinct()
                        .ToList(), "anim", "anticipation"))
                .InstancePerLifetimeScope();
            // The literal arguments go straight to the constructor. This registration supplies the
            // ILandingAnimator service.
            builder.Register(c => new ParametricSingleLandingAnimationComponent<ParametricLandingAnimator>(
                            false,
                            3,
                            new []{0, 1, 1, 1, 0},
                            new []{13}))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            // The requestor is built explicitly so MachineId can be injected alongside the
            // resolved services. In this module the IResponseModifier<SpinResponse> it receives is
            // registered as ReverseDynamicIconModifier.
            builder.Register(c => new ModifiableSpinRequestor(c.Resolve<ISpinFacadeProvider>(),
                    c.Resolve<IBetManagerProvider>(),
                    c.Resolve<IMultiplierDataProvider>(),
                    c.Resolve<ICheatAreaProvider>(),
                    MachineId,
                    c.Resolve<IResponseModifier<SpinResponse>>(),
                    c.Resolve<IStageHolder>()))
                .As<ISpinRequestor<SpinResponse>>()
                .InstancePerLifetimeScope();
            // EmptyIconId comes from the scope's Slot260Config through ISlot260RegularConfig, so
            // the movement controller and the config agree on that icon id.
            builder.Register(c => new ReelsAreaIconMovementController(c.Resolve<IFramePulse>(), c.Resolve<IReelEngine>(), c.Resolve<ISlotSceneProvider>(), "anim_icons_feature", c.Resolve<ISlot260RegularConfig>().EmptyIconId))
                .As<IIconMovementController>()
                .InstancePerLifetimeScope();
            builder.Register(c =>
                    new Slot260AnticipatorFactory(c.Resolve<IReelEngine>(),
                        c.Resolve<ISlotSceneProvider>(),
                        c.Resolve<SlotUiControlFactory>()))
                .As<IReelAnticipatorFactory>()
                .InstancePerLifetimeScope();
            // Publishes the config's AnticipationCalculatorConfig property as its own service. It
            // is read from the per-scope Slot260Config, so it changes only when a new config is
            // loaded in a new scope.
            builder.Register(c => c.Resolve<Slot260Config>().AnticipationCalculatorConfig)
                .InstancePerLifetimeScope();
            // Scatter icons come from IGraphicsSlotParams, which this module maps to
            // Slot260SlotParams, and are converted to their IconIndex values. The calculator
            // resolves to OnePerReelCalculator as registered above.
            builder.Register(c => new AnticipationController(
                    c.Resolve<IGraphicsSlotParams>().ScatterIcons.ToConvertedList(i => i.IconIndex),
                    c.Resolve<IAnticipatorCalculator>(),
                    c.Resolve<IAnticipationProvider>()))
                .As<IAnticipationController>()
                .InstancePerLifetimeScope();
            // State controllers are registered before transition controllers. Each group is
            // enumerated as IStateMachineStateController or ITransitionController in the order
            // registered.
            RegisterStateControllers(builder);
            RegisterTransitionControllers(builder);
        }

        /// <summary>
        /// Every registration here adds to the ITransitionController collection. The regular-stop
        /// and stick-icons controllers are also named so that ReferenceTransitionController entries
        /// can be built around them.
        /// </summary>
        private void RegisterTransitionControllers(ContainerBuilder builder)
        {
            builder.RegisterType<Slot260BeginFreeSpinsTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            // Uses the free-spins keyed sound model, while the regular-stop controller below uses
            // the "RegularSounds" key.
            builder.RegisterType<Slot260FreeSpinsStopTransitionController>()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("FreeSpinsSounds"))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260EndFreeSpinTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            // One registration with two services: within a scope, the instance in the
            // ITransitionController collection and the one resolved by the RegularStop name are
            // the same object.
            builder.RegisterType<Slot260RegularStopTransitionController>()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"))
                .As<ITransitionController>()
                .Named<TransitionControllerBase>(RegularStop)
                .InstancePerLifetimeScope();
            // Receives the RegularStop-named controller through a keyed parameter and a
            // TransitionIndex for MakeRequestToStopScatter between "MakeRequest" and "Stop". The
            // named registration must exist for this parameter to resolve.
            builder.RegisterType<ReferenceTransitionController>()
                .WithParameter(ResolvedParameter.ForKeyed<TransitionControllerBase>(RegularStop))
                .WithParameter(
                    TypedParameter.From(
                        TransitionIndex.FromType<MakeRequestToStopScatter<SpinResponse>>("MakeRequest", "Stop")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260WildDeleteToMakeRequest>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            // Named like the regular-stop controller, so the three ReferenceTransitionController
            // entries that follow share this one instance within a scope.
            builder.RegisterType<Slot260StickIconsToScatterTransitionController>()
                .As<ITransitionController>()
                .Named<TransitionControllerBase>(StickIconsToScatter)
                .InstancePerLifetimeScope();
            // The next three registrations differ only in the first TransitionIndex string
            // ("MegaWin", "BigWin", "Explosion"), each paired with "Scatter" on StopToScatter. All
            // three receive the StickIconsToScatter-named controller.
            builder.RegisterType<ReferenceTransitionController>()
                .WithParameter(ResolvedParameter.ForKeyed<TransitionControllerBase>(StickIconsToScatter))
                .WithParameter(
                    TypedParameter.From(
                        TransitionIndex.FromType<StopToScatter<SpinResponse>>("MegaWin", "Scatter")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<ReferenceTransitionController>()
                .WithParameter(ResolvedParameter.ForKeyed<TransitionControllerBase>(StickIconsToScatter))
                .WithParameter(
                    TypedParameter.From(
                        TransitionIndex.FromType<StopToScatter<SpinResponse>>("BigWin", "Scatter")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<ReferenceTransitionController>()
                .WithParameter(ResolvedParameter.ForKeyed<TransitionControllerBase>(StickIconsToScatter))
                .WithParameter(
                    TypedParameter.From(
                        TransitionIndex.FromType<StopToScatter<SpinResponse>>("Explosion", "Scatter")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Each controller is added to the IStateMachineStateController collection. There are no
        /// names or parameters, so consumers see them only through that collection, in this order.
        /// </summary>
        private void RegisterStateControllers(ContainerBuilder builder)
        {
            builder.RegisterType<Slot260ExplosionStateController>()
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260StickIconsStateController>()
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260DeleteWildsStateController>()
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot260MakeRequestStateController>()
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
        }
    }
}
