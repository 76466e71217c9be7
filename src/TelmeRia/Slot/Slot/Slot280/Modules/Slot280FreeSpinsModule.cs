/*
 * Wires the Slot280 free spins flow into the game state machine. Load registers the free spin
 * calculator, the start data provider, the four popup controllers and the free spins controller.
 * RegisterWorkers then pairs each worker with a controller: workers are registered only by name.
 * Each WorkerTransitionController or WorkerTransitionFixTokenWorkaroundController receives its
 * worker through that name plus a TransitionIndex naming the from and to states. The
 * WorkerStateMachineController receives its worker plus the worker name string. All transition
 * controllers share the ITransitionController service, so a consumer of that service sees them as
 * one collection.
 */
namespace TelmeRia.Slot.Slot.Slot280.Modules
{
    using Autofac;
    using Autofac.Core;
    using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Configuration;
    using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
    using TelmeRia.Shared.Slot.WorkersInfra.Workers;
    using Popups.EndFreeSpins;
    using Popups.RetriggerFreeSpins;
    using Popups.StartFreeSpins;
    using StateMachine.Workers.FreeSpins;
    using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
    using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Core.BaseGame.GenericStateMachine;
    using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
    using TelmeRia.Core.Sounds;
    using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
    using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;

    public class Slot280FreeSpinsModule : Module
    {
        /// <summary>
        /// These names link each Named registration to the ResolvedParameter.ForNamed that feeds
        /// it. If the two sides used different strings, the controller's IWorker parameter would
        /// find no named match.
        /// </summary>
        private class Workers
        {
            public const string BeginFreeSpins = "BeginFreeSpins";
            public const string EndFreeSpins = "EndFreeSpins";
            public const string FreeSpinsRecovery = "FreeSpinsRecovery";
            public const string FreeSpinsRetrigger = "FreeSpinsRetrigger";
            public const string FreeSpinStop = "FreeSpinStop";
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<DefaultFreeSpinCalculator>().As<IFreeSpinCalculator>().InstancePerLifetimeScope();

            builder.RegisterType<FreeSpinsStartDataProvider>()
                .As<IFreeSpinsStartDataProvider>()
                .InstancePerLifetimeScope();

            // The popup controllers are externally owned and have no lifetime set. Each resolve
            // builds a new instance, and the container never disposes it; disposal is left to
            // whoever resolves it.
            builder.RegisterType<Slot280FreeSpinsStartPopupController>()
                .ExternallyOwned();

            builder.RegisterType<Slot280SuperFreeSpinsStartPopupController>()
                .ExternallyOwned();

            builder.RegisterType<Slot280FreeSpinsEndPopupController>()
                .ExternallyOwned();

            builder.RegisterType<Slot280FreeSpinsRetriggerPopupController>()
                .ExternallyOwned();

            builder.RegisterType<Slot280FreeSpinsController>()
                .InstancePerLifetimeScope();

            RegisterWorkers(builder);
        }

        private void RegisterWorkers(ContainerBuilder builder)
        {
            builder
                .RegisterType<Slot280BeginFreeSpinsWorker>()
                .Named<IWorker>(Workers.BeginFreeSpins)
                .InstancePerLifetimeScope();

            // The index is built from the ScatterToFreeSpin transition type and the state names
            // "Scatter" and "FreeSpin". It is passed as a typed parameter, so it fills whichever
            // constructor parameter has the type FromType returns.
            builder
                .RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(
                    ResolvedParameter.ForNamed<IWorker>(Workers.BeginFreeSpins))
                .WithParameter(TypedParameter.From(
                    TransitionIndex.FromType<ScatterToFreeSpin<SpinResponse>>("Scatter", "FreeSpin")))
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280FreeSpinsRetriggerWorker>()
                .Named<IWorker>(Workers.FreeSpinsRetrigger)
                .InstancePerLifetimeScope();

            // Retrigger is registered as a state rather than a transition: a
            // WorkerStateMachineController gets the named worker plus the name string itself as
            // its string parameter.
            builder
                .RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(
                    ResolvedParameter.ForNamed<IWorker>(Workers.FreeSpinsRetrigger))
                .WithParameter(TypedParameter.From(Workers.FreeSpinsRetrigger))
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280EndFreeSpinsWorker>()
                .Named<IWorker>(Workers.EndFreeSpins)
                .InstancePerLifetimeScope();

            // The end free spins worker serves two transitions into "EndOfFreeSpins", one from
            // "Stop" and one from "EndOfRespins". Because the worker is scoped per lifetime scope,
            // both controllers in one scope share the same worker instance.
            builder
                .RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(
                    ResolvedParameter.ForNamed<IWorker>(Workers.EndFreeSpins))
                .WithParameter(TypedParameter.From(
                    TransitionIndex.FromType<StopToEndFreeSpin<SpinResponse>>("Stop", "EndOfFreeSpins")))
                .InstancePerLifetimeScope();

            builder
                .RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(
                    ResolvedParameter.ForNamed<IWorker>(Workers.EndFreeSpins))
                .WithParameter(TypedParameter.From(
                    TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("EndOfRespins", "EndOfFreeSpins")))
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280FreeSpinsRecoveryWorker>()
                .Named<IWorker>(Workers.FreeSpinsRecovery)
                .InstancePerLifetimeScope();

            // Recovery from "InitGame" uses WorkerTransitionFixTokenWorkaroundController in place
            // of the plain transition controller, with the same worker and index parameters.
            builder
                .RegisterType<WorkerTransitionFixTokenWorkaroundController>()
                .As<ITransitionController>()
                .WithParameter(
                    ResolvedParameter.ForNamed<IWorker>(Workers.FreeSpinsRecovery))
                .WithParameter(TypedParameter.From(
                    TransitionIndex.FromType<InitToFreeSpinRecovery<SpinResponse>>("InitGame", "FreeSpinRecovery")))
                .InstancePerLifetimeScope();

            // The stop worker takes the IReelSoundModel registered under the key "FreeSpinsSounds"
            // instead of the default IReelSoundModel registration.
            builder
                .RegisterType<Slot280FreeSpinStopWorker>()
                .Named<IWorker>(Workers.FreeSpinStop)
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("FreeSpinsSounds"))
                .InstancePerLifetimeScope();

            builder
                .RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(
                    ResolvedParameter.ForNamed<IWorker>(Workers.FreeSpinStop))
                .WithParameter(TypedParameter.From(
                    TransitionIndex.FromType<MakeRequestToStopFreeSpin<SpinResponse>>("MakeRequest", "Stop")))
                .InstancePerLifetimeScope();
        }
    }
}
