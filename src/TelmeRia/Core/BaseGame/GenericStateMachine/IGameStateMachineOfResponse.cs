using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    /// <summary>
    /// A game state machine that takes and gives back responses of one type, as
    /// GenericGameStateMachine does.
    /// </summary>
    public interface IGameStateMachine<TResponse> : IGameStateMachine<TResponse, TResponse>
        where TResponse : SpinResponse
    {
    }
}
