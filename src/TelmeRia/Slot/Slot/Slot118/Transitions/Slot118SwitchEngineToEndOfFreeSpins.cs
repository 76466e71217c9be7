using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot118.Transitions
{
    /// <summary>
    /// Leaves SwitchEngine for EndOfFreeSpins when the free spin series ended with this response and play goes back to the main zone (as StopToEndFreeSpin does at stop).
    /// </summary>
    internal class Slot118SwitchEngineToEndOfFreeSpins<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        private readonly Slot118GameZoneManager _gameZoneManager;

        public Slot118SwitchEngineToEndOfFreeSpins(IResponseState<TResponse> targetState, ResponseHolder<TResponse> responseHolder, Slot118GameZoneManager gameZoneManager) : base((AbstractState)targetState, responseHolder)
        {
            _gameZoneManager = gameZoneManager;
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            return result.FreeSpins.Count == 0 && PreviousResponse != null && PreviousResponse.FreeSpins.Count > 0 && _gameZoneManager.NextGameZone == 0;
        }
    }
}
