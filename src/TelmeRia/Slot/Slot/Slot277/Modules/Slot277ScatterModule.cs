/*
 * Registers the scatter and super scatter bonus flow. Four named workers open the selection or
 * game popups, and the super variants are wrapped with Slot277UpdateBetWorker. Eight
 * WorkerStateMachineController registrations map state names onto those workers. The module also
 * registers the scatter state machine behavior, its data and request services, and the popup
 * controllers. The name constants below connect each worker registration to the controllers that
 * consume it.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot277.ScatterGame;
using TelmeRia.Slot.Slot.Slot277.ScatterGame.PopupControllers;
using TelmeRia.Slot.Slot.Slot277.ScatterGame.Workers;
using TelmeRia.Slot.Slot.Slot277.StateMachine;

namespace TelmeRia.Slot.Slot.Slot277.Modules
{
    public class Slot277ScatterModule : Module
    {
        /// <summary>
        /// These strings are registration keys shared by RegisterWorkers and the controller
        /// registrations. If a key in one place no longer matches the other, the controller's
        /// IWorker parameter cannot be resolved by name.
        /// </summary>
        private const string ScatterGameWorker = "ScatterGameWorker";
        private const string ScatterGameSelectionWorker = "ScatterGameSelectionWorker";
        private const string SuperScatterGameWorker = "SuperScatterGameWorker";
        private const string SuperScatterGameSelectionWorker = "SuperScatterGameSelectionWorker";

        protected override void Load(ContainerBuilder builder)
        {
            RegisterWorkers(builder);
            RegisterCommonScatterStateControllers(builder);
            RegisterSuperScatterStateControllers(builder);

            // The behavior is closed over SpinResponse and exposed only through
            // IStateMachineBehavior.
            builder.RegisterType<Slot277ScatterStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot277ScatterGamePopupDataProvider>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot277ScatterGameDataProvider>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot277ScatterGameRequestor>()
                .InstancePerLifetimeScope();

            // ExternallyOwned with no lifetime given means each resolve creates a new controller,
            // and the container does not dispose it, so whoever resolves it must do so.
            builder.RegisterType<Slot277ScatterGameSelectionPopupController>()
                .ExternallyOwned();

            builder.RegisterType<Slot277ScatterGamePopupController>()
                .ExternallyOwned();

            builder.RegisterType<Slot277SuperScatterGameSelectionPopupController>()
                .ExternallyOwned();

            builder.RegisterType<Slot277SuperScatterGamePopupController>()
                .ExternallyOwned();
        }

        private void RegisterWorkers(ContainerBuilder builder)
        {
            builder.RegisterType<Slot277UpdateBetWorker>()
               .InstancePerLifetimeScope();

            builder.RegisterType<Slot277OpenSuperScatterSelectionPopupWorker>()
               .InstancePerLifetimeScope();

            builder.RegisterType<Slot277OpenSuperScatterPopupWorker>()
               .InstancePerLifetimeScope();

            // Only the named service is exposed, so these two workers can be reached only through
            // their key, not by their concrete type.
            builder.RegisterType<Slot277OpenScatterSelelectionPopupWorker>()
                .InstancePerLifetimeScope()
                .Named<IWorker>(ScatterGameSelectionWorker);

            builder.RegisterType<Slot277OpenScatterPopupWorker>()
               .InstancePerLifetimeScope()
               .Named<IWorker>(ScatterGameWorker);

            // The super selection worker is a sequence of opening the popup and then updating the
            // bet. Both super composites resolve the same per-scope Slot277UpdateBetWorker
            // instance.
            builder.Register(c => new CompositeSequenceWorker(
                c.Resolve<Slot277OpenSuperScatterSelectionPopupWorker>(),
                c.Resolve<Slot277UpdateBetWorker>()))
               .Named<IWorker>(SuperScatterGameSelectionWorker)
               .InstancePerLifetimeScope();

            builder.Register(c => new CompositeSequenceWorker(
                c.Resolve<Slot277OpenSuperScatterPopupWorker>(),
                c.Resolve<Slot277UpdateBetWorker>()))
               .Named<IWorker>(SuperScatterGameWorker)
               .InstancePerLifetimeScope();
        }

        /// <summary>
        /// All eight controller registrations use the same service, IStateMachineStateController.
        /// Resolving IEnumerable of it yields every controller, while resolving a single one gives
        /// only the last registered. Each is told apart by the string passed as its state name.
        /// </summary>
        private void RegisterCommonScatterStateControllers(ContainerBuilder builder)
        {
            // ResolvedParameter.ForNamed supplies the IWorker constructor argument from the keyed
            // registration, and TypedParameter fills the string argument. The "SpinsScatter" and
            // "WinsScatter" controllers share the selection worker. Because that worker is per
            // lifetime scope, both controllers in one scope drive the same instance.
            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(ScatterGameSelectionWorker))
                .WithParameter(TypedParameter.From("SpinsScatter"))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(ScatterGameSelectionWorker))
                .WithParameter(TypedParameter.From("WinsScatter"))
                .InstancePerLifetimeScope();

            // The "BoxesScatter" and "WildsScatter" states both use the plain scatter popup
            // worker, which, unlike the super path, is not followed by a bet update.
            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(ScatterGameWorker))
                .WithParameter(TypedParameter.From("BoxesScatter"))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(ScatterGameWorker))
                .WithParameter(TypedParameter.From("WildsScatter"))
                .InstancePerLifetimeScope();
        }

        private void RegisterSuperScatterStateControllers(ContainerBuilder builder)
        {
            // These mirror the common scatter states but point at the composite super workers, so
            // each super state also runs Slot277UpdateBetWorker after its popup worker.
            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(SuperScatterGameSelectionWorker))
                .WithParameter(TypedParameter.From("SuperSpinsScatter"))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(SuperScatterGameSelectionWorker))
                .WithParameter(TypedParameter.From("SuperWinsScatter"))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(SuperScatterGameWorker))
                .WithParameter(TypedParameter.From("SuperBoxesScatter"))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(SuperScatterGameWorker))
                .WithParameter(TypedParameter.From("SuperWildsScatter"))
                .InstancePerLifetimeScope();
        }
    }
}
