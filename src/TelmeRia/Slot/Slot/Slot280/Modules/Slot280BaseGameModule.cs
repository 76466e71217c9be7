/*
 * Registers with Autofac the workers and controllers that attach base-game behaviour to the state
 * machine. Each worker is registered under a name from Workers and is then injected by that name
 * into a state or transition controller. The set and activate workers receive the base-game mode
 * holder wherever their constructor asks for an ISlot280SlotModeHolder. Entering the InitGame
 * state runs SetBaseGameMode, the InitGame-to-Idle transition runs ActivateBaseGameMode, and both
 * MakeRequest-to-Stop transitions share one RegularStop worker. Every registration here is
 * InstancePerLifetimeScope, so consumers in one scope share a single instance of each.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.Workers;
using TelmeRia.Slot.Slot.Slot280.StateMachine.Workers.Regular;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;


namespace TelmeRia.Slot.Slot.Slot280.Modules
{
    public class Slot280BaseGameModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            //Sounds
            builder.RegisterType<Slot280RegularStopController>()
                .WithParameter(ResolvedParameter.ForKeyed<Core.Sounds.IReelSoundModel>("RegularSounds")).InstancePerLifetimeScope();

            //Activate Base Game
            builder.RegisterType<Slot280SetBaseGameModeWorker>()
                .WithParameter(new ResolvedParameter
                    (
                        (p, c) => p.ParameterType == typeof(ISlot280SlotModeHolder),
                        (p, c) => c.Resolve<Slot280BaseGameModeHolder>()
                    ))
                .Named<IWorker>(Workers.SetBaseGameMode).InstancePerLifetimeScope();
            // The ResolvedParameter matches only on parameter type, so the base-game holder is
            // used only for the ISlot280SlotModeHolder parameter.
            builder.RegisterType<Slot280ActivateBaseGameModeWorker>()
                .WithParameter(new ResolvedParameter
                    (
                        (p, c) => p.ParameterType == typeof(ISlot280SlotModeHolder),
                        (p, c) => c.Resolve<Slot280BaseGameModeHolder>()
                    ))
                .Named<IWorker>(Workers.ActivateBaseGameMode).InstancePerLifetimeScope();


            // This state controller runs the SetBaseGameMode worker for the state whose name is
            // given as the string "InitGame".
            builder.RegisterType<WorkerStateMachineFixTokenWorkaroundController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.SetBaseGameMode))
                .WithParameter(TypedParameter.From("InitGame"))
                .As<IStateMachineStateController>().InstancePerLifetimeScope();
            // Autofac's fluent methods can be chained in any order, so calling As before the
            // second WithParameter makes no difference.
            builder.RegisterType<WorkerTransitionFixTokenWorkaroundController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.ActivateBaseGameMode))
                .As<ITransitionController>()
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<InitToIdle<Core.ReelNetAPI.SpinResponse>>("InitGame", "Idle")))
                .InstancePerLifetimeScope();

            //Regular Stop
            builder.RegisterType<Slot280RegularStopWorker>()
                .Named<IWorker>(Workers.RegularStop).InstancePerLifetimeScope();
            // The two WorkerTransitionController registrations are kept as separate components,
            // each with its own TransitionIndex; they differ only in the transition type (regular
            // spin or scatter).
            builder.RegisterType<WorkerTransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.RegularStop))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopRegularSpin<Core.ReelNetAPI.SpinResponse>>("MakeRequest", "Stop")))
                .As<ITransitionController>().InstancePerLifetimeScope();
            builder.RegisterType<WorkerTransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.RegularStop))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopScatter<Core.ReelNetAPI.SpinResponse>>("MakeRequest", "Stop")))
                .As<ITransitionController>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// These constants link each named worker registration to the controllers that consume it,
        /// so both ends always use the same string.
        /// </summary>
        private class Workers
        {
            public const string SetBaseGameMode = nameof(SetBaseGameMode);
            public const string ActivateBaseGameMode = nameof(ActivateBaseGameMode);
            public const string RegularStop = nameof(RegularStop);
        }
    }
}
