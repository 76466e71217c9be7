/*
 * Sets up an Autofac module that wires the Slot277 free-spins mode into the container. Load first
 * registers the leaf workers. It then combines them into keyed composite and conditional workers
 * and binds each composite to a state or transition controller by key. After that it registers the
 * end-of-free-spins controllers, and finally the line-action factories, state machine behavior,
 * top panel parts and components. The private string fields are the keys shared by each keyed
 * registration and its ResolveNamed or ResolvedParameter lookup. Autofac resolves lazily, so the
 * order of the Register calls does not set construction order.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.StateMachineControllers;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Slot.Slot119.Animations;
using TelmeRia.Slot.Slot.Slot277.FreeSpins;
using TelmeRia.Slot.Slot.Slot277.FreeSpins.Workers;
using TelmeRia.Slot.Slot.Slot277.Icons;
using TelmeRia.Slot.Slot.Slot277.ScatterGame.Workers;
using TelmeRia.Slot.Slot.Slot277.Sound;
using TelmeRia.Slot.Slot.Slot277.StateMachine;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot277.Modules
{
    /// <summary>
    /// Autofac calls Load once when this module is added to a ContainerBuilder.
    /// </summary>
    public class Slot277FreeSpinsModule : Autofac.Module
    {
        /// <summary>
        /// These are the keys for keyed registrations. One key can label several service types:
        /// this one names an ISlotActionProvider, a WinLineActionFactory and a
        /// Slot277WinLineFreeSpinsWorker. Autofac keeps them apart because a keyed lookup matches
        /// both type and name.
        /// </summary>
        private string FreeSpinsLineActionFactory = "FreeSpinsLineActionFactory";
        private string FreeSpinsBoxesLineActionFactory = "FreeSpinsBoxesLineActionFactory";
        /// <summary>
        /// These are the keys for the composite workers that RegisterNamedWorkers registers as
        /// IWorker and RegisterFreeSpinsStates hands to the state controllers. Both sides read the
        /// same field, so changing a value renames both together.
        /// </summary>
        private string WinsStateWorker = "WinsStateWorker";
        private string SpinsStateWorker = "SpinsStateWorker";
        private string WildsStateWorker = "WildsStateWorker";
        private string BoxesStateWorker = "BoxesStateWorker";
        private string FreeSpinsRecoveryStateWorker = "FreeSpinsRecoveryStateWorker";
        private string UpdateFreeSpinsStateWorker = "UpdateFreeSpinsStateWorker";
        private string ResetFreeSpinsStateWorker = "ResetFreeSpinsStateWorker";
        private string BeginFreeSpinsStateWorker = "BeginFreeSpinsStateWorker";
        /// <summary>
        /// This is the key of the conditional win-line worker that all three transitions in
        /// RegisterFreeSpinsTransitions run.
        /// </summary>
        private string WinLineOnFreeSpinsWorker = "WinLineOnFreeSpinsWorker";

        protected override void Load(ContainerBuilder builder)
        {
            // Each helper only adds registrations, so the calls could run in any order without
            // changing what gets resolved.
            RegisterWorkers(builder);
            RegisterNamedWorkers(builder);
            RegisterFreeSpinsStates(builder);
            RegisterFreeSpinsTransitions(builder);
            RegisterEndFreeSpinsPopupControllers(builder);

            // The lambda resolves the line-animation provider by key at resolve time and passes
            // its GetArray() result to the factory. The provider registered just below fills that
            // key, and Slot277WinLineFreeSpinsWorker receives this factory through the same key.
            builder.Register(c => new WinLineActionFactory(c.ResolveNamed<ISlotActionProvider<WinLineActionType>>(FreeSpinsLineActionFactory).GetArray())).Named<WinLineActionFactory>(FreeSpinsLineActionFactory).InstancePerLifetimeScope();
            // The provider gets the IReelSoundModel keyed "FreeSpinsSounds" for its sound-model
            // parameter, and its other constructor parameters are resolved by type.
            builder.RegisterType<Slot277FreeSpinLineAnimationProvider>()
           .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("FreeSpinsSounds"))
           .Named<ISlotActionProvider<WinLineActionType>>(FreeSpinsLineActionFactory)
           .InstancePerLifetimeScope();

            // This follows the same pattern as the regular line factory but uses the boxes key, so
            // two WinLineActionFactory registrations exist side by side.
            builder.Register(c => new WinLineActionFactory(c.ResolveNamed<ISlotActionProvider<WinLineActionType>>(FreeSpinsBoxesLineActionFactory).GetArray())).Named<WinLineActionFactory>(FreeSpinsBoxesLineActionFactory).InstancePerLifetimeScope();
            builder.RegisterType<Slot277FreeSpinBoxesLineAnimationProvider>()
           .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("FreeSpinsSounds"))
           .Named<ISlotActionProvider<WinLineActionType>>(FreeSpinsBoxesLineActionFactory)
           .InstancePerLifetimeScope();

            builder.RegisterType<Slot277FreeSpinStateMachineBehavior<SpinResponse>>()
           .As<IStateMachineBehavior>()
           .InstancePerLifetimeScope();

            // Any consumer that asks for FreeSpinAnimationComponent receives a
            // Slot119FreeSpinsAnimationComponent.
            builder.RegisterType<Slot119FreeSpinsAnimationComponent>()
           .As<FreeSpinAnimationComponent>()
           .InstancePerLifetimeScope();


            // No lifetime is given, so Autofac creates a new instance on each resolution.
            // ExternallyOwned keeps the container from disposing it when the scope ends, so
            // whoever holds it owns its cleanup. Slot277IconsCashComponent below receives its own
            // instance this way.
            builder.RegisterType<Slot277CashIconsController>()
           .As<ICashIconsController>()
           .ExternallyOwned();


            // These types are registered only as their concrete classes, so consumers must request
            // the class itself, and each gets one instance per lifetime scope.
            builder.RegisterType<Slot277EndFreeSpinDataProvider>()
           .InstancePerLifetimeScope();

            builder.RegisterType<Slot277FreeSpinsTopPanelScreen>()
           .InstancePerLifetimeScope();

            builder.RegisterType<Slot277FreeSpinsTopPanelDataProvider>()
           .InstancePerLifetimeScope();

            builder.RegisterType<Slot277FreeSpinsTopPanelController>()
           .InstancePerLifetimeScope();

            builder.RegisterType<Slot277FreeSpinsModeComponent>()
           .InstancePerLifetimeScope();



            // The condition is looked up by the name "OnStartCondition" each time the component is
            // built, which is once per scope.
            builder.Register(c => new AverageBetRecoveryComponent(
                c.Resolve<IAverageBetController>(),
                c.Resolve<IEventAggregator>(),
                c.Resolve<IConditionProvider>().GetCondition<ICondition>("OnStartCondition"))
            ).InstancePerLifetimeScope();

            // The two string arguments go straight into the sound component, so the container does
            // not check them.
            builder.Register(c => new Slot277SoundComponent(
            c.Resolve<IGameStateMachine<SpinResponse>>(),
            "free_spins_bg",
            "reels_spin_1"))
            .InstancePerLifetimeScope();


            // The config's BoxesIndexes is passed as it is, while its single EngineIndex is
            // wrapped in a one-element array: with EngineIndex 2 the component receives {2}. The
            // config is resolved twice inside the lambda.
            builder.Register(c => new Slot277IconsCashComponent(
                c.Resolve<IMultiIconModel>(),
                c.Resolve<IMultiReelEngine>(),
                c.Resolve<ICashIconsController>(),
                c.Resolve<IConditionProvider>(),
                c.Resolve<IGameStateMachine<SpinResponse>>(),
                c.Resolve<IResponseProvider<SpinResponse>>(),
                c.Resolve<IAverageBetDataProvider>(),
                c.Resolve<Slot277FreeSpinsConfig>().BoxesIndexes,
                new[] { c.Resolve<Slot277FreeSpinsConfig>().EngineIndex }))
            .InstancePerLifetimeScope();
        }

        /// <summary>
        /// This adds eight WorkerStateMachineController registrations for
        /// IStateMachineStateController, each pairing a keyed composite worker with a state name.
        /// Autofac keeps all of them, so resolving IEnumerable&lt;IStateMachineStateController&gt;
        /// yields every one, while a single Resolve returns only the last registered.
        /// </summary>
        private void RegisterFreeSpinsStates(ContainerBuilder builder)
        {
            // TypedParameter.From supplies the state name by type, so it fills the controller's
            // string constructor parameter. The worker comes from the BoxesStateWorker key.
            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(BoxesStateWorker))
                .WithParameter(TypedParameter.From("BoxesFreeSpins"))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(SpinsStateWorker))
                .WithParameter(TypedParameter.From("SpinsFreeSpins"))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(WildsStateWorker))
                .WithParameter(TypedParameter.From("WildsFreeSpins"))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(WinsStateWorker))
                .WithParameter(TypedParameter.From("WinsFreeSpins"))
                .InstancePerLifetimeScope();

            // The recovery state runs the recovery composite, which puts the bet update ahead of
            // the top-panel update workers.
            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(FreeSpinsRecoveryStateWorker))
                .WithParameter(TypedParameter.From("FreeSpinRecovery"))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(UpdateFreeSpinsStateWorker))
                .WithParameter(TypedParameter.From("UpdateFreeSpins"))
                .InstancePerLifetimeScope();


            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(ResetFreeSpinsStateWorker))
                .WithParameter(TypedParameter.From("ResetFreeSpins"))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(BeginFreeSpinsStateWorker))
                .WithParameter(TypedParameter.From("BeginFreeSpins"))
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// The two end state controllers take their end controllers by the keys "EndOfFreeSpins"
        /// and "EndOfSuperFreeSpins", the same strings used as transition targets below. They also
        /// join the IStateMachineStateController collection.
        /// </summary>
        private void RegisterEndFreeSpinsPopupControllers(ContainerBuilder builder)
        {
            builder.RegisterType<FreeSpinEndStateController>()
           .WithParameter(ResolvedParameter.ForNamed<IFreeSpinsEndController>("EndOfFreeSpins"))
           .As<IStateMachineStateController>()
           .InstancePerLifetimeScope();

            builder.RegisterType<Slot277SuperFreeSpinEndStateController>()
           .WithParameter(ResolvedParameter.ForNamed<IFreeSpinsEndController>("EndOfSuperFreeSpins"))
           .As<IStateMachineStateController>()
           .InstancePerLifetimeScope();

            // The end and popup controllers use the default per-dependency lifetime and are
            // ExternallyOwned. Each injection therefore gets a fresh object that the container
            // never disposes.
            builder.RegisterType<Slot277FreeSpinsEndController>()
           .Named<IFreeSpinsEndController>("EndOfFreeSpins")
           .ExternallyOwned();

            builder.RegisterType<Slot277SuperFreeSpinsEndController>()
           .Named<IFreeSpinsEndController>("EndOfSuperFreeSpins")
           .ExternallyOwned();

            builder.RegisterType<Slot277FreeSpinsEndPopupController>()
           .ExternallyOwned();

            builder.RegisterType<FreeSpinsEndPopupController>()
           .ExternallyOwned();
        }



        /// <summary>
        /// Three transitions leave "UpdateFreeSpins", going to "FreeSpin", "EndOfFreeSpins" and
        /// "EndOfSuperFreeSpins". Each controller runs the worker keyed WinLineOnFreeSpinsWorker,
        /// and because that worker is per-scope, all three share one ConditionalWorker instance.
        /// </summary>
        private void RegisterFreeSpinsTransitions(ContainerBuilder builder)
        {


            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
              .WithParameter(ResolvedParameter.ForNamed<IWorker>(WinLineOnFreeSpinsWorker))
              .WithParameter(TypedParameter.From(TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("UpdateFreeSpins", "FreeSpin")))
              .InstancePerLifetimeScope();

            // This index uses StopToEndFreeSpin instead of ConditionalResponseTransition. The
            // transition type is part of the TransitionIndex, so the type argument must match the
            // transition actually placed between these states.
            builder.RegisterType<WorkerTransitionController>()
              .As<ITransitionController>()
              .WithParameter(ResolvedParameter.ForNamed<IWorker>(WinLineOnFreeSpinsWorker))
              .WithParameter(TypedParameter.From(TransitionIndex.FromType<StopToEndFreeSpin<SpinResponse>>("UpdateFreeSpins", "EndOfFreeSpins")))
              .InstancePerLifetimeScope();

            builder.RegisterType<WorkerTransitionController>()
             .As<ITransitionController>()
             .WithParameter(ResolvedParameter.ForNamed<IWorker>(WinLineOnFreeSpinsWorker))
             .WithParameter(TypedParameter.From(TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("UpdateFreeSpins", "EndOfSuperFreeSpins")))
             .InstancePerLifetimeScope();


        }

        /// <summary>
        /// Each leaf worker gets one instance per lifetime scope. A worker that appears in several
        /// composites, such as Slot277UpdateTopPanelCounterWorker, is therefore the same object in
        /// each.
        /// </summary>
        private void RegisterWorkers(ContainerBuilder builder)
        {
            builder.RegisterType<Slot277RandomReelSetWorker>()
               .InstancePerLifetimeScope();


            builder.RegisterType<Slot277ResetTopPanelWorker>()
               .InstancePerLifetimeScope();

            builder.RegisterType<Slot277AccelerateEventWorker>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot277UpdateFakeReelsWorker>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot277ResetTopPanelAmountWorker>()
               .InstancePerLifetimeScope();

            builder.RegisterType<Slot277WildsAddedAnimationWorker>()
               .InstancePerLifetimeScope();

            builder.RegisterType<Slot277UpdateTopPanelAmountWorker>()
               .InstancePerLifetimeScope();

            builder.RegisterType<Slot277UpdateTopPanelCounterWorker>()
               .InstancePerLifetimeScope();

            builder.RegisterType<Slot277UpdateTopPanelTotalBetWorker>()
               .InstancePerLifetimeScope();

            builder.RegisterType<Slot277SuperWildsAddedAnimationWorker>()
               .InstancePerLifetimeScope();

            builder.RegisterType<Slot277UpdateTopPanelMultiplierWorker>()
               .InstancePerLifetimeScope();

            builder.RegisterType<Slot277UpdateTopPanelWinsCounterWorker>()
               .InstancePerLifetimeScope();

            builder.RegisterType<Slot277UpdateTopPanelWildsCounterWorker>()
               .InstancePerLifetimeScope();

            // There are two registrations of the same worker class, told apart by key. Each
            // receives the WinLineActionFactory under its own key, so the regular and boxes
            // workers draw actions from different providers.
            builder.RegisterType<Slot277WinLineFreeSpinsWorker>()
              .WithParameter(ResolvedParameter.ForNamed<WinLineActionFactory>(FreeSpinsLineActionFactory))
              .Named<Slot277WinLineFreeSpinsWorker>(FreeSpinsLineActionFactory)
              .InstancePerLifetimeScope();

            builder.RegisterType<Slot277WinLineFreeSpinsWorker>()
              .WithParameter(ResolvedParameter.ForNamed<WinLineActionFactory>(FreeSpinsBoxesLineActionFactory))
              .Named<Slot277WinLineFreeSpinsWorker>(FreeSpinsBoxesLineActionFactory)
              .InstancePerLifetimeScope();

        }

        /// <summary>
        /// These are the IWorker objects that the state and transition controllers look up by key,
        /// built from the leaf workers registered in RegisterWorkers.
        /// </summary>
        private void RegisterNamedWorkers(ContainerBuilder builder)
        {
            // The boxes win-line worker is the first argument and the regular one the second. The
            // condition named "IsBoxesFreeSpinsResponseWrapped", fetched through
            // IConditionProvider, decides between them.
            builder.Register(c => new ConditionalWorker(
                c.ResolveNamed<Slot277WinLineFreeSpinsWorker>(FreeSpinsBoxesLineActionFactory),
                c.ResolveNamed<Slot277WinLineFreeSpinsWorker>(FreeSpinsLineActionFactory),
                c.Resolve<IConditionProvider>(),
                "IsBoxesFreeSpinsResponseWrapped"))
            .Named<IWorker>(WinLineOnFreeSpinsWorker)
            .InstancePerLifetimeScope();


            // The workers reach CompositeSequenceWorker in the order listed, so reordering the
            // arguments changes their order inside the composite.
            builder.Register(c => new CompositeSequenceWorker(
                c.Resolve<Slot277RandomReelSetWorker>(),
                c.Resolve<Slot277ResetTopPanelWorker>(),
                c.Resolve<Slot277UpdateTopPanelTotalBetWorker>()))
            .Named<IWorker>(BeginFreeSpinsStateWorker)
            .InstancePerLifetimeScope();

            builder.Register(c => new CompositeSequenceWorker(
                  c.Resolve<Slot277ResetTopPanelAmountWorker>(),
                  c.Resolve<Slot277AccelerateEventWorker>()))
              .Named<IWorker>(ResetFreeSpinsStateWorker)
              .InstancePerLifetimeScope();


            // The update-state composite pairs the top-panel amount update with the fake-reels
            // update.
            builder.Register(c => new CompositeSequenceWorker(
                  c.Resolve<Slot277UpdateTopPanelAmountWorker>(),
                  c.Resolve<Slot277UpdateFakeReelsWorker>()))
              .Named<IWorker>(UpdateFreeSpinsStateWorker)
              .InstancePerLifetimeScope();

            // The recovery composite lists six workers, starting with Slot277UpdateBetWorker and
            // then the top-panel workers that the other states also use.
            builder.Register(c => new CompositeSequenceWorker(
                c.Resolve<Slot277UpdateBetWorker>(),
                c.Resolve<Slot277ResetTopPanelAmountWorker>(),
                c.Resolve<Slot277UpdateTopPanelCounterWorker>(),
                c.Resolve<Slot277UpdateTopPanelMultiplierWorker>(),
                c.Resolve<Slot277UpdateTopPanelTotalBetWorker>(),
                c.Resolve<Slot277UpdateTopPanelWildsCounterWorker>()))
              .Named<IWorker>(FreeSpinsRecoveryStateWorker)
              .InstancePerLifetimeScope();

            // The wins composite shares the multiplier worker instance with the spins and recovery
            // composites within a scope.
            builder.Register(c => new CompositeSequenceWorker(
                 c.Resolve<Slot277UpdateTopPanelWinsCounterWorker>(),
                c.Resolve<Slot277UpdateTopPanelMultiplierWorker>()))
              .Named<IWorker>(WinsStateWorker)
              .InstancePerLifetimeScope();

            // The inner ConditionalWorker is created with new inside the lambda, so it is not a
            // container registration of its own and is built once per scope along with this
            // composite. It chooses between the super and regular wilds animation workers by the
            // condition "IsSuperFreeSpins".
            builder.Register(c => new CompositeSequenceWorker(
                c.Resolve<Slot277UpdateTopPanelCounterWorker>(),
                c.Resolve<Slot277UpdateTopPanelWildsCounterWorker>(),
                new ConditionalWorker(
                    c.Resolve<Slot277SuperWildsAddedAnimationWorker>(),
                    c.Resolve<Slot277WildsAddedAnimationWorker>(),
                    c.Resolve<IConditionProvider>(),
                    "IsSuperFreeSpins")))
              .Named<IWorker>(WildsStateWorker)
              .InstancePerLifetimeScope();


            // The spins and boxes composites both start with Slot277UpdateTopPanelCounterWorker.
            // Their second worker differs: the multiplier worker here, the total-bet worker below.
            builder.Register(c => new CompositeSequenceWorker(
                 c.Resolve<Slot277UpdateTopPanelCounterWorker>(),
                c.Resolve<Slot277UpdateTopPanelMultiplierWorker>()))
              .Named<IWorker>(SpinsStateWorker)
              .InstancePerLifetimeScope();


            builder.Register(c => new CompositeSequenceWorker(
                c.Resolve<Slot277UpdateTopPanelCounterWorker>(),
                c.Resolve<Slot277UpdateTopPanelTotalBetWorker>()))
              .Named<IWorker>(BoxesStateWorker)
              .InstancePerLifetimeScope();
        }
    }
}
