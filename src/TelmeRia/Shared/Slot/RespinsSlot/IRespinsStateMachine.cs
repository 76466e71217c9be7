/*
 * Extends the generic game state machine, typed by spin response, with the states and transitions
 * of a respins round. It exposes four states: begin, running, end and recovery. Its transitions
 * lead from request and stop into each state, and out of the end state to idle, free spins, free
 * spin end or scatter. Further transitions enter recovery from init and free spin states, and
 * enter the respins states from bonus. Consumers attach behaviour to these members; the interface
 * fixes no call order itself.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;

namespace TelmeRia.Shared.Slot.RespinsSlot
{
    public interface IRespinsStateMachine<TResponse> : IGameStateMachine<TResponse>
        where TResponse : SpinResponse
    {
        IResponseState<TResponse> BeginRespins { get; }
        IResponseState<TResponse> Respins { get; }
        IResponseState<TResponse> EndOfRespins { get; }
        IResponseState<TResponse> RespinsRecovery { get; }

        IResponseTransition<TResponse> MakeRequestToStopBeginRespins { get; }
        IResponseTransition<TResponse> StopToBeginRespins { get; }
        IResponseTransition<TResponse> BeginRespinsToRespins { get; }
        IResponseTransition<TResponse> MakeRequestToStopRespins { get; }
        IResponseTransition<TResponse> StopToRespins { get; }
        /// <summary>
        /// Unlike its neighbours this transition is a plain ITransition with no response type
        /// parameter.
        /// </summary>
        ITransition RespinsToMakeRequest { get; }
        IResponseTransition<TResponse> MakeRequestToEndRespins { get; }
        IResponseTransition<TResponse> StopToEndRespins { get; }
        IResponseTransition<TResponse> EndRespinsToIdle { get; }
        IResponseTransition<TResponse> EndRespinsToFreeSpin { get; }
        IResponseTransition<TResponse> EndRespinsToEndFreeSpin { get; }
        IResponseTransition<TResponse> EndRespinsToScatter { get; }

        /// <summary>
        /// Recovery is entered from init or the free spin states, then left only toward respins.
        /// </summary>
        IResponseTransition<TResponse> InitToRespinsRecovery { get; }
        IResponseTransition<TResponse> FreeSpinRecoveryToRespinsRecovery { get; }
        IResponseTransition<TResponse> EndFreeSpinToRespinRecovery { get; }
        IResponseTransition<TResponse> BeginFreeSpinToRespinRecovery { get; }
        IResponseTransition<TResponse> RespinsRecoveryToRespin { get; }
        
        IResponseTransition<TResponse> BonusToBeginRespins { get; }
        IResponseTransition<TResponse> BonusToRespins { get; }
        IResponseTransition<TResponse> BonusToEndRespins { get; }
    }
}
