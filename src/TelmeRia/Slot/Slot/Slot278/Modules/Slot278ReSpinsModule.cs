/*
 * Autofac module that wires the respin feature of this slot: panel, icon, reel and prize grid
 * controllers, single workers keyed by the string constants in Workers, three composite workers
 * that chain those keys, and state-machine controllers that attach a worker to a transition or a
 * state. Load registers the state-machine controllers, then the controllers, then the workers, but
 * the lambdas and named parameters resolve only when a controller is built, so that order does not
 * affect whether the names are found. Every registration is per lifetime scope, so within one
 * scope each worker is a single instance, shared by every composite and transition that names it.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Slot.Slot.Slot253.Respin;
using TelmeRia.Slot.Slot.Slot278.ReSpinsLogic;
using TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Controllers;
using TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot278.Animations;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.RespinsSlot.Transitions;

namespace TelmeRia.Slot.Slot.Slot278.Modules
{
    public class Slot278ReSpinsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // The same type is registered again, with AsSelf, in RegisterControllers, and when a
            // single IRespinPanelController is resolved Autofac returns the registration made
            // last.
            builder.RegisterType<Slot278RespinPanelController>().As<IRespinPanelController>().InstancePerLifetimeScope();

            RegisterStmControllers(builder);
            RegisterControllers(builder);
            RegisterWorkers(builder);
            
            builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();
        }

        private void RegisterControllers(ContainerBuilder builder)
        {

            // AsSelf lets other classes take the concrete Slot278RespinPanelController type
            // directly, as well as through the interface.
            builder.RegisterType<Slot278RespinPanelController>().As<IRespinPanelController>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot278IconReplaceController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot278RespinReelsController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot278PrizeGridDataProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot278RespinIconController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot278IconsMoveController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot278PrizeGridController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot278RespinPanelUpdater>().InstancePerLifetimeScope();
            builder.RegisterType<Slot278FlyIconController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot278RespinComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot278ReSpinRecoveryReelsController>().InstancePerLifetimeScope();

        }

        /// <summary>
        /// Keys for the named IWorker registrations. Because nameof makes each value equal its own
        /// field name, ReSpinsStart is the string "ReSpinsStart", and the constant and a nameof of
        /// it give the same key.
        /// </summary>
        internal class Workers
        {
            public const string ReSpinsRecovery = nameof(ReSpinsRecovery);
            public const string ReSpinsReStart = nameof(ReSpinsReStart);
            public const string ReSpinsFinish = nameof(ReSpinsFinish);
            public const string ReSpinsBegin = nameof(ReSpinsBegin);
            public const string ReSpinsStart = nameof(ReSpinsStart);
            public const string ReSpinsEnd = nameof(ReSpinsEnd);
            public const string ReSpinStop = nameof(ReSpinStop);

            public const string ReSpin = nameof(ReSpin);
            public const string DrawScatterWinLines = nameof(DrawScatterWinLines);
            public const string TotalWinUpdate = nameof(TotalWinUpdate);
            public const string TotalWinRespin = nameof(TotalWinRespin);
            public const string TotalWinReset = nameof(TotalWinReset);
            public const string BalanceUpdate = nameof(BalanceUpdate);
            public const string StartPopup = nameof(StartPopup);
            public const string MoveIcons = nameof(MoveIcons);
            public const string PanelShow = nameof(PanelShow);
            public const string GridShow = nameof(GridShow);
            public const string Progress = nameof(Progress);
        }

        private void RegisterWorkers(ContainerBuilder builder)
        {
            // Entry sequence for the Stop to BeginRespins transition: lock the slot, update, draw
            // and reset the total win, move icons, update progress, show the start popup, begin
            // respins, then show the grid and the panel. "SlotLock" is resolved by its literal
            // name, not by a constant from Workers.
            builder.Register(c => new CompositeSequenceWorker(new IWorker[] { 
                c.ResolveNamed<IWorker>("SlotLock"),
                c.ResolveNamed<IWorker>(Workers.TotalWinUpdate),
                c.ResolveNamed<IWorker>(Workers.DrawScatterWinLines),
                c.ResolveNamed<IWorker>(Workers.TotalWinReset),
                c.ResolveNamed<IWorker>(Workers.MoveIcons),
                c.ResolveNamed<IWorker>(Workers.Progress),
                c.ResolveNamed<IWorker>(Workers.StartPopup),
                c.ResolveNamed<IWorker>(Workers.ReSpinsBegin),
                c.ResolveNamed<IWorker>(Workers.GridShow),
                c.ResolveNamed<IWorker>(Workers.PanelShow),
            })).Named<IWorker>(Workers.ReSpinsStart).InstancePerLifetimeScope();

            // Sequence for the EndOfRespins state: one more respin, the "Background" worker, the
            // balance update, then the finish worker. nameof(Workers.ReSpinsEnd) gives
            // "ReSpinsEnd", the same key that RegisterStmControllers resolves.
            builder.Register(c => new CompositeSequenceWorker(new IWorker[] { 
                c.ResolveNamed<IWorker>(Workers.ReSpin),
                c.ResolveNamed<IWorker>("Background"),
                c.ResolveNamed<IWorker>(Workers.BalanceUpdate),
                c.ResolveNamed<IWorker>(Workers.ReSpinsFinish),
            })).Named<IWorker>(nameof(Workers.ReSpinsEnd)).InstancePerLifetimeScope();

            // Recovery sequence bound to the InitGame to RespinsRecovery transition. Within one
            // scope it shares its PanelShow instance with the ReSpinsStart sequence.
            builder.Register(c => new CompositeSequenceWorker(new IWorker[] { 
                c.ResolveNamed<IWorker>(Workers.TotalWinRespin),
                c.ResolveNamed<IWorker>(Workers.ReSpinsRecovery),
                c.ResolveNamed<IWorker>(Workers.PanelShow),
            })).Named<IWorker>(nameof(Workers.ReSpinsReStart)).InstancePerLifetimeScope();

            // The single workers behind the keys above can be registered after the composites,
            // because each composite lambda resolves its children only when that composite is
            // first requested.
            builder.RegisterType<Slot278ReSpinsStartWorker>().Named<IWorker>(Workers.ReSpinsBegin).InstancePerLifetimeScope();
            builder.RegisterType<Slot278TotalWinResetWorker>().Named<IWorker>(Workers.TotalWinReset).InstancePerLifetimeScope();
            builder.RegisterType<Slot278TotalWinRespinWorker>().Named<IWorker>(Workers.TotalWinRespin).InstancePerLifetimeScope();
            builder.RegisterType<Slot278TotalWinUpdateWorker>().Named<IWorker>(Workers.TotalWinUpdate).InstancePerLifetimeScope();
            builder.RegisterType<Slot278BalanceUpdateWorker>().Named<IWorker>(Workers.BalanceUpdate).InstancePerLifetimeScope();
            builder.RegisterType<Slot278ScatterWinLinesWorker>().Named<IWorker>(Workers.DrawScatterWinLines).InstancePerLifetimeScope();
            builder.RegisterType<Slot278MoveIconsToRespinsWorker>().Named<IWorker>(Workers.MoveIcons).InstancePerLifetimeScope();
            builder.RegisterType<Slot278StartRespinPopupWorker>().Named<IWorker>(Workers.StartPopup).InstancePerLifetimeScope();
            builder.RegisterType<Slot278RespinPanelShowWorker>().Named<IWorker>(Workers.PanelShow).InstancePerLifetimeScope();
            builder.RegisterType<Slot278UpdateProgressWorker>().Named<IWorker>(Workers.Progress).InstancePerLifetimeScope();
            builder.RegisterType<Slot278GridShowWorker>().Named<IWorker>(Workers.GridShow).InstancePerLifetimeScope();
            
            builder.RegisterType<Slot278ReSpinWorker>().Named<IWorker>(Workers.ReSpin).InstancePerLifetimeScope();
            builder.RegisterType<Slot278ReSpinsRecoveryWorker>().Named<IWorker>(Workers.ReSpinsRecovery).InstancePerLifetimeScope();
            builder.RegisterType<Slot278ReSpinsEndWorker>().Named<IWorker>(Workers.ReSpinsFinish).InstancePerLifetimeScope();
            // ResolvedParameter.ForNamed takes the IReelSoundModel constructor argument from the
            // registration named "RegularSounds" instead of the default one. This worker backs two
            // of the MakeRequest to Stop transitions.
            builder.RegisterType<Slot278RespinStopWorker>().Named<IWorker>(Workers.ReSpinStop).InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForNamed<IReelSoundModel>("RegularSounds"));
            
        }

        private void RegisterStmControllers(ContainerBuilder builder)
        {
            #region StateMachine controllers

            // Each WorkerTransitionController gets its IWorker by name and a TransitionIndex built
            // from a transition type plus its source and target state names. All of them are
            // registered as ITransitionController, so a collection of that service holds every
            // one.
            builder.RegisterType<WorkerTransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.ReSpinsStart))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<StopToBeginRespins<Core.ReelNetAPI.SpinResponse>>("Stop", "BeginRespins")))
                .As<ITransitionController>().InstancePerLifetimeScope();

            builder.RegisterType<WorkerTransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.ReSpinsReStart))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<InitToRespinsRecovery<Core.ReelNetAPI.SpinResponse>>("InitGame", "RespinsRecovery")))
                .As<ITransitionController>().InstancePerLifetimeScope();

            // Binds the ReSpinsEnd sequence to the state named "EndOfRespins" rather than to a
            // transition.
            builder.RegisterType<WorkerStateMachineController>().WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.ReSpinsEnd)).WithParameter(TypedParameter.From("EndOfRespins"))
                .As<IStateMachineStateController>().InstancePerLifetimeScope();

            // Three controllers share the MakeRequest to Stop state names, and only their
            // transition types (begin respins, continue respins, end respins) tell them apart.
            // This one uses the "SlotStop" worker, and the other two use the respin stop worker.
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>("SlotStop"))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopBeginRespins<Core.ReelNetAPI.SpinResponse>>("MakeRequest", "Stop")))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.ReSpinStop))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopRespins<Core.ReelNetAPI.SpinResponse>>("MakeRequest", "Stop")))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.ReSpinStop))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToEndRespins<Core.ReelNetAPI.SpinResponse>>("MakeRequest", "Stop")))
                .InstancePerLifetimeScope();
            
            // Each further respin, from Stop back to Respins, runs the single ReSpin worker.
            // Within a scope this is the same instance that heads the EndOfRespins sequence.
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.ReSpin))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<StopToRespins<Core.ReelNetAPI.SpinResponse>>("Stop", "Respins")))
                .InstancePerLifetimeScope();
            
            #endregion
        }

    }
}
