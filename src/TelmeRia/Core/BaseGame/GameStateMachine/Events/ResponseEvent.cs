using Monosyne.Events;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Events
{
    /// <summary>
    /// Tells the game state machine about a spin response; response transitions decide on it.
    /// </summary>
    public class ResponseEvent<TResponse> : Event where TResponse : SpinResponse
    {
        public TResponse Response { get; }

        public ResponseEvent(TResponse response)
        {
            Response = response;
        }
    }
}
