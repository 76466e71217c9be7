/*
 * Registers the progress feature in an Autofac container. A data provider built from spin
 * responses and progress config feeds a generic progress controller. The global and current-level
 * controllers are wrapped in a CompositeParallelProgress, which is placed ahead of the companion
 * controller inside a CompositeSequenceProgress. Two named workers are then attached to the state
 * machine: one to the "Progress" state and one to a conditional transition keyed by "Stop" and
 * "Progress". Every registration is per lifetime scope, so consumers within one scope share the
 * same instances.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot278.Companion;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using TelmeRia.Slot.Slot.Slot278.Progress;
using TelmeRia.Slot.Slot.Slot278.Progress.Controllers;
using TelmeRia.Slot.Slot.Slot278.Progress.Data;
using TelmeRia.Slot.Slot.Slot278.Progress.Workers;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;

namespace TelmeRia.Slot.Slot.Slot278.Modules
{
    public class Slot278ProgressModule : Module
    {
        /// <summary>
        /// These keys are used both to register the workers and to look them up in
        /// RegisterStmControllers, so the two places must use the same strings.
        /// </summary>
        const string UpdateProgressWorker = "UpdateProgressWorker";
        const string ReactToProgressWorker = "ReactToProgressWorker";

        protected override void Load(ContainerBuilder builder)
        {
            // The provider is exposed only through the generic interface, so consumers must
            // request IProgressDataProvider<Slot278GlobalProgressData>. Level size and global id
            // are read from the resolved Slot278ProgressConfig.
            builder.Register(c =>
                new Slot278ProgressDataProvider(
                    c.Resolve<IResponseProvider<SpinResponse>>(),
                    c.Resolve<Slot278ProgressConfig>().ProgressLevelSize,
                    c.Resolve<Slot278ProgressConfig>().GlobalProgressId)
            ).As<IProgressDataProvider<Slot278GlobalProgressData>>().InstancePerLifetimeScope();

            builder.RegisterType<ProgressController<Slot278GlobalProgressData>>().As<IProgressController>().InstancePerLifetimeScope();
            
            // These are registered as concrete types only, so the composite below resolves them by
            // class.
            builder.RegisterType<Slot278GlobalProgressController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot278CurrentLevelProgressController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot278CompanionReactionOnProgressController>().InstancePerLifetimeScope();

            builder.Register(c =>
                new CompositeSequenceProgress<Slot278GlobalProgressData>(
                    new CompositeParallelProgress<Slot278GlobalProgressData>(
                        c.Resolve<Slot278GlobalProgressController>(),
                        c.Resolve<Slot278CurrentLevelProgressController>()
                    ),
                    c.Resolve<Slot278CompanionController>()
                )
            ).As<IProgress<Slot278GlobalProgressData>>().InstancePerLifetimeScope();

            RegisterWorkers(builder);
            RegisterStmControllers(builder);
        }

        private void RegisterWorkers(ContainerBuilder builder)
        {
            builder.RegisterType<Slot278UpdateProgressWorker>()
                .Named<IWorker>(UpdateProgressWorker)
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot278CompanionReactToProgressWorker>()
                .Named<IWorker>(ReactToProgressWorker)
                .InstancePerLifetimeScope();
        }

        private void RegisterStmControllers(ContainerBuilder builder)
        {
            // ResolvedParameter fills the controller's IWorker constructor argument with the
            // update worker. TypedParameter fills its string argument with the state name
            // "Progress".
            builder.RegisterType<WorkerStateMachineController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(UpdateProgressWorker))
                .WithParameter(TypedParameter.From("Progress"))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();

            // The react worker runs on the ConditionalTransition indexed by the "Stop" and
            // "Progress" names.
            builder.RegisterType<WorkerTransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(ReactToProgressWorker))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<ConditionalTransition>("Stop", "Progress")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
        }
    }
}
