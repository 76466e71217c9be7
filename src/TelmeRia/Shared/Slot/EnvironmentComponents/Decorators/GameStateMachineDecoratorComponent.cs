/*
 * Implements IGameStateMachine<SpinResponse> by fetching the machine from the environment on every
 * member access and forwarding to it. The component holds no state of its own, so it can be handed
 * out before the machine exists and always reaches the machine the environment holds at that
 * moment. States, transitions, start, spin, stop and resume calls all pass through unchanged,
 * without checks.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.EnvironmentComponents;
using Monosyne.Fsm;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the machine's game state machine as IGameStateMachine&lt;SpinResponse&gt;: every state, transition and
    /// call goes to the machine the environment holds when it is used.
    /// </summary>
    public class GameStateMachineDecoratorComponent : EnvironmentComponent, IGameStateMachine<SpinResponse>
    {
        /// <summary>
        /// Never cached. Each member makes a fresh GetGameStateMachine call, so two reads in a row
        /// may reach different machines if the environment's machine changes between them.
        /// </summary>
        private IGameStateMachine<SpinResponse> Machine => MachineEnvironment.GetGameStateMachine<IGameStateMachine<SpinResponse>>();

        /// <summary>
        /// Implemented explicitly, so only a caller holding the interface can initialize the
        /// wrapped machine through this component.
        /// </summary>
        void IGameStateMachine<SpinResponse>.Initialize() => Machine.Initialize();

        /// <summary>
        /// Each state is read from the current machine on every access. A caller that stores the
        /// returned state keeps that object, even if the environment later holds another machine.
        /// </summary>
        public IResponseState<SpinResponse> Bonus => Machine.Bonus;
        public IResponseState<SpinResponse> BonusRecovery => Machine.BonusRecovery;
        public IResponseState<SpinResponse> BeginFreeSpins => Machine.BeginFreeSpins;
        public IResponseState<SpinResponse> FreeSpin => Machine.FreeSpin;
        public IResponseState<SpinResponse> EndOfFreeSpins => Machine.EndOfFreeSpins;
        public IResponseState<SpinResponse> FreeSpinRecovery => Machine.FreeSpinRecovery;
        public IResponseState<SpinResponse> Idle => Machine.Idle;
        public IResponseState<SpinResponse> InitGame => Machine.InitGame;
        public IResponseState<SpinResponse> MakeRequest => Machine.MakeRequest;
        public IResponseState<SpinResponse> RegularSpin => Machine.RegularSpin;
        public IResponseState<SpinResponse> Stop => Machine.Stop;
        public IResponseState<SpinResponse> ImmediatelyStop => Machine.ImmediatelyStop;
        public IResponseState<SpinResponse> Scatter => Machine.Scatter;
        /// <summary>
        /// Transitions follow the same rule as states: they come from the machine current at the
        /// time of the read, and stored references do not follow a later change.
        /// </summary>
        public IResponseTransition<SpinResponse> BeginFreeSpinToFreeSpin => Machine.BeginFreeSpinToFreeSpin;
        public IResponseTransition<SpinResponse> BonusToFreeSpin => Machine.BonusToFreeSpin;
        public IResponseTransition<SpinResponse> BonusToBeginFreeSpin => Machine.BonusToBeginFreeSpin;
        public IResponseTransition<SpinResponse> BonusToEndFreeSpin => Machine.BonusToEndFreeSpin;
        public IResponseTransition<SpinResponse> BonusToRegularSpin => Machine.BonusToRegularSpin;
        public IResponseTransition<SpinResponse> BonusToScatter => Machine.BonusToScatter;
        public IResponseTransition<SpinResponse> EndFreeSpinToIdle => Machine.EndFreeSpinToIdle;
        public IResponseTransition<SpinResponse> StopToEndFreeSpin => Machine.StopToEndFreeSpin;
        public IResponseTransition<SpinResponse> MakeRequestToStopBeginFreeSpin => Machine.MakeRequestToStopBeginFreeSpin;
        public IResponseTransition<SpinResponse> MakeRequestToStopScatter => Machine.MakeRequestToStopScatter;
        public IResponseTransition<SpinResponse> ScatterToBonus => Machine.ScatterToBonus;
        public IResponseTransition<SpinResponse> ScatterToRegularSpin => Machine.ScatterToRegularSpin;
        public IResponseTransition<SpinResponse> ScatterToFreeSpin => Machine.ScatterToFreeSpin;
        public IResponseTransition<SpinResponse> ScatterToEndFreespin => Machine.ScatterToEndFreespin;
        public IResponseTransition<SpinResponse> StopToBeginFreeSpin => Machine.StopToBeginFreeSpin;
        public IResponseTransition<SpinResponse> StopToScatter => Machine.StopToScatter;
        /// <summary>
        /// These two transitions are exposed as their concrete types, as the interface declares
        /// them, and are forwarded the same way.
        /// </summary>
        public FreeSpinToMakeRequest FreeSpinToMakeRequest => Machine.FreeSpinToMakeRequest;
        public IdleToMakeRequest IdleToMakeRequest => Machine.IdleToMakeRequest;
        public IResponseTransition<SpinResponse> StopToImmediatelyStop => Machine.StopToImmediatelyStop;
        public IResponseTransition<SpinResponse> ImmediatelyStopToStop => Machine.ImmediatelyStopToStop;
        public IResponseTransition<SpinResponse> InitToBonusRecovery => Machine.InitToBonusRecovery;
        public IResponseTransition<SpinResponse> InitToScatter => Machine.InitToScatter;
        public IResponseTransition<SpinResponse> InitToIdle => Machine.InitToIdle;
        public IResponseTransition<SpinResponse> InitToFreeSpinRecovery => Machine.InitToFreeSpinRecovery;
        public IResponseTransition<SpinResponse> InitToBeginFreeSpin => Machine.InitToBeginFreeSpin;
        public IResponseTransition<SpinResponse> MakeRequestToStopBonus => Machine.MakeRequestToStopBonus;
        public IResponseTransition<SpinResponse> MakeRequestToStopFreeSpin => Machine.MakeRequestToStopFreeSpin;
        public IResponseTransition<SpinResponse> MakeRequestToStopRegularSpin => Machine.MakeRequestToStopRegularSpin;
        public IResponseTransition<SpinResponse> RegularSpinToIdle => Machine.RegularSpinToIdle;
        public IResponseTransition<SpinResponse> StopToBonus => Machine.StopToBonus;
        public IResponseTransition<SpinResponse> StopToFreeSpin => Machine.StopToFreeSpin;
        public IResponseTransition<SpinResponse> StopToRegularSpin => Machine.StopToRegularSpin;
        public IResponseTransition<SpinResponse> BonusRecoveryToBonus => Machine.BonusRecoveryToBonus;
        public IResponseTransition<SpinResponse> BonusRecoveryToInit => Machine.BonusRecoveryToInit;
        public IResponseTransition<SpinResponse> FreeSpinRecoveryToFreeSpin => Machine.FreeSpinRecoveryToFreeSpin;

        /// <summary>
        /// Spin, stop and start calls reach the current machine directly; any check of the active
        /// state is left to the machine.
        /// </summary>
        public void DoSpin() => Machine.DoSpin();

        public void DoStop() => Machine.DoStop();

        /// <summary>
        /// The response goes to the machine unchanged.
        /// </summary>
        public void DoStart(SpinResponse response) => Machine.DoStart(response);

        public void Resume() => Machine.Resume();

        /// <summary>
        /// Both queries report on the machine current at the call, so the answer matches what the
        /// spin calls above act on.
        /// </summary>
        public AbstractState GetActiveState() => Machine.GetActiveState();

        /// <summary>
        /// The state name is passed through as given; how it is matched is up to the machine.
        /// </summary>
        public bool ActiveStateIs(string state) => Machine.ActiveStateIs(state);
    }
}
