/*
 * Wires slot machine 279 into the Autofac container. After the base multi-engine registrations, it
 * adds feature modules, most of them shared with machine 278. It then registers the state-machine
 * controllers, the named workers they call, the response modifiers, the condition registrar and
 * the win-line action providers. Workers are registered under string names from the nested Workers
 * class, and controllers pick them up by the same names through ResolvedParameter.ForNamed, so a
 * name must match on both sides. Every type registered here is per lifetime scope, so controllers
 * in one scope that ask for the same named worker share one instance.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Popups.StartSlot;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents.Configurations;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Slot.Slot261.Controllers;
using TelmeRia.Slot.Slot.Slot278;
using TelmeRia.Slot.Slot.Slot278.Animations;
using TelmeRia.Slot.Slot.Slot278.Background;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using TelmeRia.Slot.Slot.Slot278.FakeReels;
using TelmeRia.Slot.Slot.Slot278.Modules;
using TelmeRia.Slot.Slot.Slot278.ReSpinsLogic;
using TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers;
using TelmeRia.Slot.Slot.Slot279.FreeSpinsLogic;

namespace TelmeRia.Slot.Slot.Slot279
{
    public class Slot279BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Virtual so a derived module can supply another ID; it reaches the container only through
        /// Slot278CommonLogicModule.
        /// </summary>
        protected virtual int MachineId => 279;

        protected override void Load(ContainerBuilder builder)
        {
            // Base registrations go in first; for a service registered more than once, a single
            // resolve gets the last registration, so lines below take precedence over base
            // defaults.
            base.Load(builder);
            builder.RegisterModule<SlotEnvironmentModule>();
            builder.RegisterModule<StateMachineExtraWinPopupModule>();
            builder.RegisterModule<PaytableModule>();
            builder.RegisterModule<ExtraWinModule<SpinResponse>>();
            builder.RegisterModule<StartSlotPopupModule>();
            builder.RegisterModule<Slot278StateMachineModule>();
            builder.RegisterModule<Slot279ConfigurationModule>();
            builder.RegisterModule<Slot279FreeSpinsModule>();
            builder.RegisterModule<Slot278ReSpinsModule>();
            builder.RegisterModule<Slot278AnticipationModule>();
            builder.RegisterModule<Slot278ProgressModule>();
            builder.RegisterModule<Slot278DenominationModule>();
            builder.RegisterModule<Slot278LandingModule>();
            builder.RegisterModule<ExternalBonusGameMachineModule<SpinResponse>>();
            builder.RegisterModule<Slot278FakeReelsModule>();
            // Created as an instance rather than by type so the machine ID can be passed to its
            // constructor.
            builder.RegisterModule(new Slot278CommonLogicModule(MachineId));
            builder.RegisterModule<Slot278AverageBetModule>();
            builder.RegisterModule<Slot278JackpotModule>();

            RegisterStmControllers(builder);
            RegisterWorkers(builder);

            // Registered as their concrete types because the composite lambda below resolves them
            // by exactly those types.
            builder.RegisterType<Slot278RegularResponseModifier>().InstancePerLifetimeScope();
            builder.RegisterType<Slot278ReSpinsResponseModifier>().InstancePerLifetimeScope();
            // Built by lambda to pass a literal 2 together with the regular icon IDs from the 278
            // config and the condition provider.
            builder.Register(c => new Slot279FreeSpinsResponseModifier(
                2, c.Resolve<ISlot278Config>().RegularIconIds, c.Resolve<IConditionProvider>())).InstancePerLifetimeScope();
            // Only the composite is exposed as IResponseModifier<SpinResponse>; it receives the
            // regular, re-spins and free-spins modifiers in that order.
            builder.Register(c =>
                new CompositeResponseModifier<SpinResponse>(
                    c.Resolve<Slot278RegularResponseModifier>(),
                    c.Resolve<Slot278ReSpinsResponseModifier>(),
                    c.Resolve<Slot279FreeSpinsResponseModifier>()
                )
            ).As<IResponseModifier<SpinResponse>>().InstancePerLifetimeScope();

            builder.RegisterType<Slot279ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();
            // Both this and the scatter provider below are registered as
            // ISlotActionProvider<WinLineActionType>; resolving an IEnumerable yields both, while
            // a single resolve yields the scatter one, registered last. The int predicate feeds
            // RegularEngineIndex to any int constructor parameter.
            builder.RegisterType<Slot278FreeSpinWinLineActionProvider>()
                .As<ISlotActionProvider<WinLineActionType>>()
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForNamed<IReelSoundModel>("FreeSpinsSounds"))
                .WithParameter(new ResolvedParameter(
                    (p, i) => p.ParameterType == typeof(int),
                    (p, c) => c.Resolve<ISlot278Config>().RegularEngineIndex
                ));

            // Same wiring as the free-spin provider above, but with the regular sound model
            // instead of the free-spins one.
            builder.RegisterType<Slot278ScatterWinLineActionProvider>()
               .As<ISlotActionProvider<WinLineActionType>>()
               .InstancePerLifetimeScope()
               .WithParameter(ResolvedParameter.ForNamed<IReelSoundModel>("RegularSounds"))
               .WithParameter(new ResolvedParameter(
                   (p, i) => p.ParameterType == typeof(int),
                   (p, c) => c.Resolve<ISlot278Config>().RegularEngineIndex
               ));

            builder.RegisterType<Slot278StartSlotPopupValidator>().As<IStartSlotPopupValidator>().InstancePerLifetimeScope();
            builder.RegisterType<ExtraWinMessagingListenerComponent>().InstancePerLifetimeScope();
        }

        private void RegisterStmControllers(ContainerBuilder builder)
        {
            // Exposed both as ITransitionController and as itself so it can also be resolved
            // directly; a keyed lookup with a string key finds the same "RegularSounds"
            // registration that a named lookup would.
            builder.RegisterType<Slot261RegularStopTransitionController>()
                .As<ITransitionController>()
                .AsSelf()
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"));

            // The three WorkerTransitionController registrations differ only in their
            // TransitionIndex: each ties the SlotStop worker to the MakeRequest-to-Stop transition
            // of regular spins, scatter and free spins respectively.
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.SlotStop))
                .WithParameter(new TypedParameter(typeof(TransitionIndex),
                    TransitionIndex.FromType<Core.BaseGame.GameStateMachine.Transitions.MakeRequestToStopRegularSpin<SpinResponse>>("MakeRequest", "Stop")));

            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.SlotStop))
                .WithParameter(new TypedParameter(typeof(TransitionIndex),
                    TransitionIndex.FromType<Core.BaseGame.GameStateMachine.Transitions.MakeRequestToStopScatter<SpinResponse>>("MakeRequest", "Stop")));

            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.SlotStop))
                .WithParameter(new TypedParameter(typeof(TransitionIndex),
                    TransitionIndex.FromType<Core.BaseGame.GameStateMachine.Transitions.MakeRequestToStopFreeSpin<SpinResponse>>("MakeRequest", "Stop")));

            // The string parameter gives the controller the InitGame name, matching the named
            // worker it receives.
            builder.RegisterType<WorkerStateMachineController>()
                .As<Shared.Slot.SlotCommon.GameStateMachine.State.IStateMachineStateController>()
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.InitGame))
                .WithParameter(new TypedParameter(typeof(string), Workers.InitGame));
        }

        private void RegisterWorkers(ContainerBuilder builder)
        {
            // Looked up by name from the transition controllers above; its per-scope lifetime
            // makes all three share one instance within a scope.
            builder.RegisterType<Slot278SlotStopWorker>()
                .Named<IWorker>(Workers.SlotStop)
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForNamed<IReelSoundModel>("RegularSounds"));
            builder.RegisterType<Slot278InitGameWorker>().Named<IWorker>(Workers.InitGame).InstancePerLifetimeScope();
            builder.RegisterType<Slot278TotalWinResetWorker>().Named<IWorker>(Workers.TotalWinReset).InstancePerLifetimeScope();
            builder.RegisterType<Slot278TotalWinUpdateWorker>().Named<IWorker>(Workers.TotalWinUpdate).InstancePerLifetimeScope();
            builder.RegisterType<Slot278ScatterWinLinesWorker>()
                .Named<IWorker>(Workers.DrawScatterWinLines)
                .InstancePerLifetimeScope();
            // TypedParameter.From(true) fills the worker's bool constructor parameter with true.
            builder.RegisterType<Slot278SlotLockWorker>()
                .Named<IWorker>(Workers.SlotLock)
                .InstancePerLifetimeScope()
                .WithParameter(TypedParameter.From(true));
            // Named with a literal rather than a Workers constant, so no constant in this class
            // refers to it.
            builder.RegisterType<Slot278RegularBackgroundWorker>()
                .Named<IWorker>("Background")
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Each constant equals its own name through nameof, for example SlotStop is "SlotStop".
        /// These strings are the keys shared by RegisterWorkers and the controller parameters.
        /// </summary>
        public class Workers
        {
            public const string InitGame = nameof(InitGame);
            public const string SlotStop = nameof(SlotStop);
            public const string SlotLock = nameof(SlotLock);
            public const string DrawScatterWinLines = nameof(DrawScatterWinLines);
            public const string TotalWinUpdate = nameof(TotalWinUpdate);
            public const string TotalWinReset = nameof(TotalWinReset);
        }
    }
}
