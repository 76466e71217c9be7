/*
 * Connects the free-spin workers to the game state machine. Four named workers are registered, and
 * each is wrapped by a controller. A WorkerStateMachineController ties a worker to a string
 * ("BeginFreeSpins", "FreeSpinRecovery", "Scatter"). A WorkerTransitionController ties a worker to
 * a transition index. Several registrations share each controller interface alongside other
 * modules' registrations. The scatter, multiplier and animation controllers are scoped per
 * lifetime scope.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot288.FreeSpinsLogic;
using TelmeRia.Slot.Slot.Slot288.FreeSpinsLogic.Retrigger;
using ITransitionController = TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions.ITransitionController;

namespace TelmeRia.Slot.Slot.Slot288.Modules
{
    public class Slot288FreeSpinsLogicModule : Module
    {
        /// <summary>
        /// Name constants used both when a worker is registered and when a controller asks for it
        /// by name, so the two sides must use the same constant.
        /// </summary>
        public class Workers
        {
            public const string FreeSpinsMultipliers = "FreeSpinsMultipliers";
            public const string FreeSpinsEnd = "FreeSpinsEnd";
            public const string FreeSpinsRecovery = "FreeSpinsRecovery";
            public const string FreeSpinsRetrigger = "FreeSpinsRetrigger";
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.FreeSpinsMultipliers))
                .WithParameter(TypedParameter.From("BeginFreeSpins"))
                .InstancePerLifetimeScope();

            // Attaches the end worker to the StopToEndFreeSpin transition index from "Stop" to
            // "EndOfFreeSpins".
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.FreeSpinsEnd))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<StopToEndFreeSpin<SpinResponse>>("Stop", "EndOfFreeSpins")))
                .InstancePerLifetimeScope();
            
            // Same worker and transition type, but leaving from "ExpandIcons", the string
            // Slot288ExpandedIconsModule passes to its state controller. This controller resolves
            // its own worker instance, separate from the one above.
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.FreeSpinsEnd))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<StopToEndFreeSpin<SpinResponse>>("ExpandIcons", "EndOfFreeSpins")))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.FreeSpinsRecovery))
                .WithParameter(TypedParameter.From("FreeSpinRecovery"))
                .InstancePerLifetimeScope();
            
            // Workers have no lifetime set, so each controller resolving one by name gets a fresh
            // instance. Registering them after the controllers works because named lookups happen
            // at resolution time.
            builder.RegisterType<Slot288FreeSpinsMultipliersWorker>().Named<IWorker>(Workers.FreeSpinsMultipliers);
            builder.RegisterType<Slot288FreeSpinsEndWorker>().Named<IWorker>(Workers.FreeSpinsEnd);
            builder.RegisterType<Slot288FreeSpinsRecoveryWorker>().Named<IWorker>(Workers.FreeSpinsRecovery);
            builder.RegisterType<Slot288FreeSpinsRetriggerWorker>().Named<IWorker>(Workers.FreeSpinsRetrigger);

            builder.RegisterType<Slot288ScatterPositionProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot288FreeSpinsMultiplierController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot288IconAnimationController>().InstancePerLifetimeScope();
            // TypedParameter supplies the constructor's int argument.
            builder.RegisterType<Slot288FreeSpinsScatterController>().WithParameter(TypedParameter.From(1)).InstancePerLifetimeScope();
            
            builder.RegisterType<Slot288FreeSpinsMultiplierUiController>().InstancePerLifetimeScope();

            // The retrigger worker is tied to the "Scatter" string through a state controller
            // rather than to a transition index.
            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.FreeSpinsRetrigger))
                .WithParameter(TypedParameter.From("Scatter"))
                .InstancePerLifetimeScope();
        }
    }
}
