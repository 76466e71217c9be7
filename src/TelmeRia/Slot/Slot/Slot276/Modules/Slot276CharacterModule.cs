/*
 * Registers slot 276's character, gravestone, keys, glow panel, win, coin, message and sound
 * components with Autofac, each with one instance per lifetime scope. Most workers are also
 * exposed as IWorker. Several workers are then composed into state controllers: a sequential chain
 * for the "EndOfFreeSpins" state and a parallel group for "FreeSpinRecovery". Two transition
 * controllers run the footer locking worker on the StopToFreeSpin transitions into "FreeSpin".
 * Because every worker is scope-shared, a worker resolved by several controllers is the same
 * object within one scope.
 */
using Autofac;
using TelmeRia.Slot.Slot.Slot276.Characters;
using TelmeRia.Slot.Slot.Slot276.Characters.Hunter;
using TelmeRia.Slot.Slot.Slot276.Characters.ViewControllers;
using TelmeRia.Slot.Slot.Slot276.Footer;
using TelmeRia.Slot.Slot.Slot276.FreeSpins;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using static TelmeRia.Shared.Utils;
using Slots.Common.StagesBase;
namespace TelmeRia.Slot.Slot.Slot276.Modules
{
    /// <summary>
    /// Autofac module whose Load is called by the container builder when the module is registered.
    /// </summary>
    public class Slot276CharacterModule : Module
    {
        /// <summary>
        /// Registration order inside Load does not matter for resolution, since the lambdas below
        /// resolve their dependencies only when the container builds the controllers.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<Slot276CharacterFactory>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276CharacterProvider>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot276BadgeDataProvider>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276CharacterRepository>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot276CharacterCleaner>()
                .InstancePerLifetimeScope();
            // AsSelf lets the composites below resolve this worker by its concrete type, and
            // As<IWorker> also exposes it to anything that resolves IWorker.
            builder.RegisterType<Slot276CharacterCleaningWorker>()
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot276GravestoneDisabledWorker>()
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot276GravestoneDisappearingWorker>()
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot276GravestoneAppearingWorker>()
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot276GravestoneResettingWorker>()
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot276FreeSpinsNextWorker>()
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276KeysDisappearingWorker>()
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot276KeysAppearingWorker>()
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot276ProgressReducingWorker>()
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276GlowPanelDisappearingWorker>()
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();
            // Registered only as its own type, not as IWorker, so it is reachable solely by
            // consumers that ask for this class.
            builder.RegisterType<Slot276GlowPanelViewController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276TotalWinResetWorker>()
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot276CharacterTotalWinUpdatingWorker>()
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot276FeatureBalanceUpdatingWorker>()
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();
            // Registered only as its own type, not as IWorker.
            builder.RegisterType<Slot276SlotCoinsController>()
                .InstancePerLifetimeScope();

            // Registered only as its own type, not as IWorker.
            builder.RegisterType<Slot276CharacterSynchronizationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276CharacterMessageDisabledWorker>()
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();
            // Built with a lambda because the view controller is registered only under the name
            // "CharacterMessage". A plain RegisterType would look for an unnamed
            // ISlot276CharacterMessageViewController, which this module never provides.
            builder.Register(c => new Slot276CharacterMessageDisappearingWorker(c.ResolveNamed<ISlot276CharacterMessageViewController>("CharacterMessage")))
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();
            // Receives the same named view controller as the disappearing worker; within one scope
            // both share that instance.
            builder.Register(c => new Slot276CharacterMessageAppearingWorker(c.ResolveNamed<ISlot276CharacterMessageViewController>("CharacterMessage")))
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();


            builder.RegisterType<Slot276CharacterBackgroundSoundWorker>()
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot276CharacterSoundDisableWorker>()
                .AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();

            // CompositeSequenceWorker runs its workers one after another in the listed order.
            // Reordering changes what happens when free spins end. For example, the footer
            // unlocking worker comes last, after the character, gravestone, keys, glow panel and
            // sound workers. The controller is tied to the state named "EndOfFreeSpins" through
            // the stage holder.
            builder.Register(c => new WorkerStateMachineController(new CompositeSequenceWorker(
                    c.Resolve<Slot276DisableFsIndicatorWorker>(),
                    c.Resolve<Slot276EndFreeSpinsWorker>(),
                    c.Resolve<Slot276CharacterCleaningWorker>(),
                    c.Resolve<Slot276CharacterMessageDisabledWorker>(),
                    c.Resolve<Slot276GravestoneAppearingWorker>(),
                    c.Resolve<Slot276KeysAppearingWorker>(),
                    c.Resolve<Slot276GravestoneResettingWorker>(),
                    c.Resolve<Slot276GlowPanelDisappearingWorker>(),
                    c.Resolve<Slot276FreeSpinBgSoundStopWorker>(),
                    c.Resolve<Slot276CharacterSoundDisableWorker>(),
                    c.Resolve<Slot276FooterUnlockingWorker>()
                ),
                c.Resolve<IStageHolder>(),
                "EndOfFreeSpins"))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();

            // CompositeParallelWorker starts these workers together, so none of them may rely on
            // another having finished first. The group is bound to the "FreeSpinRecovery" state.
            builder.Register(c => new WorkerStateMachineController(new CompositeParallelWorker(
                    c.Resolve<Slot276FooterLockingWorker>(),
                    c.Resolve<Slot276GravestoneDisappearingWorker>(),
                    c.Resolve<Slot276KeysDisappearingWorker>(),
                    c.Resolve<Slot276FreeSpinBgSoundStartWorker>(),
                    c.Resolve<Slot276CharacterTotalWinUpdatingWorker>(),
                    c.Resolve<Slot276HunterBadgeWorker>()
                ),
                c.Resolve<IStageHolder>(),
                "FreeSpinRecovery"))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();

            // Runs the footer locking worker on the StopToFreeSpin<SpinResponse> transition from
            // "MegaWin" to "FreeSpin". It is the same footer locking instance used by the recovery
            // group above.
            builder.Register(c => new WorkerTransitionController(
                    c.Resolve<Slot276FooterLockingWorker>(),
                    c.Resolve<IStageHolder>(),
                    TransitionIndex.FromType<StopToFreeSpin<SpinResponse>>(
                        "MegaWin",
                        "FreeSpin")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            // Second ITransitionController registration; Autofac keeps both, so the "BigWin" to
            // "FreeSpin" transition gets its own controller alongside the "MegaWin" one.
            builder.Register(c => new WorkerTransitionController(
                    c.Resolve<Slot276FooterLockingWorker>(),
                    c.Resolve<IStageHolder>(),
                    TransitionIndex.FromType<StopToFreeSpin<SpinResponse>>(
                        "BigWin",
                        "FreeSpin")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            // Exposed as its own type and under the name "CharacterMessage" for the two message
            // workers above. Resolving the interface without that name finds no registration here.
            builder.RegisterType<Slot276CharacterMessageViewController>()
                .AsSelf()
                .Named<ISlot276CharacterMessageViewController>("CharacterMessage")
                .InstancePerLifetimeScope();
        }
    }
}
