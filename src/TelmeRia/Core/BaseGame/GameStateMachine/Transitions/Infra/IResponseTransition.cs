/*
 * Adds the current and previous responses to a transition; like IResponseState, it is covariant in
 * TResponse.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra
{
    public interface IResponseTransition<out TResponse> : ITransition where TResponse : SpinResponse
    {
        TResponse CurrentResponse { get; }

        TResponse PreviousResponse { get; }
    }
}
