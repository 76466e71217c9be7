/*
 * Wires slot 279's free-spins flow into Autofac. It reuses slot 278's start and end controllers,
 * data providers and popups, adds slot 279's random-wild placement, and registers four named
 * workers. Each worker is tied to its trigger by name: the start and end workers to state machine
 * controllers, recovery to the init-to-recovery transition, and random-wild placement to a
 * WorkerRunnerSlotComponent. The module needs Slot279FreeSpinsConfig to be registered, which the
 * configuration module does.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.WorkersInfra;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot236.RandomWild;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.End;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.End.Controllers;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.End.Data;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.Start.Data;
using TelmeRia.Slot.Slot.Slot279.FreeSpinsLogic;
using TelmeRia.Slot.Slot.Slot279.FreeSpinsLogic.RandomWild;

namespace TelmeRia.Slot.Slot.Slot279
{
    public class Slot279FreeSpinsModule : Module
    {
        /// <summary>
        /// These names key the IWorker registrations below. A consumer and its registration must
        /// use the same constant, or Autofac cannot resolve the named worker.
        /// </summary>
        private static class Workers
        {
            public const string FreeSpinsStart = "FreeSpinsStart";
            public const string FreeSpinsEnd = "FreeSpinsEnd";
            public const string FreeSpinsRecovery = "FreeSpinsRecovery";
            public const string RandomWildPlacement = "RandomWildPlacement";
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterModule<DefaultStartFreeSpinConfigurationModule>();
            builder.RegisterModule<DefaultEndFreeSpinPopupConfigurationModule>();

            builder.RegisterType<Slot278FreeSpinsEndDataProvider>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot278FreeSpinsStartDataProvider>()
                .InstancePerLifetimeScope();

            // These have no lifetime scope, so each resolution gives a new instance, and
            // ExternallyOwned stops the container from disposing them.
            builder.RegisterType<Slot278FreeSpinsStartPopupController>().ExternallyOwned();
            builder.RegisterType<Slot278FreeSpinsEndPopupController>().ExternallyOwned();

            builder.RegisterType<Slot278FreeSpinsStartController>()
                .As<IFreeSpinStartController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot278FreeSpinsEndController>()
                .As<IFreeSpinsEndController>()
                .InstancePerLifetimeScope();
            
            // Every int constructor parameter of the factory receives RandomWildIconId, which is
            // 15 by default, resolved from Slot279FreeSpinsConfig.
            builder.RegisterType<Slot279PlacementControllerFactory>()
                .WithParameter((p, c) => p.ParameterType == typeof(int), (p, c) => c.Resolve<Slot279FreeSpinsConfig>().RandomWildIconId)
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot279RandomWildController>().InstancePerLifetimeScope();
            
            builder.RegisterType<Slot279ParticlesController>().InstancePerLifetimeScope();
            
            // This runner component receives the random-wild placement worker by name.
            builder.RegisterType<WorkerRunnerSlotComponent>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.RandomWildPlacement))
                .InstancePerLifetimeScope();
            // The composite controller serves as slot 236's placement controller interface within
            // this scope.
            builder.RegisterType<Slot279CompositeRandomWildPlacementController>().As<ISlot236RandomWildPlacementController>().InstancePerLifetimeScope();
            
            RegisterWorkers(builder);
            RegisterStmControllers(builder);
        }

        /// <summary>
        /// All four workers are per lifetime scope, so each named worker is a single shared
        /// instance within a scope.
        /// </summary>
        private void RegisterWorkers(ContainerBuilder builder)
        {
            builder.RegisterType<Slot279RandomWildPlacementWorker>()
                .Named<IWorker>(Workers.RandomWildPlacement)
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot279FreeSpinsStartWorker>()
                .Named<IWorker>(Workers.FreeSpinsStart)
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot279FreeSpinsRecoveryWorker>()
                .Named<IWorker>(Workers.FreeSpinsRecovery)
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot279FreeSpinsEndWorker>()
                .Named<IWorker>(Workers.FreeSpinsEnd)
                .InstancePerLifetimeScope();
        }

        private void RegisterStmControllers(ContainerBuilder builder)
        {
            // WorkerStateMachineController is registered twice under IStateMachineStateController,
            // each time with a different worker and string. Resolving all implementations gives
            // both. Resolving a single one returns the last registration, the end-of-free-spins
            // one.
            builder.RegisterType<WorkerStateMachineController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.FreeSpinsStart))
                .WithParameter(new TypedParameter(typeof(string), "Scatter"))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<WorkerStateMachineController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.FreeSpinsEnd))
                .WithParameter(new TypedParameter(typeof(string), "EndOfFreeSpins"))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
            
            // The transition index is built from the InitToFreeSpinRecovery type with the names
            // "InitGame" and "FreeSpinRecovery", and this pairs the recovery worker with that
            // transition.
            builder.RegisterType<WorkerTransitionController>()
                .WithParameter(new TypedParameter(typeof(TelmeRia.Core.BaseGame.GenericStateMachine.TransitionIndex), TelmeRia.Core.BaseGame.GenericStateMachine.TransitionIndex.FromType<TelmeRia.Core.BaseGame.GameStateMachine.Transitions.InitToFreeSpinRecovery<TelmeRia.Core.ReelNetAPI.SpinResponse>>("InitGame", "FreeSpinRecovery")))
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.FreeSpinsRecovery))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
        }
    }
}
