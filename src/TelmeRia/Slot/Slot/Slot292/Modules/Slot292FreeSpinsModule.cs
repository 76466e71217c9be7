/*
 * Registers the free-spins flow in Autofac: the free-spin calculator, the start and end
 * controllers and popups, the retrigger condition registrar, a win-line action provider, four
 * named workers, and the state and transition controllers that run those workers. A controller and
 * its worker are linked only through a Workers constant: the worker is registered under that name,
 * and the controller resolves that same name. State controllers are paired with the strings
 * "Scatter" and "EndOfFreeSpins", the names Slot292StateMachineBehavior subscribes to. Transition
 * controllers are paired with a TransitionIndex built from a transition type and its from and to
 * state names.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Conditions;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Slot.Slot278.Animations;
using TelmeRia.Slot.Slot.Slot292.Controllers;
using TelmeRia.Slot.Slot.Slot292.FreeSpins;
using TelmeRia.Slot.Slot.Slot292.Workers;

namespace TelmeRia.Slot.Slot.Slot292.Modules;

public class Slot292FreeSpinsModule : Autofac.Module
{
    /// <summary>
    /// These names are shared by RegisterWorkers and RegisterStmControllers. If one side is renamed
    /// and the other is not, ResolveNamed fails when the controller is resolved.
    /// </summary>
    public static class Workers
    {
        public const string FreeSpinsStart = "FreeSpinsStart";
        public const string FreeSpinsEnd = "FreeSpinsEnd";
        public const string FreeSpinWinLine = "FreeSpinWinLine";
        public const string FreeSpinsRecovery = "FreeSpinsRecovery";
    }
    protected override void Load(ContainerBuilder builder)
    {
        RegisterStmControllers(builder);
        RegisterWorkers(builder);

        builder.RegisterType<DefaultFreeSpinCalculator>()
            .As<IFreeSpinCalculator>()
            .InstancePerLifetimeScope();

        builder.RegisterType<Slot292FreeSpinsStartDataProvider>().InstancePerLifetimeScope();
        builder.RegisterType<Slot292FreeSpinsStartController>()
            .As<IFreeSpinStartController>()
            .InstancePerLifetimeScope();
        // ExternallyOwned means Autofac never disposes this popup controller, so whoever resolves
        // it owns its disposal. With no lifetime set, each resolve creates a new instance.
        builder.RegisterType<Slot292FreeSpinsStartPopupController>().ExternallyOwned();

        builder.RegisterType<FreeSpinsReTriggerConditionRegistrar>()
            .As<IConditionRegistrar>()
            .InstancePerLifetimeScope();
       
        // Unlike the start controller, the end controller is externally owned and created anew on
        // each resolve, not shared per lifetime scope.
        builder.RegisterType<FreeSpinsEndController>()
            .As<IFreeSpinsEndController>()
            .ExternallyOwned();
        builder.RegisterType<FreeSpinsEndPopupController>().ExternallyOwned();

        // The int constructor parameter is fixed to 0. The IReelSoundModel parameter is the one
        // keyed "FreeSpinsSounds", not the default sound model registration.
        builder.RegisterType<Slot278FreeSpinWinLineActionProvider>()
            .WithParameter(new TypedParameter(typeof(int), 0))
            .WithParameter(new ResolvedParameter(
                (p, _) => p.ParameterType == typeof(IReelSoundModel),
                (_, ctx) => ctx.ResolveKeyed<IReelSoundModel>("FreeSpinsSounds")
            ))
            .As<ISlotActionProvider<WinLineActionType>>()
            .InstancePerLifetimeScope();
    }
    
    /// <summary>
    /// Each worker is registered only under its name, not as plain IWorker, so it can be reached
    /// only through ResolveNamed with the matching Workers constant.
    /// </summary>
    private void RegisterWorkers(ContainerBuilder builder)
    {
        builder.RegisterType<Slot292FreeSpinsStartWorker>()
            .Named<IWorker>(Workers.FreeSpinsStart).InstancePerLifetimeScope();
        
        builder.RegisterType<Slot292FreeSpinsEndWorker>()
            .Named<IWorker>(Workers.FreeSpinsEnd).InstancePerLifetimeScope();
        
        builder.RegisterType<Slot292FreeSpinsWinLinesWorker>()
            .Named<IWorker>(Workers.FreeSpinWinLine).InstancePerLifetimeScope();
        
        builder.RegisterType<Slot292FreeSpinsRecoveryWorker>()
            .Named<IWorker>(Workers.FreeSpinsRecovery).InstancePerLifetimeScope();
    }

    /// <summary>
    /// WorkerStateMachineController and WorkerTransitionController are each registered several
    /// times against the same service. Resolving IEnumerable of that service yields every
    /// registration, while a single resolve gives only the last one registered.
    /// </summary>
    private void RegisterStmControllers(ContainerBuilder builder)
    {
        // Pairs the free-spins start worker with the string "Scatter". TypedParameter hands that
        // value to every string parameter of the constructor.
        builder.RegisterType<WorkerStateMachineController>()
            .WithParameter(
                new ResolvedParameter(
                    (pi, _) => pi.ParameterType == typeof(IWorker),
                    (_, cc) => cc.ResolveNamed<IWorker>(Workers.FreeSpinsStart)
                ))
            .WithParameter(
                new TypedParameter(typeof(string), "Scatter")
            )
            .As<IStateMachineStateController>()
            .InstancePerLifetimeScope();
        
        // Pairs the free-spins end worker with "EndOfFreeSpins", the state whose entry
        // Slot292StateMachineBehavior also uses to send the response event.
        builder.RegisterType<WorkerStateMachineController>()
            .WithParameter(
                new ResolvedParameter(
                    (pi, _) => pi.ParameterType == typeof(IWorker),
                    (_, cc) => cc.ResolveNamed<IWorker>(Workers.FreeSpinsEnd)
                ))
            .WithParameter(
                new TypedParameter(typeof(string), "EndOfFreeSpins")
            )
            .As<IStateMachineStateController>()
            .InstancePerLifetimeScope();
        
        // The two Stop transitions both run the same win-line worker: this one when the machine
        // goes from Stop to EndOfFreeSpins, the next one when it goes from Stop to FreeSpin.
        builder.RegisterType<WorkerTransitionController>()
            .As<ITransitionController>()
            .WithParameter(
                new ResolvedParameter(
                    (pi, _) => pi.ParameterType == typeof(IWorker),
                    (_, cc) => cc.ResolveNamed<IWorker>(Workers.FreeSpinWinLine)
                ))
            .WithParameter(
                new TypedParameter(
                    typeof(TransitionIndex),
                    TransitionIndex.FromType<StopToEndFreeSpin<SpinResponse>>("Stop", "EndOfFreeSpins"))
            )
            .InstancePerLifetimeScope();
        
        builder.RegisterType<WorkerTransitionController>()
            .As<ITransitionController>()
            .WithParameter(
                new ResolvedParameter(
                    (pi, _) => pi.ParameterType == typeof(IWorker),
                    (_, cc) => cc.ResolveNamed<IWorker>(Workers.FreeSpinWinLine)
                ))
            .WithParameter(
                new TypedParameter(
                    typeof(TransitionIndex),
                    TransitionIndex.FromType<StopToFreeSpin<SpinResponse>>("Stop", "FreeSpin"))
            )
            .InstancePerLifetimeScope();
        
        // The recovery worker runs on the InitGame to FreeSpinRecovery transition. It sticks the
        // icons in "state_1" without showing the start popup.
        builder.RegisterType<WorkerTransitionController>()
            .As<ITransitionController>()
            .WithParameter(
                new ResolvedParameter(
                    (pi, _) => pi.ParameterType == typeof(IWorker),
                    (_, cc) => cc.ResolveNamed<IWorker>(Workers.FreeSpinsRecovery)
                ))
            .WithParameter(
                new TypedParameter(
                    typeof(TransitionIndex),
                    TransitionIndex.FromType<InitToFreeSpinRecovery<SpinResponse>>("InitGame", "FreeSpinRecovery"))
            )
            .InstancePerLifetimeScope();
    }
}
