/*
 * A game state machine over a response type. Each named state and each transition is exposed as a
 * typed property. It also has commands to start from a response, spin, stop and resume, and
 * queries for the active state. States and transitions expose the current and previous responses,
 * so code attached to them can compare consecutive spin results.
 */
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine
{
    /// <summary>
    /// TResponse is invariant here, unlike in IResponseState and IResponseTransition, because
    /// DoStart takes a TResponse as input.
    /// </summary>
    public interface IGameStateMachine<TResponse> where TResponse : SpinResponse
    {
        void Initialize();
        /// <summary>
        /// These thirteen state properties match by name the first thirteen constants of
        /// GameStateMachineStates.
        /// </summary>
        States.IResponseState<TResponse> Bonus { get; }
        States.IResponseState<TResponse> BonusRecovery { get; }
        States.IResponseState<TResponse> BeginFreeSpins { get; }
        States.IResponseState<TResponse> FreeSpin { get; }
        States.IResponseState<TResponse> EndOfFreeSpins { get; }
        States.IResponseState<TResponse> FreeSpinRecovery { get; }
        States.IResponseState<TResponse> Idle { get; }
        States.IResponseState<TResponse> InitGame { get; }
        States.IResponseState<TResponse> MakeRequest { get; }
        States.IResponseState<TResponse> RegularSpin { get; }
        States.IResponseState<TResponse> Stop { get; }
        States.IResponseState<TResponse> ImmediatelyStop { get; }
        States.IResponseState<TResponse> Scatter { get; }

        /// <summary>
        /// IResponseTransition is covariant, so a transition built for a more derived response type
        /// can be returned from these properties.
        /// </summary>
        Transitions.Infra.IResponseTransition<TResponse> BeginFreeSpinToFreeSpin { get; }
        Transitions.Infra.IResponseTransition<TResponse> BonusToFreeSpin { get; }
        Transitions.Infra.IResponseTransition<TResponse> BonusToBeginFreeSpin { get; }

        Transitions.Infra.IResponseTransition<TResponse> BonusToEndFreeSpin { get; }
        Transitions.Infra.IResponseTransition<TResponse> BonusToRegularSpin { get; }
        Transitions.Infra.IResponseTransition<TResponse> BonusToScatter { get; }
        Transitions.Infra.IResponseTransition<TResponse> EndFreeSpinToIdle { get; }
        Transitions.Infra.IResponseTransition<TResponse> StopToEndFreeSpin { get; }
        Transitions.Infra.IResponseTransition<TResponse> MakeRequestToStopBeginFreeSpin { get; }
        Transitions.Infra.IResponseTransition<TResponse> MakeRequestToStopScatter { get; }
        Transitions.Infra.IResponseTransition<TResponse> ScatterToBonus { get; }
        Transitions.Infra.IResponseTransition<TResponse> ScatterToRegularSpin { get; }
        Transitions.Infra.IResponseTransition<TResponse> ScatterToFreeSpin { get; }
        Transitions.Infra.IResponseTransition<TResponse> ScatterToEndFreespin { get; }
        Transitions.Infra.IResponseTransition<TResponse> StopToBeginFreeSpin { get; }
        Transitions.Infra.IResponseTransition<TResponse> StopToScatter { get; }
        /// <summary>
        /// These two are typed as concrete transition classes rather than IResponseTransition, so
        /// callers can reach those classes' members without a cast; they are not parameterized by
        /// TResponse.
        /// </summary>
        Transitions.FreeSpinToMakeRequest FreeSpinToMakeRequest { get; }
        Transitions.IdleToMakeRequest IdleToMakeRequest { get; }
        Transitions.Infra.IResponseTransition<TResponse> StopToImmediatelyStop { get; }
        Transitions.Infra.IResponseTransition<TResponse> ImmediatelyStopToStop { get; }
        Transitions.Infra.IResponseTransition<TResponse> InitToBonusRecovery { get; }
        Transitions.Infra.IResponseTransition<TResponse> InitToScatter { get; }
        Transitions.Infra.IResponseTransition<TResponse> InitToIdle { get; }
        Transitions.Infra.IResponseTransition<TResponse> InitToFreeSpinRecovery { get; }
        Transitions.Infra.IResponseTransition<TResponse> InitToBeginFreeSpin { get; }
        Transitions.Infra.IResponseTransition<TResponse> MakeRequestToStopBonus { get; }
        Transitions.Infra.IResponseTransition<TResponse> MakeRequestToStopFreeSpin { get; }
        Transitions.Infra.IResponseTransition<TResponse> MakeRequestToStopRegularSpin { get; }
        Transitions.Infra.IResponseTransition<TResponse> RegularSpinToIdle { get; }
        Transitions.Infra.IResponseTransition<TResponse> StopToBonus { get; }
        Transitions.Infra.IResponseTransition<TResponse> StopToFreeSpin { get; }
        Transitions.Infra.IResponseTransition<TResponse> StopToRegularSpin { get; }
        Transitions.Infra.IResponseTransition<TResponse> BonusRecoveryToBonus { get; }
        Transitions.Infra.IResponseTransition<TResponse> BonusRecoveryToInit { get; }
        Transitions.Infra.IResponseTransition<TResponse> FreeSpinRecoveryToFreeSpin { get; }

        /// <summary>
        /// DoSpin, DoStop and DoStart are driven from outside; DoStart is the only one that
        /// supplies a response.
        /// </summary>
        void DoSpin();
        void DoStop();
        void DoStart(TResponse response);
        void Resume();
        /// <summary>
        /// GetActiveState returns the Monosyne AbstractState itself, while ActiveStateIs checks the
        /// active state against a state name string.
        /// </summary>
        AbstractState GetActiveState();
        bool ActiveStateIs(string state);
    }
}
