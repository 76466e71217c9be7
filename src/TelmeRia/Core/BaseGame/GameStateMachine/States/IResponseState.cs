/*
 * A state that also exposes current and previous responses; it is covariant, so a derived-response
 * state can stand in for a base-response one.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.BaseGame.GameStateMachine.States
{
    public interface IResponseState<out TResponse> : IState<TResponse> where TResponse : SpinResponse
    {
        TResponse CurrentResponse { get; }

        TResponse PreviousResponse { get; }
    }
}
